/*
 * Plays the outro cutscene once, when the left mouse button is held or the InteractionA input is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class ClickToSkip : MonoBehaviour
{
    
    public Cutscene outroCutscene;
    private bool disableClick;

    public void OnStart(){
    }

    private void Update(){
        
        if (Input.GetKey("mouse 0") || KickStarter.playerInput.InputGetButtonDown("InteractionA"))
        {
            // Nothing in this class resets disableClick, so every press after the first is
            // ignored.
            if(this.disableClick == false){
                this.disableClick = true;
                outroCutscene.Interact();
            }
        }

    }
}
