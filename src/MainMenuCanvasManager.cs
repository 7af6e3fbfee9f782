/*
 * TranslateLabels hands TranslationTools five main-menu label names, each paired with its
 * dialogue-line name, and passes false as the third argument in every call.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuCanvasManager : MonoBehaviour
{
	public void TranslateLabels() {
		
		TranslationTools.TranslateLabel("StartJourneyLabel", "StartJourneyDialogueLine", false);
		TranslationTools.TranslateLabel("LoadJourneyLabel", "LoadJourneyDialogueLine", false);
		TranslationTools.TranslateLabel("PreferencesLabel", "PreferencesDialogueLine", false);
		TranslationTools.TranslateLabel("LanguageLabel", "LanguageDialogueLine", false);
		TranslationTools.TranslateLabel("QuitLabel", "QuitDialogueLine", false);
	}
}
