/*
 * Controls settings panel that loads saved bindings into the InputManagerOverride object at Start
 * and opens the AssignKeyWindow popup for whichever SetInputKey button asks, closing it again when
 * a key is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsPanel : MonoBehaviour
{
	public GameObject ControlRemapWindow;
	public string CurrentInputLabel;
	public string CurrentInputId;

	// Use this for initialization
	void Start ()
	{
        GameObject InputManagerObject = GameObject.Find("InputManagerOverride");
        if(InputManagerObject != null)
        {
            InputManagerObject.transform.GetComponent<InputManagerOverride>().LoadKeys();
        }
	}
		
	void OnEnable()
	{
		// Runs on every enable, so the popup never starts out open.
		HideWindow();
	}

	public void ShowWindow(GameObject callingButton)
	{
        // The label text and MappedInput are copied from the button's SetInputKey first. The
        // button itself is then handed to the popup, so AssignKey knows which input to change.
        CurrentInputLabel = callingButton.transform.GetComponent<SetInputKey>().ButtonLabel.transform.GetComponent<Text>().text;
		CurrentInputId = callingButton.transform.GetComponent<SetInputKey>().MappedInput;
		ControlRemapWindow.SetActive(true);
        ControlRemapWindow.transform.GetComponent<AssignKeyWindow>().callingButton = callingButton;  
        ControlRemapWindow.transform.GetComponent<AssignKeyWindow>().AssignInputLabel(CurrentInputLabel);
	}

	public void HideWindow()
	{
		ControlRemapWindow.SetActive(false);
	}
}
