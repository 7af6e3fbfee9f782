/*
 * Deactivates its own GameObject as soon as Start runs, without any condition.
 */
using UnityEngine;

public class DisableOnEditor : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.SetActive(false);
	}
}
