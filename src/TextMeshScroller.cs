/*
 * StartFx fills this object's UI Text from the first action of a dialogue option, translated when
 * the selected language index is above 0. It then slides the text left at speed units per second
 * in local space until StopFx.
 */
using AC;
using System;
using UnityEngine;
using UnityEngine.UI;
public class TextMeshScroller : MonoBehaviour
{
	public float speed;
	public bool canScroll;
	public GameObject CrackIntroText;

	public void StartFx()
	{
		LoadText();
		canScroll = true;
	}

	public void StopFx()
	{
		canScroll = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (canScroll)
		{
			Scroll();
		}
	}

	void Scroll()
	{
		RectTransform rt = this.GetComponent<RectTransform>();
		rt.localPosition += Vector3.left * speed * Time.deltaTime;
	}

	void LoadText()
	{
		// Any failure, such as a missing component, no first action, or a first action that is not
		// speech, is only logged, and scrolling still starts.
		try
		{
			DialogueOption dialogue = CrackIntroText.transform.GetComponent<DialogueOption>();
			var actions = dialogue.GetActions();

			if (actions[0] == null)
			{
				throw new Exception($"[CrackIntroText] Dialogue option obj {CrackIntroText.name}" + "is empty!");
			}

			ActionSpeech speech = (ActionSpeech)actions[0];
			string originalText;
			originalText = speech.GetTranslatableString(0);
			string shownText = originalText;
			int lineID = speech.lineID;
			int language = Options.GetLanguage();
			{
				if (language > 0)
				{
					shownText = KickStarter.runtimeLanguages.GetTranslation(originalText, lineID, language);
				}
			}
			transform.GetComponent<Text>().text = shownText;
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
		}
	}
}
