/*
 * SetLanguage only logs the requested language id; it changes no setting.
 */
using UnityEngine;
using GalaxyPixelEngine;

public class LanguageSwitcher : MonoBehaviour
{
    public LanguageSwitcher() {}
    
    public void SetLanguage(int languageId) {
        Debug.Log("[DISABLED] LanguageSwitcher.cs : Setting language ID: " + languageId);        
    }
}
