/*
 * Builds a logo out of one-pixel-tall rows, each a tile carrying its slice sprite, and while
 * enabled moves every row sideways by one of three formulas picked by FxNumber. After that, the
 * whole object bobs vertically around its starting height, and one fade phase runs while isFading
 * is set. Each phase flips the direction when it ends, so successive FadeFx calls alternate
 * between fading in and fading out.
 */
using System;
using UnityEngine;

public class TechTech : MonoBehaviour
{
	public GameObject[] tokens;
	public int FxNumber;

	public float verticalWobAmount;
	public float verticalWobSpeed;
	public float fx0WobAmountBase;
	public float fx0Variation;
	public float fx2Variation;
	public float fx2Variation2;
	public float fx2Variation3;
	public float yRotationSpeed;
	float rotationAmount;
	public float fx0BaseX;
	public float fx1BaseX;
	public float fx2BaseX;

	public float[] maxWob;
	public float[] maxSpeedVariation;
	public float[] wobAmount;
	float startY;

	public float wobSpeed;
	public float wobSpeedVariation;

	public GameObject tilePrefab;
	private Sprite[] tokenSprites;
	public int linesNumber;

	public bool fxEnabled;
	public bool isFading;

	public float fadeCt;
	public float fadeSpeed;
	public int fadeState;
	public bool fadeDirection;
	public Color fadeInColor;
	public Color fadeOutColor;

	// Use this for initialization
	private void Start()
	{
		// VerticalWob sets y absolutely around startY every enabled frame, overwriting any other
		// vertical change to this object.
		fx0WobAmountBase = wobAmount[0];
		startY = transform.position.y;
	}

	public void StartFx()
	{
		CreateImage();
		fxEnabled = true;
		isFading = true;
	}

	public void StopFx()
	{
		fxEnabled = false;
		foreach (Transform child in this.transform)
		{
			Destroy(child.gameObject);
		}
	}

	public void FadeFx()
	{
		isFading = true;
	}

	public void SetMovement(int movement)
	{
		FxNumber = movement;
	}

	void CreateImage()
	{
		string name = "tech_tech_logo";
		// Row i gets sprite i from this Resources path. Rows with no matching sprite keep the
		// prefab sprite.
		tokenSprites = Resources.LoadAll<Sprite>(name);

		tokens = new GameObject[linesNumber];
		Vector3 pos = this.transform.position;

		Vector3 tokenPosition;
		for (int i = 0; i < linesNumber; i++)
		{
			tokenPosition = new Vector3(pos.x, (pos.y - (i * PixelTools.PIXEL_SIZE)), 0);
			tokens[i] = Instantiate(tilePrefab, tokenPosition, Quaternion.identity);
			tokens[i].transform.position = tokenPosition;
			try
			{
				// Parenting comes before the sprite lookup, so a row with no sprite is still
				// parented and is later destroyed by StopFx.
				tokens[i].transform.parent = transform;
				tokens[i].transform.GetComponent<SpriteRenderer>().sprite = tokenSprites[i];
			}
			catch (IndexOutOfRangeException)
			{
			}
		}
	}

	public void ShowRune()
	{
		
		Debug.Log("showing rune..");
		string name = "rune_tech_tech_logo";
		tokenSprites = Resources.LoadAll<Sprite>(name);


		for (int i = 0; i < linesNumber; i++)
		{
			try
			{
				// Only index errors are caught, so calling this before StartFx fails on the null
				// tokens array.
				tokens[i].transform.GetComponent<SpriteRenderer>().sprite = tokenSprites[i];
				tokens[i].transform.parent = transform;
			}
			catch (IndexOutOfRangeException)
			{
			}
		}
	}

	// Update is called once per frame
	private void Update()
	{
		if (fxEnabled)
		{
			switch (FxNumber)
			{
				case 0:
					Fx0();
					break;

				case 1:
					transform.localRotation = Quaternion.Euler(0, 0, 0);
					Fx1();
					break;

				case 2:
					Fx2();
					break;
			}

			VerticalWob();
			if (isFading)
			{
				Fade();
			}
		}
	}

	void VerticalWob()
	{
		
		float newPosY = startY + (verticalWobAmount * Mathf.Sin(Time.time * verticalWobSpeed));

		transform.position = new Vector3(transform.position.x, newPosY, transform.position.z);
	}

