using UnityEngine;

/// <summary>
/// This script is responsible for controlling whether the mouse scroll wheel is allowed to select elements in the in-game suggestion menu or not
/// </summary>
public class ScrollWheelScroller : MonoBehaviour
{
    // Set the names of the buttons to activate in the Inspector
    public string UpButton = string.Empty;
    public string DownButton = string.Empty;

    /// <summary>
    /// This script is responsible for checking if the mouse wheel is being scrolled and activating the the appropriate buttons responsible for selecting menu elements
    /// </summary>
    void Update()
    {
        GameObject button;
        float wheelAxis = Input.GetAxis("Mouse ScrollWheel");
        if (wheelAxis > 0f)
        {
            button = GameObject.Find(UpButton);
            if (button)
                button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        }
        else if (wheelAxis < 0f)
        {
            button = GameObject.Find(DownButton);
            if (button)
                button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        }
    }
}
