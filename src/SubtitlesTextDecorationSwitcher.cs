using UnityEngine;

/// <summary>
/// This script disables and enables subtitle decorations
/// </summary>
public class SubtitlesTextDecorationSwitcher : MonoBehaviour
{
    private BetterOutline outlineComponent;
    private ToJShadow shadowComponent;
    int decorationState;

    // Use this for initialization
    void Start()
    {
        // Get BetterOutline and ToJShadow components to work with
        outlineComponent = GetComponent<BetterOutline>();
        shadowComponent = GetComponent<ToJShadow>();
    }

    /// <summary>
    /// This script responsible for processing user input and disabling/enabling corresponding shadow and outline components depending on what decorations user has chosen
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.S))
        {
            decorationState = (decorationState + 1) % 3;
            switch (decorationState)
            {
                case 0:
                    shadowComponent.enabled = false;
                    outlineComponent.enabled = false;
                    break;
                case 1:
                    shadowComponent.enabled = true;
                    outlineComponent.enabled = false;
                    break;
                case 2:
                    shadowComponent.enabled = false;
                    outlineComponent.enabled = true;
                    break;
            }
        }
    }

}
