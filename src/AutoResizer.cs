/*
 * Each frame, sets this RectTransform's size to the preferred width and height of the Text on
 * TextElement, which Start must find.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class AutoResizer : MonoBehaviour
{
    private RectTransform rt;
    private Text txt;

    public GameObject TextElement;

    // Use this for initialization
    void Start()
    {
        rt = gameObject.GetComponent<RectTransform>();

        txt = TextElement.GetComponent<Text>();
    }

    void Update()
    {
		rt.sizeDelta = new Vector2(txt.preferredWidth, txt.preferredHeight);
    }
}
