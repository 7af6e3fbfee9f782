using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

/// <summary>
/// Scrolls the dialogue list by clicking UpButton or DownButton, found by name. This happens only
/// when the stick pushes past the first or last line button.
/// </summary>
public class DialogueListJoypadScroller : MonoBehaviour
{
	public string UpButton = string.Empty;
	public string DownButton = string.Empty;
	public GameObject FirstDialogueLineButton;
	public GameObject LastDialogueLineButton;
	public bool isScrolling;
	public float scrollTime;
	public float waitForNextScrollTime;
	public GameObject selectedButton;
	private int clickFrame = -1;
	
	//Rewired support
	private Player player;
    public int playerId;
	
	public void OnEnable()
	{
		player = Rewired.ReInput.players.GetPlayer(playerId);
	}
	
	public void OnGUI()
	{
		// Scrolling runs before click handling, and both run on every GUI event. A press clicks once a
		// frame, though OnGUI runs several times in it.
		HandleScroll();
		
		//Handle joypad click (selected button click)
		HandleJoypadClick();
	}

    private void HandleJoypadClick()
    {
        //When the Unity EventSystem loses the currently selected game object (for whatsoever reason)
        //select the first dialogue option button (and thus recover conversation scrolling
        //and joypad togglable buttons)
        if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null)
        {
            // Whenever nothing is selected, an object named ButtonDialogueOption0 with a Button
            // must exist.
            GameObject.Find("ButtonDialogueOption0").transform.GetComponent<Button>().Select();
        }
        // selectedButton is set by DialogueLineTextHoverColor.OnSelect.
        if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct && selectedButton != null)
        {
            if (AC.KickStarter.playerInput.InputGetButtonDown("InteractionA") && clickFrame != Time.frameCount)
            {
                clickFrame = Time.frameCount;
                selectedButton.transform.GetComponent<Button>().onClick.Invoke();
            }
        }

    }

    //Scroll the Dialog lines with the Analog Stick vertically
    private void HandleScroll()
	{
		//Use this code only in Direct Movement, cause the right analog is used for camera operations and so on
		if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct)
		{
			//Read only analog up/down
			float rightVertical = player.GetAxis("Move Vertical");
		    // The Rewired and Unity axes are summed, so the value can reach ±2 and either device
		    // alone can cross 0.5.
		    rightVertical += Input.GetAxis("Vertical");
			
			//Reset isScrolling status if we go back close to the middle position
			//OR if the player obstinates to keep the thumbstick at an extreme
			if (rightVertical >= -0.5f && rightVertical <= 0.5f || Time.time >= scrollTime + waitForNextScrollTime)
			{
				// At exactly ±0.5 the reset and a scroll can both happen in one pass. isScrolling
				// then blocks further scrolls in later GUI passes until the stick is released or
				// waitForNextScrollTime passes.
				isScrolling = false;
				scrollTime = 0;
			}
			
			//Check the currently highlight button
			GameObject selectedUnityUIButton = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
			
			if (selectedUnityUIButton != null)
			{
				// Buttons are compared by name, so any object with the same name counts as the
				// first line.
				if (!isScrolling && selectedUnityUIButton.name == FirstDialogueLineButton.name && rightVertical >= 0.5f)
				{
					Debug.Log("Sopra");
					GameObject scrollButton = GameObject.Find(UpButton);
					
					// If UpButton is not found, nothing scrolls and isScrolling stays false, so
					// the check repeats on the next pass.
					if (scrollButton)
					{
						isScrolling = true;
						scrollTime = Time.time;
						
						scrollButton.GetComponent<Button>().onClick.Invoke();
					}
				}
				else if (!isScrolling && LastDialogueLineButton && selectedUnityUIButton.name == LastDialogueLineButton.name && rightVertical <= -0.5f)
				{
					Debug.Log("Sotto");
					// The down scroll also requires LastDialogueLineButton to be assigned; the up
					// scroll assumes FirstDialogueLineButton is.
					GameObject scrollButton = GameObject.Find(DownButton);
					
					if (scrollButton)
					{
						isScrolling = true;
						scrollTime = Time.time;
						
						scrollButton.GetComponent<Button>().onClick.Invoke();
					}
				}
			}
		}
	}
}
