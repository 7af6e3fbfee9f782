/*
 * Static helpers that fetch a dialogue line's text by the name of a scene object and write it into
 * UI labels. GetTextString finds the named DialogueOption, treats its first action as an
 * ActionSpeech and returns that speech's text. It swaps in the runtime translation when the
 * selected language index is above 0. GetTranslatedStringFromActionListAsset does the same
 * starting from an ActionListAsset. Both log and return an empty string on any exception, so
 * callers get blank text instead of an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using AC;
 
public class TranslationTools
{
    /// <summary>
    /// The constructor holds no state, and every helper is static.
    /// </summary>
    public TranslationTools() { 
        
    }

    /// <summary>
    /// The text is fetched before the label is checked, so a missing label is only logged.
    /// use_tmpro switches the target from a UI Text to a TextMeshPro TMP_Text, and the label must
    /// be active for GameObject.Find to see it.
    /// </summary>
    public static void TranslateLabel(string label, string dialogueOptionName, bool use_tmpro = false) {
        GameObject labelObject = GameObject.Find(label);
        string text = GetTextString(dialogueOptionName);
        if(!use_tmpro) {
            if(labelObject == null) {
                Debug.Log("Can't find " + label + " element for translation");
            } else {
                Text label_textbox = (Text)labelObject.transform.GetComponent("Text");
                label_textbox.text = text;
            }
        } else {
            if(labelObject == null) {
                Debug.Log("Can't find " + label + " element for translation");
            } else {
                TMPro.TMP_Text label_textbox = labelObject.transform.GetComponent<TMPro.TMP_Text>();
                label_textbox.text = text;
            }
        }
    }

    public static string GetTextString(string DialogueLineName) {
        
        try {
            GameObject DialogueOptionObject = GameObject.Find(DialogueLineName);
            if(DialogueOptionObject == null)
            {
                throw new Exception("[TranslationTools] Dialogue option obj " + DialogueLineName + " not found");
            }
            DialogueOption dialogueOption = DialogueOptionObject.transform.GetComponent<DialogueOption>();
            List<AC.Action> actions = dialogueOption.GetActions();
            // An empty action list throws ArgumentOutOfRangeException here, and a first action
            // that is not an ActionSpeech throws InvalidCastException below. The catch turns both
            // into an empty string.
            if(actions[0] == null)
            {
                throw new Exception("[TranslationTools] Dialogue option obj " + DialogueLineName + "is empty!");
            }
            ActionSpeech speech = (ActionSpeech)actions[0];
            string text = speech.GetTranslatableString(0);
            string newText = text;
            int textID = speech.lineID;
            int language = Options.GetLanguage();
            // Language 0 returns the speech's own text; for language 2, GetTranslation is asked
            // for the line ID's entry in language 2.
            if(language > 0)
            {
                newText = AC.KickStarter.runtimeLanguages.GetTranslation(text, textID, language);
            }
            return newText;
        } catch(Exception e) {
            Debug.Log(e.Message);
            return string.Empty;
        }
    }

    public static string GetTranslatedStringFromActionListAsset(ActionListAsset actionList) {
        try {
            List<AC.Action> actions = actionList.actions;
            // Fails the same ways as GetTextString, an empty list, a null first entry or a
            // non-speech first action, and each ends in an empty string.
            if(actions[0] == null)
            {
                throw new Exception("[TranslationTools] Action list asset " + actionList.name + "is empty!");
            }
            ActionSpeech speech = (ActionSpeech)actions[0];
            string text = speech.GetTranslatableString(0);
            string newText = text;
            int textID = speech.lineID;
            int language = Options.GetLanguage();
            if(language > 0)
            {
                newText = AC.KickStarter.runtimeLanguages.GetTranslation(text, textID, language);
            }
            return newText;
        } catch(Exception e) {
            Debug.Log(e.Message);
            return string.Empty;
        }
    }
}
