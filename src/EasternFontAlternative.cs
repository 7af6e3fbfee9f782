using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using TMPro;

/// <summary>
/// Mirrors the parent's TMP_Text into a legacy Text on this object and hides the TMP one. It needs
/// a FontSwitcher and a Text here, and a TMP_Text on the parent.
/// </summary>
public class EasternFontAlternative : MonoBehaviour
{
	public bool AlternativeEnabled;
	public Color OriginalColour;
	
	// Start is called before the first frame update
    public void Start()
    {
		//Check if the selected language is either Japanese or Chinese
		//and enable the alternative font rendering only in that case
		
		int selectedLanguageID = AC.Options.GetLanguage();
		// The language is read only once, so changing it later does not switch the alternative on
		// or off.
		if (selectedLanguageID == 8 || selectedLanguageID == 9)
		{
			AlternativeEnabled = true;
			
			//Change the font once on game start
			this.GetComponent<FontSwitcher>().SetFont();
			
			//Store the color of the original TMP element
			//so we can hide the TMP element by setting its color to 0 alpha
			//and restore the color of the control Text element we will use instead
			GameObject speechTMP = this.transform.parent.gameObject;
			// This is read before OnGUI first sets the TMP alpha to zero; reading it afterwards
			// would capture the transparent colour.
			TMP_Text originalTMPText = speechTMP.transform.GetComponent<TMP_Text>();
			OriginalColour = originalTMPText.color;
		}
    }
	
	/// <summary>
	/// This runs on every GUI event, so new text on the TMP element keeps being copied across.
	/// </summary>
	public void OnGUI()
	{
		if (AlternativeEnabled)
		{
			//Get text from original TMP element
			GameObject speechTMP = this.transform.parent.gameObject;
			TMP_Text originalTMPText = speechTMP.transform.GetComponent<TMP_Text>();
			
			//Set the same text on the control Text element
			Text textToModify = this.GetComponent<Text>();
			textToModify.text = originalTMPText.text;
			
			//Enable the original color on the control Text element
			textToModify.color = OriginalColour;
			
			//Make the TMP Text element totally transparent (alpha 0)
			speechTMP.transform.GetComponent<TMP_Text>().color = new Color (0, 0, 0, 0);
		}
    }
}
