/*
 * Each frame while AC global boolean 75 is true, places the shadow from the player's local
 * position, with player x driving the shadow's z and player y its x, and then runs CopySprite; no
 * offsetFineTuning is added.
 */
using UnityEngine;
using AC;
using GalaxyPixelEngine;


public class MoveableShadow_Bike : MoveableShadow
{
    public int yDirection;
    public float yCompensation;

    void Update() {
        if (GlobalVariables.GetBooleanValue(75)) {
            MovePlayer();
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

        this.transform.localPosition = newPos;
        CopySprite();
    }
}
