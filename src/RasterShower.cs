/*
 * Paints a column of one-pixel lines as repeated gradient bars and repaints them every frame,
 * shifting the pattern down one line whenever speedAmount seconds have passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class RasterShower : MonoBehaviour
{
	public int lineCount;
	public int offset;
	public int baseOffset;
	public Color[] palette;
	public int[] lineColors;
	public int rasterBarSize;
	int rasterBarNumber;
	public List<GameObject> rasterLines;
	public GameObject rasterLine;
	public Color[] colorSequence;
	public float speedAmount;
	float previousTime;
	// Use this for initialization
	private void Start()
	{
		// This is integer division. With 20 lines and a bar size of 6 there are 3 bars, and 2
		// lines are left unpainted each frame. A bar size of 0 throws.
		rasterBarNumber = lineCount / rasterBarSize;
		CreateLines();
	}

	void CreateLines()
	{
		rasterLines = new List<GameObject>();

		for (int i = 0; i < lineCount; i++)
		{
			GameObject newLine = Instantiate(rasterLine, this.transform, true);
			Vector3 pos = this.transform.position;
			pos.x = this.transform.position.x;
			pos.y -= (i * PixelTools.PIXEL_SIZE);
			newLine.transform.position = pos;
			rasterLines.Add(newLine);
		}
		Recolour(true);
	}

	public Color GetOriginalColor(int rasterBarLine)
	{
		return palette[lineColors[rasterBarLine]];
	}

	void Recolour(bool force=false)
	{
		offset = 0;

		GameObject line;

		Color bColor, cColor;
		// Line i of a bar sits alpha * i of the way from bColor to cColor; with a bar size of 4
		// that is 0, 0.25, 0.5 and 0.75, so cColor itself is not reached.
		float alpha = 1.0f / rasterBarSize;
		float rate = 1.0f / rasterBarNumber;
		int counter = 0;
		bColor = palette[0];
		cColor = palette[1];

		for (int j = 0; j < rasterBarNumber; j++)
		{
			counter = 0;
			for (int i = 0; i < rasterBarSize; i++)
			{
				// The modulo wraps the growing baseOffset into the list, so the pattern rolls
				// through the lines and the index stays in range.
				line = rasterLines[(i + (j * rasterBarSize) + baseOffset) % lineCount];
				line.transform.GetComponent<SpriteRenderer>().color = Color.Lerp(bColor, cColor, alpha * i);
				counter++;
			}
			// The drift compounds bar by bar and is zero after bar 0, so with 3 bars, bars 0 and 1
			// share the palette colours and bar 2 starts a third of the way toward colorSequence.
			bColor = Color.Lerp(bColor, colorSequence[0], rate * j);
			cColor = Color.Lerp(cColor, colorSequence[1], rate * j);
			offset++;
		}
		float newTime = Time.time;
		if (newTime - previousTime >= speedAmount)
		{
			previousTime = newTime;
			baseOffset++;
		}
	}

	// Update is called once per frame
	private void Update()
	{
		Recolour();
	}
}
