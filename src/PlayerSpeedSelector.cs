/*
 * Swaps the AC Player's walk and run speed scales for the values set on this component and later
 * puts the saved ones back. SetSpeed must run before RestoreSpeed, since SetSpeed is what saves
 * the original scales.
 */
using UnityEngine;
using AC;

public class PlayerSpeedSelector : MonoBehaviour
{
    public float walkSpeedScale;
    public float runSpeedScale;
    public float originalWalkSpeedScale;
    public float originalRunSpeedScale;

    public GameObject thePlayer;

    private void RestoreSpeed()
    {
        // Writes back whatever the most recent SetSpeed saved, so a second SetSpeed before this
        // would save the already-changed scales.
        thePlayer.GetComponent<Player>().walkSpeedScale = originalWalkSpeedScale; 
        thePlayer.GetComponent<Player>().runSpeedScale = originalRunSpeedScale; 
    }

    private void SetSpeed()
    {
        // The current scales are saved before they are overwritten, so a later RestoreSpeed can
        // return them.
        originalWalkSpeedScale = thePlayer.GetComponent<Player>().walkSpeedScale;
        originalRunSpeedScale = thePlayer.GetComponent<Player>().runSpeedScale;

        thePlayer.GetComponent<Player>().walkSpeedScale = walkSpeedScale; 
        thePlayer.GetComponent<Player>().runSpeedScale = runSpeedScale; 
    }
}
