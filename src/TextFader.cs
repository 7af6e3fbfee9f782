/*
 * Shows translated credit lines on a UI Text and fades them in or out over half a second with a
 * coroutine. The colour stays white and only alpha changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TextFader : MonoBehaviour {

    private string getTextString(int textID){
        // textID indexes this list, so valid values run from 0 to 4; for example, 1 selects the
        // CodeBy key.
        string[] textIds = { "MusicBy", "CodeBy", "GfxBy", "GameBy", "ProducedBy" };
        return TranslationTools.GetTextString(textIds[textID]);
        
    }

    public void FadeIn(int textID) {
        transform.GetComponent<Text>().text = getTextString(textID);
        StartCoroutine(FadeTo(1.0f, 0.5f));
    }

    public void FadeOut() {
        StartCoroutine(FadeTo(0.0f, 0.5f));
    }

    public void SetTransparent() {
        transform.GetComponent<Text>().color = new Color(1, 1, 1, 0.0f);
    }

    IEnumerator FadeTo(float aValue, float aTime) {
        float alpha = transform.GetComponent<Text>().color.a;
        // t advances by deltaTime/aTime, so with aTime 0.5 it passes 1 after about half a second.
        // The line after the loop sets the exact target, because the last step may stop short of
        // it.
        for (float t = 0.0f; t <= 1.0f; t += Time.deltaTime / aTime) {
            transform.GetComponent<Text>().color = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            yield return null;
        }
        transform.GetComponent<Text>().color = new Color(1, 1, 1, aValue);
    }



}
