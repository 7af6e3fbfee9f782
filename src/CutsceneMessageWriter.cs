/*
 * Copies global string variable 56, in the current language, into the Text component on
 * textElement.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class CutsceneMessageWriter : MonoBehaviour
{
    
    public GameObject textElement;


    private void SetElementText()
    {
        Text uiTextElement = textElement.GetComponent<Text>();
        uiTextElement.text = GlobalVariables.GetStringValue(56, true, Options.GetLanguage());
    }

}
