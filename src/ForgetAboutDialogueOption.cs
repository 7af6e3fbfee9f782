/*
 * Keeps a set of dialogue option ids to forget, stored as JSON in AC global string variable 346.
 * Every call reads and parses that string afresh, and Forget and Remember write the whole list
 * back. MustForgetDialogueOption also treats ids in the inspector list AlwaysForgetDialogueOptions
 * as forgotten, and RememberDialogueOption cannot clear those.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AC;
using GalaxyPixelEngine;

/// <summary>
/// JsonUtility serializes objects, not bare lists, so the ids sit in this wrapper and the stored
/// text looks like {"items":[3,7]}.
/// </summary>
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
        
        ForgottenDialogueOptions forgottenOptions = GetDialogueOptionsToForget();


        // Ids already present are skipped, so each id is stored once; for example, [3,7] plus 5
        // becomes [3,7,5].
        if (!forgottenOptions.items.Contains(dialogueOptionId)) {
            forgottenOptions.items.Add(dialogueOptionId);
            GlobalVariables.SetStringValue(DialogueOptionJsonId, JsonUtility.ToJson(forgottenOptions));
            Debug.Log("Dialogue option id " + dialogueOptionId + " added in forget list.");
        }
        else {
            Debug.Log("Dialogue option id " + dialogueOptionId + " is already in forget list. Skipping...");
        }
    }

    public void RememberDialogueOption(int dialogueOptionId) {
        ForgottenDialogueOptions forgottenOptions = GetDialogueOptionsToForget();

        // Rebuilds the list without every copy of the id, so [3,7,5] minus 3 gives [7,5]; an
        // absent id leaves the list as it was, but it is still written back.
        List<int> newList = new List<int>();
        foreach (int id in forgottenOptions.items) {
            if(id != dialogueOptionId) newList.Add(id);
        }
        forgottenOptions.items = newList;
        GlobalVariables.SetStringValue(DialogueOptionJsonId, JsonUtility.ToJson(forgottenOptions));
    }

    public ForgottenDialogueOptions GetDialogueOptionsToForget() {
        string json = GlobalVariables.GetStringValue(DialogueOptionJsonId);
        ForgottenDialogueOptions forgottenOptions = JsonUtility.FromJson<ForgottenDialogueOptions>(json);
        // When parsing yields null, an empty list is returned instead, so callers never receive
        // null.
        if (forgottenOptions == null) {
            forgottenOptions = new ForgottenDialogueOptions();
            forgottenOptions.items = new List<int>();
        }

        return forgottenOptions;
    }

    public bool MustForgetDialogueOption(int dialogueOptionId) {
        ForgottenDialogueOptions forgottenOptions = GetDialogueOptionsToForget();

        return (AlwaysForgetDialogueOptions.Contains(dialogueOptionId) || forgottenOptions.items.Contains(dialogueOptionId));
    }
}
