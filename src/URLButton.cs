/*
 * Opens the inspector-set URL through Application.OpenURL when OpenURL is called.
 */
using UnityEngine;
using TMPro;

public class URLButton : MonoBehaviour {
	
	public string URL;

	public void OpenURL() {
		Application.OpenURL(URL);
	}
}
