/*
 * Shows or hides the movies terminal canvas, translating its logout label after activation so the
 * lookup by name can find it.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class TerminalMoviesMenuCanvasManager : MonoBehaviour
{

    public GameObject MoviesMenuCanvas;



    public void EnableMoviesMenu() {
        MoviesMenuCanvas.SetActive(true);
        TranslateLabels();
    }

    public void DisableMoviesMenu() {
        MoviesMenuCanvas.SetActive(false);
    }

    public void TranslateLabels() {
        TranslationTools.TranslateLabel("MoviesLogout", "MoviesLogoutDialogueLine");
    }
}
