/*
 * Lays out a row of letter sprites and, on physics steps spaced by scrollDelay, slides them left
 * while each one rides a sine wave whose phase depends on its distance from the row's right end.
 * Sprites that pass the left edge wrap to the right end and are shown or hidden by startAppear.
 * After StopFx they are destroyed instead. Each sprite is tilted in proportion to its height off
 * centre.
 */
using UnityEngine;

public class SineScroller : MonoBehaviour
{
	public GameObject sprite;

	public int SpritesNumber;

	public float sineWaverAmplitude;
	public float rotationMagnitude;

	float timeSinceStart = 0f;

	public float timePeriod = 2f;

	public float height = 30f;

	public float lineLength;
	public float nextLetterPosition;

	public int charSpacing;

	public float scrollDelay;
	public bool scrollEnabled;

	public GameObject rotationReference;
	public GameObject priorityMarkerTop;
	public GameObject priorityMarkerBottom;
	public float scrollSpeed = 1f;
	float previousTime;
	float previousTimeAppear;

	public int sortOrderTop;
	public int sortOrderBottom;

	public Color colorTop;
	public Color colorBottom;

	public bool startAppear;
	bool isStopping;

	public int minimumSortOrder;

	public Sprite AlternativeRuneSprite;
	public int AlternativeSpriteOffset;
	private void Start()
	{
	}

	public void StartFx()
	{
		CreateScroller();
	}

	public void CreateScroller()
	{
		Debug.Log("Creating scroller");
		// The height is halved on every call, so running CreateScroller twice shrinks the wave
		// again. A start time of three quarters of a period puts the sine at -1 where distance is
		// 0.
		height /= 2;
		timeSinceStart = (3 * timePeriod) / 4;
		lineLength = 0;
		for (int i = 0; i <= SpritesNumber; i++)
		{

			GameObject newSprite = Instantiate(sprite, this.transform, true);
			
			Vector3 pos = transform.position;
			
			pos.x += i * (PixelTools.PIXEL_SIZE * charSpacing);
			newSprite.transform.position = pos;
		}

		lineLength += SpritesNumber * (PixelTools.PIXEL_SIZE * charSpacing);

		nextLetterPosition = transform.position.x + lineLength * PixelTools.PIXEL_SIZE * charSpacing;
	}

	public void StopFx()
	{
		Debug.Log("Stopping fx..");
		startAppear = false;
		isStopping = true;
	}

	void FixedUpdate()
	{
		if (scrollEnabled)
		{
			HorizontalScroll();
		}
	}

	public void HorizontalScroll()
	{
		float newTime = Time.time;
		float distance;
		float sinCorrection = height / 360f;

		float sinWaver;
		int pMarker = 0;
		if (newTime - previousTime >= scrollDelay)
		{
			previousTime = newTime;
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so the wave advances one fixed
			// step per move however long scrollDelay is.
			timeSinceStart += Time.deltaTime;

			foreach (Transform child in this.transform)
			{
				Vector3 pos = child.transform.position;

				pos.x -= scrollSpeed;
				distance = (sineWaverAmplitude) * (transform.position.x + lineLength - pos.x);
				pos.y = (transform.position.y) + height * Mathf.Sin((2 * Mathf.PI / timePeriod) * (timeSinceStart + distance));

				if (pos.x < transform.position.x)
				{
					if (!isStopping)
					{
						// With 10 sprites at 8 pixels spacing, lineLength is 80 pixels and a
						// wrapped sprite moves 88 pixels right, one spacing past where the last of
						// the 11 sprites began.
						pos.x += lineLength + PixelTools.PIXEL_SIZE * charSpacing;
						child.transform.GetComponent<SpriteRenderer>().enabled = startAppear;
					}
					else
						Destroy(child.gameObject);
					
				}


				child.transform.position = pos;
				sinWaver = sinCorrection * (transform.position.y - pos.y);
				pMarker ++;
				// Sort order follows child order starting at minimumSortOrder + 1, so later
				// children draw on top.
				child.transform.GetComponent<SpriteRenderer>().sortingOrder = minimumSortOrder + pMarker;
				child.transform.localRotation = Quaternion.Euler(sinWaver * rotationMagnitude, 0f, 0f);
			}
		}
	}

	public void ShowRune()
	{
		Transform letter = transform.GetChild(AlternativeSpriteOffset);
		letter.GetComponent<SpriteRenderer>().sprite = AlternativeRuneSprite;
	}
}