	void Fx0()
	{
		Vector3 pos = transform.position;
		Vector3 newPos;

		GameObject token;
		float x = 0.0f;
		float time = Time.time;
		for (int i = 0; i < linesNumber; i++)
		{
			// Fx0 and Fx1 index maxWob, maxSpeedVariation and wobAmount by FxNumber, so each array
			// needs an entry for every mode used. wobSpeed is built from the previous frame's
			// wobSpeedVariation.
			x = maxWob[FxNumber] * Mathf.Sin(Mathf.Cos(time) + i * wobSpeed / 128.0f);
			token = tokens[i];

			newPos = new Vector3(pos.x + x + fx0BaseX, token.transform.position.y, pos.z);
			token.transform.position = newPos;
		}
		wobSpeed = wobSpeedVariation * maxWob[FxNumber] * Mathf.Sin((time) * (maxSpeedVariation[FxNumber]));
		wobSpeedVariation = (wobAmount[FxNumber]) * Mathf.Cos((time));

		// wobAmount grows by fx0Variation every frame with no limit, widening wobSpeedVariation's
		// swing over time.
		wobAmount[FxNumber] += fx0Variation;

		transform.localRotation = Quaternion.Euler(0, rotationAmount + (yRotationSpeed * time), 0);
		rotationAmount += yRotationSpeed;
	}

	void Fx1()
	{
		Vector3 pos = transform.position;
		Vector3 newPos;
		GameObject token;
		float x = 0.0f;
		float time = Time.time;
		pos.x = 7f + maxWob[FxNumber] * Mathf.Cos((time));
		
		for (int i = 0; i < linesNumber; i++)
		{
			// The term time - i shifts each row's phase by one radian per row.
			x = maxWob[FxNumber] * Mathf.Sin(Mathf.Cos(time -i) * wobSpeed / 128.0f);
			token = tokens[i];

			newPos = new Vector3(pos.x + x + fx1BaseX, token.transform.position.y, pos.z);
			token.transform.position = newPos;
		}
		wobSpeed = wobSpeedVariation * maxWob[FxNumber] * Mathf.Sin((time) * (maxSpeedVariation[FxNumber]));
		wobSpeedVariation = (wobAmount[FxNumber]) * Mathf.Cos((time));
		transform.localRotation = Quaternion.Euler(0, 0, 0);
	}

	void Fx2()
	{
		Vector3 pos = transform.position;
		Vector3 newPos;
		GameObject token;
		float x = 0.0f;
		float time = Time.time;
		// The base x is set absolutely, swinging 3.5 units around 7 regardless of this object's
		// own x.
		pos.x = 7f + 3.5f * Mathf.Sin(time);
		for (int i = 0; i < linesNumber; i++)
		{
			// Row 0 never moves off the base because i is 0. After the first frame fx2Variation2
			// stays within ±0.5, so rows shift at most 0.25.
			x = fx2Variation2 / 2 * Mathf.Sin(fx2Variation3 * time * i / 10.0f);
			token = tokens[i];

			newPos = new Vector3(pos.x + x + fx2BaseX, token.transform.position.y, pos.z);
			token.transform.position = newPos;
		}
		fx2Variation2 = ((0.5f)* (Mathf.Cos(time / 8.5f)));
	}

	public void Fade()
	{
		int bars = 0;
		foreach (Transform child in this.transform)
		{
			Color origColor = child.transform.GetComponent<SpriteRenderer>().color;

			if (fadeDirection)
			{
				// origColor is the row's current colour, so the pull compounds: with fadeSpeed
				// 0.25 the remaining gap is scaled by 1, 0.75, 0.5 and 0.25, leaving about 9% of
				// it.
				child.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(origColor, fadeInColor, fadeCt);
			}
			else
			{ // fade out
				child.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(fadeInColor, fadeOutColor, fadeCt);
			}
			bars++;
		}

		fadeCt += fadeSpeed;
		// The phase ends once fadeCt reaches 1, so the last lerp used 1 - fadeSpeed; with 0.25, a
		// fade-out stops three quarters of the way to fadeOutColor.
		if (fadeCt >= 1f)
		{
			fadeState++;
			fadeCt = 0f;
			isFading = false;
			fadeDirection = !fadeDirection;
		}
	}
}
