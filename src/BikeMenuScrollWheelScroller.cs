/*
 * Turns mouse wheel movement into button clicks: scrolling up clicks UpButton and scrolling down
 * clicks DownButton, but only while AC global boolean 38 reads true.
 */
using UnityEngine;
 
public class BikeMenuScrollWheelScroller : MonoBehaviour {
	
	public GameObject UpButton;
	public GameObject DownButton;
	
	
	void Update () {
		
		float direction = Input.GetAxis("Mouse ScrollWheel");
		if(direction > 0 && AC.GlobalVariables.GetBooleanValue(38,true) == true)
		{
            UpButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		}
		else if(direction < 0 && AC.GlobalVariables.GetBooleanValue(38,true) == true)
		{
            DownButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		}
	}
}
