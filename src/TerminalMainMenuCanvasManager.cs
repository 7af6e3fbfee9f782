/*
 * Shows or hides the terminal main menu canvas and fills its labels with translated text.
 * EnableMainMenu activates the canvas before translating, because TranslationTools finds each
 * label by GameObject name, which only matches active objects.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class TerminalMainMenuCanvasManager : MonoBehaviour
{

    public GameObject MainMenuCanvas;

    public void EnableMainMenu() {
        MainMenuCanvas.SetActive(true);
        TranslateLabels();
    }

    public void DisableMainMenu() {
        MainMenuCanvas.SetActive(false);
    }

    /// <summary>
    /// Each call pairs a label's GameObject name with the name of the dialogue-option object
    /// holding its text. A missing label is logged and skipped, and a missing dialogue object sets
    /// the label to an empty string.
    /// </summary>
    public void TranslateLabels() {
        TranslationTools.TranslateLabel("MainMenuMoneyLabel", "MainMenuLabelMoneyDialogueLine");
        TranslationTools.TranslateLabel("MainMenuSupportLabel", "MainMenuLabelSupportDialogueLine");
        TranslationTools.TranslateLabel("MainMenuNewsLabel", "MainMenuLabelNewsDialogueLine");
        TranslationTools.TranslateLabel("MainMenuConcertsLabel", "MainMenuLabelConcertsDialogueLine");
        TranslationTools.TranslateLabel("MainMenuShopLabel", "MainMenuLabelShopDialogueLine");
        TranslationTools.TranslateLabel("MainMenuTravelLabel", "MainMenuLabelTravelDialogueLine");
        TranslationTools.TranslateLabel("MainMenuDatingLabel", "MainMenuLabelDatingDialogueLine");
        TranslationTools.TranslateLabel("MainMenuMapsLabel", "MainMenuLabelMapsDialogueLine");
        TranslationTools.TranslateLabel("MainMenuMovieLabel", "MainMenuLabelMovieDialogueLine");
        TranslationTools.TranslateLabel("MainMenuTouristInfoLabel", "MainMenuLabelTouristInfoDialogueLine");
        TranslationTools.TranslateLabel("MainMenuFoodLabel", "MainMenuLabelFoodDialogueLine");
        TranslationTools.TranslateLabel("MainMenuEmailLabel", "MainMenuLabelEmailDialogueLine");
        TranslationTools.TranslateLabel("MainMenuPleaseSelectYourTopicLabel", "MainMenuLabelSelectYourTopicDialogueLine");
    }
}
