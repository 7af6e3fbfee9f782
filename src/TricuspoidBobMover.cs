/*
 * Places bob copies on a deltoid curve around (xCenter, yCenter). Each bob is
 * tIncrements[wobbleSwitch] further along the curve and aIncrement larger than the previous one,
 * and the whole curve advances by rotationAmount each frame. Appear and Disappear move the centre
 * by appearSpeed per frame between -20 and the yCenter saved in Start, and only while the effect
 * is enabled.
 */
using UnityEngine;

public class TricuspoidBobMover : MonoBehaviour
{
	public GameObject bob;
	public int bobNumber;
	public float[] tIncrements;
	public float aIncrement;
	public bool fxEnabled;
	public float rotationAmount;

	public float aWobAmount;
	public float bWobAmount;

	public float a;
	public float t;

	public float xCenter;
	public float yCenter;

	public int wobbleSwitch;
	float appearOffset;

	public float appearSpeed;

	public bool isAppearing;
	public bool isDisappearing;

	// Use this for initialization
	void Start()
	{
		appearOffset = yCenter;
		yCenter = -20;
	}

	public void StartFx()
	{
		Debug.Log("Started bobs");
		CreateBobs();

		fxEnabled = true;
	}

	public void StopFx()
	{
		foreach (Transform child in this.transform)
		{
			Destroy(child.gameObject);
		}
		
		fxEnabled = false;
	}

	public void NextMovement()
    {
		wobbleSwitch++;
    }

	// Update is called once per frame
	void Update()
	{
		if (fxEnabled)
		{
			MoveBobs();
			if (isAppearing)
            {
				MoveTowardsCenter();
            }
			else if (isDisappearing)
            {
				MoveAway();
            }
		}
	}

	public void MoveTowardsCenter()
    {
		yCenter += appearSpeed;
		// The 0.2 window is hit only if appearSpeed points toward appearOffset and is at most 0.4;
		// from -20 to 0 at 0.1 this takes about 198 frames.
		if (Mathf.Abs(yCenter - appearOffset) <= 0.2f)
		{
			isAppearing = false;
		}
	}
	public void MoveAway()
	{
		// The centre keeps moving in the appearing direction, so with a positive appearSpeed the
		// bobs pass the resting height and go 20 units beyond it before snapping back to -20.
		yCenter += appearSpeed;
		if (Mathf.Abs(yCenter - appearOffset) >= 20f)
		{
			isDisappearing = false;
			yCenter = -20f;
		}
	}

	void CreateBobs()
	{
		for (int i = 0; i < bobNumber; i++)
		{
			GameObject newBob = Instantiate(bob, this.transform, true);
		}
	}

	public void Appear()
    {
		isAppearing = true;
		isDisappearing = false;
	}

	public void Disappear()
    {
		isDisappearing = true;
		isAppearing = false;
    }

	void MoveBobs()
	{

		Vector3 pos;

		float tim = t;

		float amp = a;
		
		foreach (Transform child in this.transform)
		{
			pos = this.transform.position;
			pos.x = xCenter + amp * (2 * Mathf.Cos(tim) + Mathf.Cos(2 * tim));
			pos.y = yCenter + amp * (2 * Mathf.Sin(tim) - Mathf.Sin(2 * tim));

			child.transform.position = pos;
			tim += tIncrements[wobbleSwitch];

			amp += aIncrement;
		}

		t += rotationAmount;

		// aIncrement is recomputed after the loop, so each frame uses the value from the frame
		// before.
		aIncrement = bWobAmount * Mathf.Cos(Time.time * aWobAmount);

	}
}
