/*
 * Chooses the font for this object's Text component from the current language index. Indices below
 * 8 use DefaultFont, 8 uses ChineseFont and 9 uses JapaneseFont, while higher indices keep the
 * current font. The check runs on enable and, when ForceOnGUI is set, on every OnGUI call, so a
 * language change takes effect.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class FontSwitcher : MonoBehaviour
{
    public int currentLanguageID;
    public Font DefaultFont;
    public Font ChineseFont;
    public Font JapaneseFont;
    public bool ForceOnGUI;

    public void OnGUI(){
        if(ForceOnGUI){
            this.SetFont();    
        }
    }

    public void OnEnable(){
        this.SetFont();
    }

    public void SetFont(){
        // gotta track if language level changes
        int currentLanguage = Options.GetLanguage();
        // The last language index seen, exposed as a public field.
        currentLanguageID = currentLanguage;
        if(currentLanguage < 8)
            this.transform.GetComponent<Text>().font = this.DefaultFont;
        else if (currentLanguage == 8) // Chinese
            this.transform.GetComponent<Text>().font = this.ChineseFont;
        else if (currentLanguage == 9) // Japanese
            this.transform.GetComponent<Text>().font = this.JapaneseFont;
    }

}
