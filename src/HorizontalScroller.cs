/*
 * While canScroll is on, moves the object sideways in pixel steps. Fixed-update time builds up
 * until it reaches delay/100 seconds. Then it shifts the object right or left by speed times
 * PixelTools.PIXEL_SIZE.
 */
using UnityEngine;

public class HorizontalScroller : MonoBehaviour
{
    public bool GoingRight;
    public float delay;
    private float timer;
    public bool canScroll;
    public int speed = 1;

    public void Scroll()
    {
        canScroll = true;
    }

    public void StopScroll()
    {
        canScroll = false;
    }
	
	void FixedUpdate()
    {
        if (!canScroll)
        {
            return;
        }

        timer += Time.deltaTime;
		// Example: delay 5 gives a step every 0.05 seconds; leftover time is dropped because the
		// timer resets to zero.
		if (timer >= delay/100)
		{
			timer = 0;
			
            if (GoingRight)
			{
				GoRight();
			}
			else
			{
				GoLeft();
			}
		}
	}

	void GoRight()
	{
		Vector3 step = new Vector3(PixelTools.PIXEL_SIZE * speed, 0, 0);
		transform.position += step;
	}
	
	void GoLeft()
	{
		Vector3 step = new Vector3(PixelTools.PIXEL_SIZE * speed, 0, 0);
		transform.position -= step;
	}
}
