/*
 * Each time the menu is enabled, sets its grid cell height and vertical spacing from the current
 * AC language index.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class ConversationMenuDynamicCellSpacing : MonoBehaviour
{
    public ConversationMenuDynamicCellSpacing() {}
    
    private void OnEnable() {
        var currentLanguage = Options.GetLanguage();

        // Row pitch is cell height plus spacing: 8.3 - 1.89 = 6.41 units for language 9, against
        // 6.51 for every other language.
        if (currentLanguage == 9) {
            transform.GetComponent<GridLayoutGroup>().cellSize = new Vector2(100f, 8.3f);
            transform.GetComponent<GridLayoutGroup>().spacing = new Vector2(0f, -1.89f);
        }
        else {
            transform.GetComponent<GridLayoutGroup>().cellSize = new Vector2(100f, 6.51f);
            transform.GetComponent<GridLayoutGroup>().spacing = new Vector2(0f, 0f);
        }
    }
}
