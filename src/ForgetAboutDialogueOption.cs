using System;
using System.Collections.Generic;
using UnityEngine;
using AC;
using GalaxyPixelEngine;

[System.Serializable]
public class ForgottenDialogueOptions {
    public List<int> items;
}

public class ForgetAboutDialogueOption : MonoBehaviour
{
    public List<int> AlwaysForgetDialogueOptions;

    int DialogueOptionJsonId = 346;

    public ForgetAboutDialogueOption() {}

    public void ForgetDialogueOption(int dialogueOptionId) {
        
        ForgottenDialogueOptions ForgottenDialogueOptions = GetDialogueOptionsToForget();


        if (!ForgottenDialogueOptions.items.Contains(dialogueOptionId)) {
            ForgottenDialogueOptions.items.Add(dialogueOptionId);
            GlobalVariables.SetStringValue(DialogueOptionJsonId, JsonUtility.ToJson(ForgottenDialogueOptions));
            Debug.Log("Dialogue option id " + dialogueOptionId + " added in forget list.");
        }
        else {
            Debug.Log("Dialogue option id " + dialogueOptionId + " is already in forget list. Skipping...");
        }
    }

    public void RememberDialogueOption(int dialogueOptionId) {
        ForgottenDialogueOptions ForgottenDialogueOptions = GetDialogueOptionsToForget();

        List<int> newList = new List<int>();
        foreach (int id in ForgottenDialogueOptions.items) {
            if(id != dialogueOptionId) newList.Add(id);
        }
        ForgottenDialogueOptions.items = newList;
        GlobalVariables.SetStringValue(DialogueOptionJsonId, JsonUtility.ToJson(ForgottenDialogueOptions));
    }

    public ForgottenDialogueOptions GetDialogueOptionsToForget() {
        string var = GlobalVariables.GetStringValue(DialogueOptionJsonId);
        ForgottenDialogueOptions ForgottenDialogueOptions = JsonUtility.FromJson<ForgottenDialogueOptions>(var);
        if (ForgottenDialogueOptions == null) {
            ForgottenDialogueOptions = new ForgottenDialogueOptions();
            ForgottenDialogueOptions.items = new List<int>();
        }

        return ForgottenDialogueOptions;
    }

    public bool MustForgetDialogueOption(int dialogueOptionId) {
        ForgottenDialogueOptions ForgottenDialogueOptions = GetDialogueOptionsToForget();

        return (AlwaysForgetDialogueOptions.Contains(dialogueOptionId) || ForgottenDialogueOptions.items.Contains(dialogueOptionId));
    }
}
