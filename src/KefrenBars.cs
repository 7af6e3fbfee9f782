/*
 * Builds a stack of bar sprites under this object and, after each frame's other updates, swings
 * every bar sideways on a sine wave whose phase shifts from bar to bar. Each bar is coloured by
 * its direction of travel. StartFx creates the bars and starts a fade-in, and the fade runs inside
 * the movement pass, so it advances only while the effect is enabled. A fade-in stops on its own
 * and sets the next fade to go out; a fade-out passes through fadeInColor to fadeOutColor and then
 * destroys every bar through StopFx.
 */
using UnityEngine;

public class KefrenBars : MonoBehaviour
{
	public GameObject bar;
	public int barNumber;
	public float[] wobbleAmount;
	public int wobbleSwitch;
	public Color forwardColor;
	public Color backwardColor;
	public Color tailColor;
	public Color fadeInColor;
	public Color fadeOutColor;
	public float effectWait = 1.0f;
	public float pxRange;
	public bool[] tailEnabled;
	public bool fxEnabled;
	Coroutine cycleRoutine;
	public bool isFading;

	public float fadeCt;
	public float fadeSpeed;
	public int fadeState;
	public bool fadeDirection;


	// Use this for initialization
	void Start()
	{
	}

	public void StartFx()
	{
		CreateBars();
		fxEnabled = true;
		isFading = true;
	}

	public void FadeOut()
	{
		isFading = true;
	}

	public void NextMovement()
	{
		// wobbleSwitch indexes both wobbleAmount and tailEnabled, so it must stay below the length
		// of each array.
		wobbleSwitch++;
	}

	public void StopFx()
	{
		fxEnabled = false;
		foreach (Transform child in this.transform)
		{
			Destroy(child.gameObject);
		}
	}

	// Update is called once per frame
	void LateUpdate()
	{
		if (fxEnabled)
		{
			MoveBars();
		}
	}

	public void Fade()
	{
		int bars = 0;
		foreach (Transform child in this.transform)
		{
			// When Fade is called from MoveBars, this bar's colour was just set to its direction
			// colour, so each lerp starts fresh instead of compounding.
			Color origColor = child.transform.GetComponent<SpriteRenderer>().color;
			Transform tail = child.transform.GetChild(0);
			if (fadeDirection)
			{
				if (fadeState == 0)
				{
					child.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(fadeInColor, origColor, fadeCt);
					tail.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(fadeInColor, origColor, fadeCt);
				}
			}
			else
			{
				if (fadeState == 0)
				{
					child.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(origColor, fadeInColor, fadeCt);
					tail.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(origColor, fadeInColor, fadeCt);
				}
				else
				{ // fade out
					child.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(fadeInColor, fadeOutColor, fadeCt);
					tail.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(fadeInColor, fadeOutColor, fadeCt);
				}
			}
			bars++;
		}

		fadeCt += fadeSpeed;
		// fadeCt must pass 1, not just reach it: with fadeSpeed 0.25 the lerps use 0, 0.25, 0.5,
		// 0.75 and 1.0, and the fifth call moves to the next state.
		if (fadeCt > 1f)
		{
			fadeState++;
			fadeCt = 0f;
		}

		if (fadeDirection && fadeState == 1)
		{
			isFading = false;
			fadeState = 0;
			fadeDirection = false;
		}

		if (!fadeDirection && fadeState == 2)
		{
			isFading = false;
			fadeState = 0;
			fadeDirection = true;

			// remove fx
			StopFx();
		}

	}


	void CreateBars()
	{
		for (int i = 0; i < barNumber; i++)
		{
			GameObject newBar = Instantiate(bar, this.transform, true);
			Vector3 pos = this.transform.position;
			// Bar i is barNumber - i tall and sorted barNumber + i, so later bars are shorter and
			// draw over earlier ones. The tail's y-scale 1/(barNumber - i) cancels its parent's,
			// and the +128 sort order puts every tail over every bar while barNumber is at most
			// 128.
			newBar.transform.localScale = new Vector3(1, barNumber - i, 1);
			newBar.transform.GetComponent<SpriteRenderer>().sortingOrder = barNumber + i;
			Transform tail = newBar.transform.GetChild(0);
			tail.GetComponent<SpriteRenderer>().sortingOrder = (barNumber + i) + 128;
			tail.localPosition = new Vector3(0, -PixelTools.PIXEL_SIZE, 0);
			tail.localScale = new Vector3(1, (1.0f / (barNumber - i)), 1);
		}
	}

	void MoveBars()
	{
		int counter = 0;

		foreach (Transform child in this.transform)
		{
			// move forward/backward and change colors
			Vector3 pos = this.transform.position;

			// An int divided by a float gives a fractional phase step: with wobbleAmount 4, bar 2
			// runs 0.5 radians ahead of bar 0.
			float sinCoord = (counter / wobbleAmount[wobbleSwitch]);
			pos.x += pxRange * PixelTools.PIXEL_SIZE * Mathf.Sin((sinCoord) + Time.time);

			// The bar still holds last frame's position here, so a bar about to move toward +x
			// gets backwardColor.
			if (child.transform.position.x < pos.x)
			{
				child.transform.GetComponent<SpriteRenderer>().color = backwardColor;
			}
			else
			{
				child.transform.GetComponent<SpriteRenderer>().color = forwardColor;
			}

			// tail
			Transform tail = child.transform.GetChild(0);
			if (tailEnabled[wobbleSwitch])
			{
				tail.GetComponent<SpriteRenderer>().color = tailColor;
			}
			else
			{
				tail.GetComponent<SpriteRenderer>().color = child.transform.GetComponent<SpriteRenderer>().color;
			}
			child.transform.position = pos;

			counter++;
		}

		if (isFading)
		{
			Fade();
		}
	}

	public void FadeFx()
	{
		isFading = true;
	}
}
