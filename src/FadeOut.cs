/*
 * Runs the FreezePlayer action list from Resources and then fades this object's Image and the
 * fadeOutText label from opaque to transparent. Once a fade completes, enabledFade stays false.
 * Later FadeAway calls still freeze the player but skip the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AC;

public class FadeOut : MonoBehaviour
{
    private bool enabledFade = true;

    public Text fadeOutText;

    public void FadeAway() {
        Debug.Log("fado away");
        AC.ActionListAsset freeze = (AC.ActionListAsset)Resources.Load("FreezePlayer");
        Debug.Log(freeze);
        AC.AdvGame.RunActionListAsset(freeze);
        if(this.enabledFade){
            StartCoroutine(FadeImage(true));
        }
    }

    IEnumerator FadeImage(bool fadeAway)
    {
        // fade from opaque to transparent
        if (fadeAway)
        {
            // Alpha drops by three times the frame time each frame, so the fade takes about a
            // third of a second. The last alpha written is the final value before i goes below
            // zero.
            for (float i = 1; i >= 0; i -= Time.deltaTime*3f)
            {
                // set color with i as alpha
                GetComponent<Image>().color = new Color(1, 1, 1, i);
                fadeOutText.GetComponent<Text>().color = new Color(1,1,1,i);
                yield return null;
            }
            this.enabledFade = false;
            this.fadeOutText.enabled = false;
        }
    }
}
