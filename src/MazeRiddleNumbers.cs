/*
 * Looks up the text of a numbered riddle option. It finds the scene object named after the number
 * and reads the first speech action of its dialogue option. It translates that text when the
 * selected language index is above zero, and can capitalise the first letter. Any failure along
 * the way is logged and yields an empty string.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class MazeRiddleNumbers : MonoBehaviour {
	// Start is called before the first frame update
	void Start() {}
	
	public string GetNumberString(int number, bool ucFirst = false) {
		Debug.Log("Sto cercando la stringa " + number);
		string textString = GetTextString(number);
		
		if (ucFirst) {
			textString = UppercaseFirst(textString);
		}
		
		return textString;
	}
	
	string UppercaseFirst(string s) {
		// Null or empty input returns an empty string, so an empty lookup result passes through
		// unchanged.
		if (string.IsNullOrEmpty(s)) {
			return string.Empty;
		}
		
		char[] a = s.ToCharArray();
		a[0] = char.ToUpper(a[0]);
		return new string(a);
	}
	
	private string GetTextString(int number) {
		try {
			// For number 3 the object searched for is "IcelandRandomNumberDialogueOption (3)".
			string dialogOption = "IcelandRandomNumberDialogueOption (" + number + ")";
			GameObject speech = GameObject.Find(dialogOption);
			
			if (speech == null) {
				throw new System.Exception("[MazeRiddleNumber] Dialogue option obj " + dialogOption + "not found");
			}
			
			DialogueOption dialogueOption = speech.transform.GetComponent<DialogueOption>();
			List<Action>   actions        = dialogueOption.GetActions();
			
			if (actions[0] == null) {
				throw new System.Exception("[MazeRiddleNumber] Dialogue option obj " + dialogOption + "is empty!");
			}
			
			// An empty action list or a first action that is not an ActionSpeech also throws, and
			// the catch below turns it into an empty string.
			ActionSpeech optionSpeech = (ActionSpeech)actions[0];
			
			string             originalText = optionSpeech.GetTranslatableString(0);
			string             speechTxt        = originalText;
			int                idLine           = optionSpeech.lineID;
			int                language         = Options.GetLanguage();
			
			// Language index 0 keeps the stored text; a higher index asks the runtime languages
			// for the translation of this line ID.
			if (language > 0) {
				speechTxt = KickStarter.runtimeLanguages.GetTranslation(originalText, idLine, language);
			}
			
			return speechTxt;
		}
		catch (System.Exception e) {
			Debug.Log(e.Message);
			return string.Empty;
		}
	}
}
