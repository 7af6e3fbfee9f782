// Stand-in for TextMesh Pro (namespace TMPro): TMP_Text, a UI graphic that keeps its text and colour.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public string text = "";
    }
}
