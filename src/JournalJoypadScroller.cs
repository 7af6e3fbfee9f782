using UnityEngine;
using Rewired;
using UnityEngine.UI;

public class JournalJoypadScroller : MonoBehaviour
{
	public bool isScrolling;
	public float scrollTime;
	public float waitForNextScrollTime;
	
	public GameObject scrollLeftButton;
	public GameObject scrollRightButton;
	
	//Rewired support
	private Player player;
    public int playerId;
	
	public void OnEnable()
	{
		// playerId must name a Rewired player, because LateUpdate reads its axis.
		player = Rewired.ReInput.players.GetPlayer(playerId);
	}
	
	//Scroll the Journal Entries with the Analog Stick horizontally
	public void LateUpdate()
	{
		//Use this code only in Direct Movement, cause the right analog is used for camera operations and so on
		if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct)
		{
			//Read only analog left/right
			float rightHorizontal = player.GetAxis("Move Horizontal");
		    
			
			//Reset isScrolling status if we go back close to the middle position
			//OR if the player obstinates to keep the thumbstick at an extreme
			if (rightHorizontal >= -0.49f && rightHorizontal <= 0.49f || Time.time >= scrollTime + waitForNextScrollTime)
			{
				// Stick values strictly between 0.49 and 0.5 neither reset nor scroll.
				isScrolling = false;
				scrollTime = 0;
			}
			
			// Holding the stick repeats a click every waitForNextScrollTime seconds; with 0.3 the
			// clicks come about 0.3 s apart.
			if (!isScrolling && rightHorizontal >= 0.5f)
			{
				isScrolling = true;
				scrollTime = Time.time;
				
				scrollRightButton.transform.GetComponent<Button>().onClick.Invoke();
			}
			else if (!isScrolling && rightHorizontal <= -0.5f)
			{
				isScrolling = true;
				scrollTime = Time.time;
				
				scrollLeftButton.transform.GetComponent<Button>().onClick.Invoke();
			}
		}
	}
}
