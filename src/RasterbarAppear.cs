/*
 * Slides this object at speed units per second toward the target chosen by Appear or Disappear. On
 * arrival, both moving rasterbars get x and z set to 0. Reaching targetIn starts their fading and
 * sets local variable 23; reaching any other target destroys this object.
 */
using AC;
using UnityEngine;

public class RasterbarAppear : MonoBehaviour
{
	public GameObject targetIn;
	public GameObject targetOut;

	public bool canMove;
	public float speed;

	public GameObject[] movingRasterbars;

	GameObject currentTarget;

	// Update is called once per frame
	void Update()
	{
		if (canMove)
		{
			GotoDestination();
		}
	}

	void GotoDestination()
	{
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, currentTarget.transform.position, step);
		if (Vector3.Distance(transform.position, currentTarget.transform.position) < 0.001f)
		{
			canMove = false;
			movingRasterbars[0].transform.position = new Vector3(0f, movingRasterbars[0].transform.position.y, 0f);
			movingRasterbars[1].transform.position = new Vector3(0f, movingRasterbars[1].transform.position.y, 0f);
			// Targets are told apart by name, so targetIn and targetOut need distinct names.
			if (currentTarget.name == targetIn.name)
			{
				movingRasterbars[0].transform.GetComponent<RasterbarFlasher>().isFading = true;
				movingRasterbars[1].transform.GetComponent<RasterbarFlasher>().isFading = true;
				LocalVariables.SetBooleanValue(23, true);
			}
			else
				Destroy(gameObject);
		}
	}

	void Disappear()
	{
		currentTarget = targetOut;
		canMove = true;
	}

	public void Appear()
	{
		currentTarget = targetIn;
		canMove = true;
	}
}
