using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;

public class InventoryJoypadScroller : MonoBehaviour
{
	public bool isScrolling;
	public float scrollTime;
	public float waitForNextScrollTime;
	
	//Rewired support
	private Player player;
    public int playerId;
	
	public void OnEnable()
	{
		// playerId must name a Rewired player, because LateUpdate reads its axis.
		player = Rewired.ReInput.players.GetPlayer(playerId);
	}
	
	//Scroll the Inventory with the Left Analog Stick vertically
	public void LateUpdate()
	{
		//Use this code only in Direct Movement, cause the left analog is used for gameplay
		//so it will be used only when in the Inventory screen
		if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct)
		{
			//Read only Left analog up/down
		    float leftVertical = player.GetAxis("Move Vertical");
			
			//Reset isScrolling status if we go back close to the middle position
			//OR if the player obstinates to keep the thumbstick at an extreme
			if (leftVertical >= -0.49f && leftVertical <= 0.49f || Time.time >= scrollTime + waitForNextScrollTime)
			{
				// Stick values strictly between 0.49 and 0.5 neither reset nor scroll.
				isScrolling = false;
				scrollTime = 0;
			}
			
			// Holding the stick up repeats Scroll(1.0f) every waitForNextScrollTime seconds. A
			// MousewheelInventoryScroll must be on this object.
			if (!isScrolling && leftVertical >= 0.5f)
			{
				isScrolling = true;
				scrollTime = Time.time;
				
				transform.GetComponent<MousewheelInventoryScroll>().Scroll(1.0f);
			}
			else if (!isScrolling && leftVertical <= -0.5f)
			{
				isScrolling = true;
				scrollTime = Time.time;
				
				transform.GetComponent<MousewheelInventoryScroll>().Scroll(-1.0f);
			}
		}
	}
}
