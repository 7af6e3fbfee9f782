/*
 * Each frame, places this object's sprite in front of or behind a reference sprite by setting its
 * sorting order two above or two below the reference's, depending on height.
 */
using UnityEngine;

public class DynamicOrderingUsingSprite : MonoBehaviour {

	public GameObject RelativeSprite;
	SpriteRenderer RelativeSpriteRenderer;
	public float YCorrection;

	// Update is called once per frame
	void Update () {
		if (RelativeSprite)
        {
			RelativeSpriteRenderer = RelativeSprite.transform.GetComponent<SpriteRenderer>();
			int RelativeLayerOrder = RelativeSpriteRenderer.sortingOrder;
			// A tie in height counts as lower, so this sprite then draws in front.
			if (transform.position.y + YCorrection <= RelativeSprite.transform.position.y)
            {
				transform.GetComponent<SpriteRenderer>().sortingOrder = RelativeLayerOrder + 2;
            }
            else
            {
				transform.GetComponent<SpriteRenderer>().sortingOrder = RelativeLayerOrder - 2;
			}
        }
	}
}
