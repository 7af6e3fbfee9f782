/*
 * Shows or hides the news terminal canvas and translates its labels after activation. The three
 * headline labels take their text from the page chosen by local integer 25, and the logout label
 * is fixed.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class TerminalNewsMenuCanvasManager : MonoBehaviour
{

    public GameObject NewsMenuCanvas;


    public void EnableNewsMenu() {
        NewsMenuCanvas.SetActive(true);
        TranslateLabels();
    }

    public void DisableNewsMenu() {
        NewsMenuCanvas.SetActive(false);
    }

    public void TranslateLabels() {
        TranslatePage();
        TranslationTools.TranslateLabel("NewsLogout", "NewsLogoutDialogueLine");
    }

    public void TranslatePage() {
        int page = LocalVariables.GetIntegerValue(25);
        switch(page)
        {
            case 1:
            TranslationTools.TranslateLabel("News1Title", "NewsTitle1DialogueLine");
            TranslationTools.TranslateLabel("News2Title", "NewsTitle2DialogueLine");
            TranslationTools.TranslateLabel("News3Title", "NewsTitle3DialogueLine");
            break;
            case 2:
            TranslationTools.TranslateLabel("News1Title", "NewsTitle4DialogueLine");
            TranslationTools.TranslateLabel("News2Title", "NewsTitle5DialogueLine");
            TranslationTools.TranslateLabel("News3Title", "NewsTitle6DialogueLine");
            break;
            case 3:
            TranslationTools.TranslateLabel("News1Title", "NewsTitle7DialogueLine");
            TranslationTools.TranslateLabel("News2Title", "NewsTitle8DialogueLine");
            TranslationTools.TranslateLabel("News3Title", "NewsTitle9DialogueLine");
            break;
        }

    }
}
