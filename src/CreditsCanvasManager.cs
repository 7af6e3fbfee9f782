/*
 * Each time the object is enabled, it asks TranslationTools to translate the CreditsText label
 * from its credits dialogue line.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class CreditsCanvasManager : MonoBehaviour
{
	public CreditsCanvasManager() {
		
	}
	public void OnEnable() {
		TranslateCredits();
	}

	public void TranslateCredits() {
		// Translate the credits
		TranslationTools.TranslateLabel("CreditsText", "CreditsTextDialogueLine", false);
	}
}
