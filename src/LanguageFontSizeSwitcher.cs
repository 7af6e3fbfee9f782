using UnityEngine;

/// <summary>
/// This script is attached either to some UI elements or not and set font for it
/// </summary>
public class LanguageFontSizeSwitcher : MonoBehaviour
{
    public int ChineseFontSize;
    public int JapaneseFontSize;

    // Use OnEnable or Start for dynamic checking on changes or only on level changes respectively
    void OnEnable()
    {
        SetFontSize();
    }

    // Use this for initialization
    public void Start()
    {
        SetFontSize();
    }

    private void SetFontSize()
    {
        int selectedLanguage = AC.Options.GetLanguage();

        // Chinese set new font size
        if (selectedLanguage == 8)
            gameObject.transform.GetComponent<UnityEngine.UI.Text>().fontSize = ChineseFontSize;

        // Japanese set new font size
        if (selectedLanguage == 9)
            gameObject.transform.GetComponent<UnityEngine.UI.Text>().fontSize = JapaneseFontSize;
    }
}
