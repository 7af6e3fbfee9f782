/*
 * Shows and hides two canvases. EnableMainMenu activates the main menu canvas and refreshes its
 * labels from translation keys. It translates the logout label only if an active object with that
 * name exists. The combined methods switch the logout canvas first and then the main menu.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class TattooCanvasManager : MonoBehaviour
{
    public GameObject MainMenuCanvas;
    public GameObject LogoutCanvas;

    public void EnableMainMenu()
    {
        MainMenuCanvas.SetActive(true);
        TranslationTools.TranslateLabel("CurrentlyDrawingLabel", "CurrentlyDrawingDialogueLine", true);
        TranslationTools.TranslateLabel("ChangeDrawingLabel", "ChangeDrawingDialogueLine", true);
        if(GameObject.Find("LogoutLabel"))
        {
            TranslationTools.TranslateLabel("LogoutLabel", "LogoutDialogueLine", true);
        }
        
    }

    public void DisableMainMenu()
    {
        MainMenuCanvas.SetActive(false);
    }

    public void EnableLogout()
    {
        LogoutCanvas.SetActive(true);
    }

    public void DisableLogout()
    {
        LogoutCanvas.SetActive(false);
    }

    public void EnableAllCanvas()
    {
        // GameObject.Find sees only active objects, so the logout canvas is enabled first to let
        // EnableMainMenu find its label.
        EnableLogout();
        EnableMainMenu();
    }

    public void DisableAllCanvas()
    {
        DisableLogout();
        DisableMainMenu();
    }
}
