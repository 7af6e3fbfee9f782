using UnityEngine;

public class AmigaLoading : MonoBehaviour {
	public Color[] loadingColors;
	
	public void SetColor(int color) {
		this.transform.GetComponent<SpriteRenderer>().color = loadingColors[color];
	}
}
