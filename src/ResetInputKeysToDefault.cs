/*
 * Button hook that restores default key bindings through the scene object named
 * InputManagerOverride, and does nothing when that object is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetInputKeysToDefault : MonoBehaviour
{
    public void SetDefault()
    {
        GameObject InputManagerObject = GameObject.Find("InputManagerOverride");
        if(InputManagerObject != null)
        {
            InputManagerObject.transform.GetComponent<InputManagerOverride>().ResetToDefault();
        }
    }
}
