/*
 * Spins the sprite about its local y axis at RotationSpeed degrees per second and shows or hides
 * its renderer.
 */
using UnityEngine;

public class RuneRotator : MonoBehaviour
{
	public float RotationSpeed;

	public void ShowRune()
	{
		transform.GetComponent<SpriteRenderer>().enabled = true;
	}

	public void HideRune()
	{
		transform.GetComponent<SpriteRenderer>().enabled = false;
	}

	private void Update()
	{
		transform.Rotate(Vector3.up * (RotationSpeed * Time.deltaTime));
	}
}
