/*
 * Each frame in play mode, scales the grid's square cell size in proportion to the panel's current
 * width against a reference width of 319.8537, and shifts the grid's local position by the same
 * amount.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class AutoGridResizer : MonoBehaviour {

	public GameObject panel;

	float inventoryBarWidth = 319.8537f;
	float cellX = 35.0f;
	public float posX = 3.67f;
	public float posY = 1.33f;
	public float offsetCorrX = 1.0f;
	public float offsetCorrY = 1.0f;

	// Use this for initialization
	void Start ()
	{

	}

	void Update() 
	{
        if (Application.isPlaying) { 
            RectTransform parentRect = panel.GetComponent<RectTransform>();
            GridLayoutGroup groupLayout = GetComponent<GridLayoutGroup > ();
            RectTransform gridRect = GetComponent<RectTransform > ();
            groupLayout.cellSize = Vector2.one * getNewCellSize(inventoryBarWidth, parentRect.rect.width, cellX);
            // Example: a panel 639.7074 wide gives cells of 70 and delta 35 - 70 = -35. With both
            // corrections at 1, x becomes 3.67 - 35 = -31.33 and y becomes 1.33 + 35 = 36.33.
            float delta = cellX - getNewCohordinateValue (inventoryBarWidth, parentRect.rect.width, cellX);
            gridRect.localPosition = new Vector2 ( posX + delta*offsetCorrX , posY - (delta *offsetCorrY) );
        }
    }

	protected void OnRectTransformDimensionsChange()
	{
	}

	private float getNewCellSize(float larghezza, float newLarghezza, float cellx)
{
		return newLarghezza * cellx / larghezza;
}


	private float getNewCohordinateValue(float oldDim, float newDim, float coord)
{
		return newDim * coord / oldDim;
}
}
