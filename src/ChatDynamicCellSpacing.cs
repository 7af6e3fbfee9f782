using UnityEngine;

/// <summary>
/// This script is responsible for setting the cell size of the GridLayoutGroup component based on the selected language
/// </summary>
public class ChatDynamicCellSpacing : MonoBehaviour
{
    /// <summary>
    /// Sets the cell size based on the selected language
    /// </summary>
    void OnEnable()
    {
        int selectedLanguage = AC.Options.GetLanguage();

        if (selectedLanguage == 9)
            transform.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = new Vector2(186.54f, 6.8f);
        else
            transform.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = new Vector2(186.54f, 6.45f);
    }
}
