/*
 * Each frame, fits this RectTransform to the preferred size of the Text on the object named
 * "SubtitlesLabel", which is looked up once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class AutoResizerSubtitles : MonoBehaviour
{
    private RectTransform rt;
	
	private Text txt;

    // Use this for initialization
    void Start()
    {
        rt = gameObject.GetComponent<RectTransform>();
		
		txt = GameObject.Find("SubtitlesLabel").GetComponent<Text>();
    }

    void Update()
    {
		rt.sizeDelta = new Vector2(txt.preferredWidth, txt.preferredHeight);
    }
}
