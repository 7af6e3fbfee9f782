/*
 * Exposes two methods that switch off or on the moveOutOfPlayersWay flag of the NPC component on
 * this same object.
 */
using UnityEngine;
using AC;


public class KeepOutDisabler : MonoBehaviour
{

	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void DisableKeepOut()
    {
        transform.GetComponent<NPC>().moveOutOfPlayersWay = false;
    }

    public void EnableKeepOut()
    {
        transform.GetComponent<NPC>().moveOutOfPlayersWay = true;
    }

}
