/*
 * Holds a private StopMovement that tells AC's player interaction to stop moving toward the
 * current hotspot.
 */
using UnityEngine;
using AC;

public class PlayerStopper : MonoBehaviour
{

    private void StopMovement(){
        KickStarter.playerInteraction.StopMovingToHotspot();
    }

}
