/*
 * Each frame while AC global boolean 75 is true, places a shadow from the player's local position
 * using the settings inherited from MoveableShadow, then runs CopySprite. It can also scale
 * smoothly toward shrinkedSize or enlargedSize. TriggerShrink and TriggerEnlarge each turn one
 * flag on and the other off, so the two never pull against each other.
 */
using UnityEngine;
using AC;
using GalaxyPixelEngine;


public class MoveableShadow_Apartment : MoveableShadow
{
    public int yDirection;
    public float yCompensation;

    public bool mustShrink = false;
    public bool mustEnlarge = false;
    public float xRotationIn;
    public float xRotationOut;
    public float rotationSpeed;
    public float shrinkSpeed;
    public float enlargeSpeed;
    public Vector3 shrinkedSize;
    public Vector3 enlargedSize;

    void Update() {
        if (GlobalVariables.GetBooleanValue(75)) {
            MovePlayer();
            if (mustShrink == true) Shrink();
            if (mustEnlarge == true) Enlarge();
        }
    }
    
    protected void MovePlayer()
    {
        var playerPos = KickStarter.player.transform.localPosition;

        // Player x drives the shadow's z and player y drives its x. For example, xCompensation 0.1
        // and player x 2 give x_comp -0.2, so with xMultiplier 1, xDirection 1 and no offset, z is
        // 1.8.
        x_comp = xCompensation * -playerPos.x + zCompensation * zOnXInfluence;
        z_comp = yCompensation * playerPos.y;

        Vector3 newPos = new Vector3(
            yDirection * (zMultiplier + z_comp) + offsetCorrection.x,
            offsetCorrection.y,
            xDirection * ((xMultiplier * playerPos.x) + x_comp) + offsetCorrection.z
        );

        // Fine tuning is scaled down tenfold, so (1,0,0) moves the shadow 0.1 on x.
        this.transform.localPosition = newPos + offsetFineTuning / 10f;

        CopySprite();
    }


    public void Shrink()
    {
        // Lerping by speed times frame time covers that fraction of the remaining gap each frame,
        // so the scale eases toward the target without reaching it at a fixed time.
        float step = shrinkSpeed * Time.deltaTime;
        this.transform.localScale = Vector3.Lerp(this.transform.localScale, shrinkedSize, step);
    }

    public void Enlarge()
    {
        float step = enlargeSpeed * Time.deltaTime;
        this.transform.localScale = Vector3.Lerp(this.transform.localScale, enlargedSize, step);
    }

    public void TriggerShrink() {
        this.mustEnlarge = false;
        this.mustShrink = true;
    }

    public void TriggerEnlarge() {
        this.mustShrink = false;
        this.mustEnlarge = true;
    }
}
