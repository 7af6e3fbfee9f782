/*
 * Shows a translated logo subtitle only while hovering has enabled it and the language is 8 or 9;
 * in every other case the Text is made fully transparent. It re-checks this on every GUI event,
 * but fetches the translation from LogoSubtitleActionList only when the language differs from the
 * one last used.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoSubtitleCanvas : MonoBehaviour
{
	public bool SubtitleEnabled;
	public Color LogoColor  = new Color(255f,255f,255f,255f);
	public AC.ActionListAsset LogoSubtitleActionList;
	public int CurrentLanguageID = 0;

	public void OnGUI()
	{
		ShowLogo();
	}
	
	public void EnableSubtitle()
	{
		SubtitleEnabled = true;
	}
   
	public void DisableSubtitle()
	{
		SubtitleEnabled = false;
	}

	public void ShowLogo()
	{
		//Check currently running language
		int selectedLanguageID = AC.Options.GetLanguage();

        if (SubtitleEnabled)
        {
            if (selectedLanguageID == 8 || selectedLanguageID == 9)
            {
                transform.GetComponent<Text>().color = LogoColor;

                //If the new selectedLanguageID is different from the current one
                //change translation taken from LogoSubtitleActionList
                if (selectedLanguageID != CurrentLanguageID)
                {
                    // CurrentLanguageID starts at 0, so the first hover in language 8 fetches the
                    // text once. Switching to language 9 fetches it again, and later GUI events
                    // reuse the fetched text.
                    transform.GetComponent<Text>().text = TranslationTools.GetTranslatedStringFromActionListAsset(LogoSubtitleActionList);

                    //Update language ID
                    CurrentLanguageID = selectedLanguageID;
                }
            }
            else
            {
                transform.GetComponent<Text>().color = new Color(0, 0, 0, 0);
            }
        }
        else
        {
            transform.GetComponent<Text>().color = new Color(0, 0, 0, 0);
        }
	}
}
