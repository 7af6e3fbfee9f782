using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using AC;
 
public class TranslationTools
{
    public TranslationTools() { 
        
    }

    public static void TranslateLabel(string label, string dialogueOptionName, bool use_tmpro = false) {
        GameObject obj = GameObject.Find(label);
        string text = GetTextString(dialogueOptionName);
        if(!use_tmpro) {
            if(obj == null) {
                Debug.Log("Can't find " + label + " element for translation");
            } else {
                Text label_textbox = (Text)obj.transform.GetComponent("Text");
                label_textbox.text = text;
            }
        } else {
            if(obj == null) {
                Debug.Log("Can't find " + label + " element for translation");
            } else {
                TMPro.TMP_Text invendingDescriptionBuyerCommentBoxText = obj.transform.GetComponent<TMPro.TMP_Text>();
                invendingDescriptionBuyerCommentBoxText.text = text;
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
            List<AC.Action> option = dialogueOption.GetActions();
            if(option[0] == null)
            {
                throw new Exception("[TranslationTools] Dialogue option obj " + DialogueLineName + "is empty!");
            }
            ActionSpeech speech = (ActionSpeech)option[0];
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

    public static string GetTranslatedStringFromActionListAsset(ActionListAsset actionList) {
        try {
            List<AC.Action> option = actionList.actions;
            if(option[0] == null)
            {
                throw new Exception("[TranslationTools] Action list asset " + actionList.name + "is empty!");
            }
            ActionSpeech speech = (ActionSpeech)option[0];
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
