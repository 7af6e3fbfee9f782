/*
 * Switches a terminal-style UI between a login canvas and a main menu canvas and fills their
 * labels with translated dialogue lines through TranslationTools. The bridge and lab status
 * methods each pair a translated open or closed line with the matching colour. Colours are applied
 * to labels found by GameObject name, so those label objects must be active in the scene when a
 * status method is called.
 */
using TMPro;
using UnityEngine;

public class AIMenuCanvasManager : MonoBehaviour
{
    public GameObject LoginCanvas;
    public GameObject MainMenuCanvas;
    public Color OpenColor;
    public Color ClosedColor;
    public Color ErrorColor;

    /// <summary>
    /// Shows only the login canvas and translates its identification prompt.
    /// </summary>
    public void EnableLogin(){
        LoginCanvas.SetActive(true);
        MainMenuCanvas.SetActive(false);
        TranslationTools.TranslateLabel("IdentificationNumberLabel", "IdentificationDialogueLine", true);

    }
    /// <summary>
    /// Shows only the main menu canvas and translates every menu label.
    /// </summary>
    public void EnableMainMenu(){
        LoginCanvas.SetActive(false);
        MainMenuCanvas.SetActive(true);
        TranslationTools.TranslateLabel("DoorControlLabel", "DoorControlDialogueLine", true);
        TranslationTools.TranslateLabel("BridgeLabel", "BridgeDialogueLine", true);
        TranslationTools.TranslateLabel("LabLabel", "LabDialogueLine", true);
        TranslationTools.TranslateLabel("ServerLabel", "ServerDialogueLine", true);
        // The server status always starts on the error line, and its colour is left unchanged.
        TranslationTools.TranslateLabel("ServerStatusLabel", "StatusErrorDialogueLine", true);
    }

    public void StatusBridgeOpen(){
        TranslationTools.TranslateLabel("BridgeStatusLabel", "StatusOpenDialogueLine", true);
        SetLabelColor("BridgeStatusLabel", OpenColor);
    }

    public void StatusBridgeClose(){
        TranslationTools.TranslateLabel("BridgeStatusLabel", "StatusCloseDialogueLine", true);
        SetLabelColor("BridgeStatusLabel", ClosedColor);
    }

    public void StatusLabOpen(){
        TranslationTools.TranslateLabel("LabStatusLabel", "StatusOpenDialogueLine", true);
        SetLabelColor("LabStatusLabel", OpenColor);
    }

    public void StatusLabClose(){
        TranslationTools.TranslateLabel("LabStatusLabel", "StatusCloseDialogueLine", true);
        SetLabelColor("LabStatusLabel", ClosedColor);
    }

    /// <summary>
    /// GameObject.Find searches only active objects, so the named label must exist and be active,
    /// and it must carry a TMP_Text component.
    /// </summary>
    public void SetLabelColor(string label, Color c){
        GameObject labelElement = GameObject.Find(label);
        TMP_Text text = labelElement.transform.GetComponent<TMP_Text>();
        text.color = c;
    }

    /// <summary>
    /// IDs 0, 1 and 2 select the primary, secondary and unavailable GPU lines; any other ID leaves
    /// the label as it was.
    /// </summary>
    public void TranslateGpuLabel(int labelID){
        switch(labelID){
            case 0:{
                TranslationTools.TranslateLabel("GpuTypeLabel", "GpuType_PrimaryGpuDialogueLine", true);
                break;
            }
            case 1:{
                TranslationTools.TranslateLabel("GpuTypeLabel", "GpuType_SecondaryGpuDialogueLine", true);
                break;
            }
            case 2:{
                TranslationTools.TranslateLabel("GpuTypeLabel", "GpuType_UnavailableDialogueLine", true);
                break;
            }
        }
    }
}
