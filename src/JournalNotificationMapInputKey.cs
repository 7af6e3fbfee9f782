using UnityEngine;
using UnityEngine.UI;

public class JournalNotificationMapInputKey : MonoBehaviour
{
	public string theText;

    //Shortcuts for the Global Options Canvas
    //Called once on game start
    private void Start()
    {
        ReadInputKey();
    }

    //Display Shortcuts for the Global Options Canvas, as soon as the previous canvas is closed
    //instead of only once on game start
    private void Update()
    {
        ReadInputKey();
    }
    
    //Read the key bound to the Journal and show it in the text
    public void ReadInputKey()
	{
        GameObject inputManagerObject = GameObject.Find("InputManagerOverride");
		
		// Does nothing until an object named InputManagerOverride exists.
		if (inputManagerObject != null)
		{
			// Concatenating with "" turns the key into a string, and a null becomes empty.
			string retrievedText = "" + inputManagerObject.transform.GetComponent<InputManagerOverride>().GetKey("Journal");

            // The placeholders are replaced in the Text itself, so after the first pass later
            // calls find none and the shown key stays fixed.
            string text = transform.GetComponent<Text>().text;
            text = text.Replace("[keyinput]", "<color=green>[" + retrievedText + "]</color>");
            text = text.Replace("[break]", "\n");
            theText = text;
            
			transform.GetComponent<Text>().text = theText;
		}
	}
}
