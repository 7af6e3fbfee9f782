/*
 * Shows or hides the concerts terminal canvas. Enabling activates it before translating its two
 * labels, because the label lookup by name only finds active objects.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;



public class TerminalConcertsMenuCanvasManager : MonoBehaviour
{

    public GameObject ConcertsMenuCanvas;

    public void EnableConcertsMenu() {
        ConcertsMenuCanvas.SetActive(true);
        TranslateLabels();
    }

    public void DisableConcertsMenu() {
        ConcertsMenuCanvas.SetActive(false);
    }

    public void TranslateLabels() {
        TranslationTools.TranslateLabel("ConcertsEventsArtistsVenues", "ConcertsEventsArtistsVenuesDialogueLine");
        TranslationTools.TranslateLabel("ConcertsLogout", "ConcertsLogoutDialogueLine");
    }
}
