using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Gamepad selection for the Interaction menu. It acts only while AC uses Direct movement.
/// </summary>
public class InteractionMenuBrowse : MonoBehaviour
{
	public GameObject selectedItem;
	public GameObject previousSelectedItem;
	public GameObject[] ButtonsList;
	public List<GameObject> ActiveButtonsList;
    public AC.ActionListAsset forceDirectControlActionList;
    public AC.ActionListAsset disableDirectControlActionList;
    private int submitFrame = -1;

    /// <summary>
    /// Pressing InteractionB force-closes the menu from a gamepad.
    /// </summary>
    private void CheckForButtonClose()
	{
		if (AC.KickStarter.playerInput.InputGetButtonDown("InteractionB"))
		{
            AC.Menu MenuInteraction = AC.PlayerMenus.GetMenuWithName("Interaction");
            MenuInteraction.ForceOff(false);
		}
	}

    /// <summary>
    /// Sets the canvas raycast blocking for the current movement method and runs the matching
    /// action list.
    /// </summary>
    public void CheckForJoypad()
    {
        if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct)
        {
            this.GetComponent<CanvasGroup>().blocksRaycasts = false;
            forceDirectControlActionList.Interact();
        }
        else
        {
            this.GetComponent<CanvasGroup>().blocksRaycasts = true;
            disableDirectControlActionList.Interact();
        }
    }

    /// <summary>
    /// Clearing previousSelectedItem makes each new opening start at the first active button. The
    /// active list is rebuilt only in Direct mode, from element visibility at enable time.
    /// </summary>
    private void OnEnable()
    {
        //Reset the first selected button every time the Interaction menu is disabled and re-enabled
        previousSelectedItem = null;

        if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct)
        {
            ActiveButtonsList = new List<GameObject>();

            //Check if buttons are disabled
            //and if they are, do not allow them to be selectable in the list
            foreach (GameObject button in ButtonsList)
            {
                if (CheckElement(button.name))
                {
                    ActiveButtonsList.Add(button);
                }
            }
        }
    }

    public void OnGUI()
	{
        if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct)
        {
            //Check if the B button on the joypad was pressed
            //to close the Interaction Popup Menu
            CheckForButtonClose();

            if (selectedItem == null)
            {
                //When an Interaction Menu normally open the EventSystem tends to not select any button on the Canvas.
                //This is one of the way the player tends to open the Interaction menu
                //No controls used to select some of the buttons but the user could still be able to
                //use joypad controls nonetheless some seconds after opening the menu (when clicking with the mouse
                //on any spot of the designated hotspot or when pressing the Interact button or any inventory item button)
                //When this happens the second condition of this if statement "if (previousSelectedItem == null)" is triggered
                if (previousSelectedItem == null)
                {
                    // ActiveButtonsList must hold at least one button here.
                    EventSystem.current.SetSelectedGameObject(ActiveButtonsList[0]);
                }
                //When the user had previously selected a button the player REALLY
                //tends to select always the same button once the menu is closed and re-opened
                else
                {
                    EventSystem.current.SetSelectedGameObject(previousSelectedItem);
                }
            }
            else
            {
                // Remembered so that a later deselect, which nulls selectedItem, restores this
                // button instead of the first one.
                previousSelectedItem = EventSystem.current.currentSelectedGameObject;

                //Any joypad can be used also, Simulates "submit" ("A") button
                //LogitechG920Wheel / Xbox 360 Controller AButton_Win XInput
                //OnGUI runs several times a frame: one press submits once
                if (AC.KickStarter.playerInput.InputGetButtonDown("InteractionA") && submitFrame != Time.frameCount)
                {
                    submitFrame = Time.frameCount;
                    // The selected object must carry a Button.
                    selectedItem.transform.GetComponent<Button>().onClick.Invoke();
                }
            }
        }
    }

	/// <summary>
	/// An element missing from the Interaction menu counts as hidden, so its button is left out.
	/// </summary>
	private bool CheckElement(string elementToCheck)
	{
		AC.MenuElement theElement = AC.PlayerMenus.GetElementWithName("Interaction", elementToCheck);
        
		if (theElement != null)
		{
			return theElement.IsVisible;
		}
		else
		{
			return false;
		}
	}
}
