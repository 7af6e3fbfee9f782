/*
 * When AC's movement method is Direct, stops this menu's CanvasGroup from blocking raycasts and
 * runs the assigned ActionList; otherwise CheckForJoypad does nothing.
 */
using UnityEngine;
using AC;

public class ConversationMenuBrowse : MonoBehaviour
{
    public ActionListAsset forceDirectControlActionList;

    public ConversationMenuBrowse() {}
    
    public void CheckForJoypad() {
        if (AC.KickStarter.settingsManager.movementMethod == MovementMethod.Direct) {
            transform.GetComponent<CanvasGroup>().blocksRaycasts = false;
            forceDirectControlActionList.Interact();
        }
    }

}
