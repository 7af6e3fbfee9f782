/*
 * Passes each of the six row-text labels, Row0Text to Row5Text, with its matching dialogue-option
 * key to TranslationTools.TranslateLabel. The calls are split into three public methods for rows
 * 0–1, 2–4 and 5, so each group can be translated separately.
 */
using AC;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

public class BBSCanvasManager : MonoBehaviour
{
    public void TranslateTop()
    {
        TranslationTools.TranslateLabel("Row0Text","BBSTextDialogueOptionRow0");
        TranslationTools.TranslateLabel("Row1Text","BBSTextDialogueOptionRow1");
    }

    public void TranslateMiddle()
    {
        TranslationTools.TranslateLabel("Row2Text","BBSTextDialogueOptionRow2");
        TranslationTools.TranslateLabel("Row3Text","BBSTextDialogueOptionRow3");
        TranslationTools.TranslateLabel("Row4Text","BBSTextDialogueOptionRow4");
    }

    public void TranslateBottom()
    {
        TranslationTools.TranslateLabel("Row5Text","BBSTextDialogueOptionRow5");
    }
}
