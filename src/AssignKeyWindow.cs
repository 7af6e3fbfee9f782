/*
 * Key-rebinding popup that waits for a key press and binds it to the input of the button that
 * opened it. AssignInputLabel shows which input is being remapped. OnGUI turns each key event into
 * a key name and passes it to AssignKey. AssignKey checks that name against existing bindings on
 * the scene object named InputManagerOverride, stores it, and replaces that object with a fresh
 * copy of the Resources prefab. callingButton must be set, as ControlsPanel.ShowWindow does,
 * before any key arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssignKeyWindow : MonoBehaviour
{
    public GameObject callingButton;
    public GameObject inputLabel;
    public GameObject ControlsPanel;
    public GameObject inputAlreadyAssignedLabel;
    /// <summary>
    /// True after the latest key press was stored, false after one was rejected.
    /// </summary>
    public bool assigned = false;

    public void AssignInputLabel(string currentInput)
    {
        // Clears any duplicate-key warning left over from an earlier attempt on this popup.
        inputAlreadyAssignedLabel.SetActive(false);
        inputLabel.transform.GetComponent<Text>().text = "<color=green>" + currentInput + "</color>";
    }

    public bool AssignKey(string assignedKey)
    {
        GameObject InputManagerObject = GameObject.Find("InputManagerOverride");
        // A missing manager object and an empty key both fall to the else branch and print the
        // same message.
        if(InputManagerObject != null && string.IsNullOrEmpty(assignedKey) == false)
        {
            if(InputManagerObject.transform.GetComponent<InputManagerOverride>().KeyAlreadyAssigned(callingButton.transform.GetComponent<SetInputKey>().MappedInput, assignedKey) == false)
            {
                InputManagerObject.transform.GetComponent<InputManagerOverride>().SetKey(callingButton.transform.GetComponent<SetInputKey>().MappedInput, assignedKey);
                // DestroyImmediate removes the old object at once, so later
                // GameObject.Find("InputManagerOverride") calls can only match the replacement
                // given that name below.
                UnityEngine.Object.DestroyImmediate(InputManagerObject);
                GameObject newInputManagerObject = (GameObject)Instantiate(Resources.Load("InputManagerOverride/InputManagerOverride"));
                newInputManagerObject.name = "InputManagerOverride";                
                return true;
            }
            else
            {
                // The key is refused and the window stays open, so the player can press another
                // key.
                inputAlreadyAssignedLabel.SetActive(true);
            }
        }
        else
        {
            print("Can't find input manager!!");
        }   
        return false;   
    }

    public void OnGUI()
    {
        Event e = Event.current;
        if(e.isKey)
        {
            string keyCode = e.keyCode.ToString();
            // Events that carry no key code arrive as "None", and Escape is never bound, so both
            // leave the popup unchanged.
            if(keyCode != "None" && keyCode != "Escape")
            {
                if(AssignKey(keyCode))
                {
                    assigned = true;
                    ControlsPanel.transform.GetComponent<ControlsPanel>().HideWindow();                    
                }
                else
                {
                    assigned = false;
                }
            }
            
        }
    }
}
