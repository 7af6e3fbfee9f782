using UnityEngine;
 
public class ExitToDesktop : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		// Quits as soon as this object first becomes active. The editor ignores Application.Quit.
		Application.Quit();
	}
}
