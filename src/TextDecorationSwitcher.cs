using UnityEngine;

/// <summary>
/// This script disables and enables text decorations
/// </summary>
public class TextDecorationSwitcher : MonoBehaviour
{
    private BetterOutline outlineComponent;
    private ToJShadow shadowComponent;

    // Use this for initialization
    void Start()
    {
        // Get BetterOutline and ToJShadow components to work with
        outlineComponent = GetComponent<BetterOutline>();
        shadowComponent = GetComponent<ToJShadow>();
    }

    /// <summary>
    /// This script is responsible for processing user input and decorations
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.O))
        {
            shadowComponent.enabled = !shadowComponent.enabled;
            outlineComponent.enabled = !outlineComponent.enabled;
        }
    }

}
