/*
 * Controls the close-up ASCII table menu. It plays the open and close sounds when the object is
 * enabled or disabled, plays a random page-flip sound and shows or hides the scroll buttons in the
 * Adventure Creator menu. On closing it rewinds the table sprite and runs the ASCIITableClose
 * action list loaded from Resources.
 */
using UnityEngine;

public class ASCIITableCanvas : MonoBehaviour
{
    public GameObject asciiTable;
    public GameObject scrollUpButton;
    public GameObject scrollDownButton;
    public AC.Sound openSound;
    public AC.Sound closeSound;
    public AC.Sound[] pageFlipSounds;

    public void OnEnable(){
        openSound.Play();
    }

    public void OnDisable(){
        closeSound.Play();
    }

    public void FlipSound(){
        // Integer Random.Range excludes its upper bound, so any index can be picked; the array
        // must not be empty.
        pageFlipSounds[Random.Range(0, pageFlipSounds.Length)].Play();
    }

    public void CloseASCIITAble(){
        closeSound.Play();
        ResetTableToInitialState();
        AC.ActionListAsset actionListAsset = (AC.ActionListAsset)Resources.Load("ASCIITableClose");
        AC.AdvGame.RunActionListAsset (actionListAsset, -1, 0);
        
    }

    /// <summary>
    /// The menu and element are looked up by name on each call, so these names must match the menu
    /// definitions.
    /// </summary>
    private void ToggleMenuItemState(string elementName, bool state){
        AC.Menu asciiTableMenu = AC.PlayerMenus.GetMenuWithName("ASCIITable");
        AC.MenuElement menuElement = asciiTableMenu.GetElementWithName(elementName);
        menuElement.isVisible = state;
    }

    public void ResetTableToInitialState(){
        
        // Rewinding is handed to the scroller on the ASCIITAbleSprite object, which has to be
        // active to be found.
        GameObject.Find("ASCIITAbleSprite").GetComponent<ASCIITableScroller>().RollbackPosition();
    }

    public void SetScrollUpButtonState(bool state){
        ToggleMenuItemState("Scroll Up", state);
    }

    public void SetScrollDownButtonState(bool state){
        ToggleMenuItemState("Scroll Down", state);
    }



}
