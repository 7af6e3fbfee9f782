/*
 * Switches the machine screen between a ready state and a please-connect state by toggling two
 * label objects and refreshing translated text. ShowMainMenu retranslates three labels and
 * ShowUploadMenu retranslates one.
 */
using UnityEngine;
using AC;


public class WhoreMachineCanvasManager : MonoBehaviour
{

    public GameObject ReadyLabel;
    public GameObject PleaseConnectLabel;

    public void ShowMainMenu(){
        PleaseConnectLabel.SetActive(false);
        ReadyLabel.SetActive(true);

        TranslationTools.TranslateLabel("UploadLabel", "UploadDialogueLine", true);
        TranslationTools.TranslateLabel("CancelLabel", "CancelDialogueLine", true);
        TranslationTools.TranslateLabel("ReadyLabel", "ReadyDialogueLine", true);
    }

    public void ShowUploadMenu(){
        PleaseConnectLabel.SetActive(true);
        ReadyLabel.SetActive(false);
        TranslationTools.TranslateLabel("PleaseConnectLabel", "PleaseConnectDialogueLine", true);
    }



}
