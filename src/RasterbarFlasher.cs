/*
 * Flashes the lines of the Rasterbar on the same object. Each flash fades every line toward
 * flashColour and then back to its palette colour, one step per physics tick. StartFlashing
 * enables the colour changes and starts a timer that triggers a flash every flashDelay seconds.
 * FadeFx, or enabling the object, triggers a flash directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RasterbarFlasher : MonoBehaviour
{
    public Color flashColour;
    public int lineCount;
    public bool fadeDir;
    public GameObject[] rasterLines;

    public bool isFading;
    public float fadeCt;
    public float fadeSpeed;
    public int fadeState;
    public bool fadeDirection;

    public float flashDelay;
    public bool canFlash;

    public bool fxStarted;

    public RasterbarFlasher() {}
    
    void Start()
    {
        lineCount = transform.GetComponent<Rasterbar>().lineCount;
        rasterLines = new GameObject[transform.GetComponent<Rasterbar>().lineCount];
    }

    void StartFx() {
        StartCoroutine(TimerFlash());
    }
    private void FixedUpdate()
    {
        if (isFading)
        {
            Fade();
        }
    }

    private void OnEnable()
    {
        isFading = true;
    }

    public void FadeFx()
    {
        isFading = true;
    }

    public void Fade()
    {
        int walker = 0;
        // Lines are recoloured only once canFlash and fxStarted are both set; before that, fadeCt
        // and fadeState still advance, so an earlier trigger runs a silent cycle.
        foreach (GameObject line in transform.GetComponent<Rasterbar>().rasterLines)
        {
            Color currentColour = line.transform.GetComponent<SpriteRenderer>().color;
            if (fadeDirection)
            {
                // Lerping from the current colour compounds, so lines approach flashColour faster
                // than fadeCt alone would suggest.
                if (canFlash && fxStarted)
                    line.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(currentColour,
                        flashColour, fadeCt);
            }
            else
            {
                if (canFlash && fxStarted) {
                    line.transform.GetComponent<SpriteRenderer>().color =
                        Color.Lerp(flashColour, transform.GetComponent<Rasterbar>().GetOriginalColor(walker),
                            fadeCt);
                    // walker counts the lines so that each one gets its own colour from
                    // GetOriginalColor.
                    walker++;
                }
            }
        }

        // Each phase lasts 1 / fadeSpeed ticks; for example, fadeSpeed 0.05 gives 20 ticks, so at
        // Unity's default 0.02 s fixed step a two-phase flash takes 0.8 s.
        fadeCt += fadeSpeed;
        if (fadeCt >= 1)
        {
            fadeState++;

            fadeCt = 0;
            fadeDirection = !fadeDirection;
        }


        // Two phases flip fadeDirection twice, so the next flash starts in the same direction.
        if (fadeState == 2)
        {
            isFading = false;
            fadeState = 0;
        }
    }

    public void StartFlashing()
    {
        canFlash = true;
        fxStarted = true;
        StartFx();
    }


    IEnumerator TimerFlash()
    {
        while (true) {
            // This only sets the flag again; a flash already in progress is not reset.
            yield return new WaitForSeconds(flashDelay);
            isFading = true;
        }
    }
}
