using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the ghost's text once in Awake, so later changes to the ghost are not followed. Both
/// objects need a Text.
/// </summary>
public class CopyTextFromGhostElement : MonoBehaviour
{
	public GameObject ghostElement;
	
	public bool enableColor = false;
	public Color selectedColor;
	
	//When the object is instantiated
	void Awake()
	{
		//Copy text from ghost element
		transform.GetComponent<Text>().text = ghostElement.transform.GetComponent<Text>().text;
		
		//If enabled makes a change of the color of the Text object
		//to even be able to differentiate one from the copies
		if (enableColor)
		{
			transform.GetComponent<Text>().color = selectedColor;
		}
	}
}
