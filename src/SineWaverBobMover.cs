/*
 * Moves bob copies along a wobbling Lissajous-style curve. Each frame, MoveBobs gives each child a
 * curve parameter offsetIncrement further along than the previous one and places the child
 * relative to this object, then drifts the shape for the next frame.
 */
using UnityEngine;

public class SineWaverBobMover : MonoBehaviour
{
	public GameObject bob;
	public int bobNumber;

	public float[] lissajousParams;

    public float offsetIncrement;
	public float offsetIncrementExternal;
	public float offsetIncrementYWobble;
	public float offsetShapeWobble;
	public float yDistortionWobble;
	public float shakeWob;
	public bool fxEnabled;

	// Use this for initialization
	void Start()
	{
		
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

	// Update is called once per frame
	void Update()
	{
		if (fxEnabled)
		{
			MoveBobs();
		}
	}

	void CreateBobs()
	{
		for (int i = 0; i < bobNumber; i++)
		{
			GameObject newBob = Instantiate(bob, this.transform, true);
			Vector3 pos = this.transform.position;
		}
	}


	void MoveBobs()
	{
		float offset = 0;

		// Both terms range from 0 to twice their base; base 2 gives 0 to 4. lissajousParams needs
		// at least five entries.
		float yWobble = lissajousParams[4] + lissajousParams[4] * Mathf.Sin(offsetIncrementYWobble);
		float shapeWobble = lissajousParams[3] + lissajousParams[3] * Mathf.Cos(offsetShapeWobble);

		foreach (Transform child in this.transform)
		{
			Vector3 pos = this.transform.position;

			child.transform.position = pos + LissajousVector(offset, yWobble, shapeWobble);
			offset += offsetIncrement;
		}

		// This is written back into lissajousParams[4], so it accumulates and becomes the base for
		// next frame's yWobble. This step and the shakeWob step are applied per frame, not per
		// second.
		lissajousParams[4] += (Mathf.Sin(Time.time) * yDistortionWobble) / 100;
		offsetShapeWobble += shakeWob;
	}

	public Vector3 LissajousVector(float offset, float yWobble, float shapeWobble)
	{
		// Lissajous curve
		Vector3 r = new Vector3(0, 0, 1.0f);

		float a = lissajousParams[0];
		float Wa = Mathf.Sin(Time.time) * lissajousParams[1];
		float x = offset;
		float Wx = 1.0f * Mathf.Cos(shapeWobble);
		float b = yWobble;

		r.x = a * Mathf.Sin(Wa * x + Wx);
        
		r.y = b*Mathf.Sin(x);

		return r;
	}

}
