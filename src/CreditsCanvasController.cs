/*
 * Swaps the text on a credits canvas. DisplayValranor turns the canvas on and sets the
 * "CreditsText" label from a translation key. The other two display methods only change that key,
 * and TurnOffCanvas hides the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsCanvasController : MonoBehaviour
{
    public GameObject CreditsCanvas;

    public void DisplayValranor()
    {
        CreditsCanvas.SetActive(true);
        TranslationTools.TranslateLabel("CreditsText", "Credits_ValranorDialogueLine", false);
    }

    public void DisplayLanrato()
    {
        TranslationTools.TranslateLabel("CreditsText", "Credits_LanratoDialogueLine", false);
    }

    public void DisplayBELSADEX()
    {
        TranslationTools.TranslateLabel("CreditsText", "Credits_BELSADEXDialogueLine", false);
    }

    public void TurnOffCanvas()
    {
        CreditsCanvas.SetActive(false);
    }
}
