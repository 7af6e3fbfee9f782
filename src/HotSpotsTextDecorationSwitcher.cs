/*
 * Releasing the O key flips the enabled state of both the outline and the shadow component. If
 * only one starts enabled, each press swaps which of the two is shown.
 */
using UnityEngine;

public class HotSpotsTextDecorationSwitcher : MonoBehaviour
{
	private BetterOutline outlineComponent;
	private ToJShadow shadowComponent;

	void Start ()
	{
		outlineComponent = GetComponent<BetterOutline>();
		shadowComponent = GetComponent<ToJShadow>();
	}
	
	void Update()
	{
        if (Input.GetKeyUp(KeyCode.O))
		{
			shadowComponent.enabled = !shadowComponent.enabled;
			outlineComponent.enabled = !outlineComponent.enabled;
		}
	}
}
