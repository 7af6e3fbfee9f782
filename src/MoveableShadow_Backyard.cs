/*
 * Each frame while AC global boolean 75 is true, places a shadow from the player's local position
 * using the mapping inherited from MoveableShadow, with fine tuning scaled down tenfold, then runs
 * CopySprite. After TriggerRotation it also turns the shadow's x angle toward xRotation.
 */
using UnityEngine;
using AC;
using GalaxyPixelEngine;


public class MoveableShadow_Backyard : MoveableShadow
{
    public int yDirection;
    public float yCompensation;

    public bool mustRotate = false;
    public float xRotation;
    public float rotationSpeed;

    void Update() {
        if (GlobalVariables.GetBooleanValue(75)) {
            MovePlayer();
            if (mustRotate == true) RotateForElevator();
        }
    }
    
    protected void MovePlayer()
    {
        var playerPos = KickStarter.player.transform.localPosition;

        x_comp = xCompensation * -playerPos.x + zCompensation * zOnXInfluence;
        z_comp = yCompensation * playerPos.y;

        Vector3 newPos = new Vector3(
            yDirection * (zMultiplier + z_comp) + offsetCorrection.x,
            offsetCorrection.y,
            xDirection * ((xMultiplier * playerPos.x) + x_comp) + offsetCorrection.z
        );

        this.transform.localPosition = newPos + offsetFineTuning / 10f;
        CopySprite();
    }


    public void RotateForElevator()
    {
        // Only the x angle is targeted; y and z keep their current Euler values.
        Vector3 target = new Vector3(xRotation, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
        
        // RotateTowards limits each frame's turn to rotationSpeed degrees per second and stops
        // exactly at the target, so mustRotate can stay on afterwards.
        float directionalPower = rotationSpeed * Time.deltaTime;
        this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, Quaternion.Euler(target), directionalPower);
    }

    public void TriggerRotation() {
        this.mustRotate = true;
    }
}
