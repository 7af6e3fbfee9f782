/*
 * Sets this object's sprite colour to the loadingColors entry at the given index.
 */
using UnityEngine;

public class AmigaLoading : MonoBehaviour {
	public Color[] loadingColors;
	
	public void SetColor(int index) {
		this.transform.GetComponent<SpriteRenderer>().color = loadingColors[index];
	}
}
