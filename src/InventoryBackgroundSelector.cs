/*
 * On enable, plays the "InventoryLoop_Jay" animation when the active player object is named "The
 * Player (Jay)"; for any other player the Animator is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryBackgroundSelector : MonoBehaviour
{
	
	public GameObject NathanInventoryAnimator;
	public GameObject JayInventoryAnimator;

    void OnEnable()
	{
		string activePlayerName = AC.KickStarter.player.gameObject.name;
		
		if (activePlayerName == "The Player (Jay)")
		{
			transform.GetComponent<Animator>().Play("InventoryLoop_Jay");
		}
	}
}
