/*
 * After each frame's updates, while the "Inventory" menu is locked, turns off the
 * "DisableInventoryGhost" menu and locks that menu too.
 */
using UnityEngine;
 
public class InventoryGhostDisabler : MonoBehaviour
{
	private void LateUpdate()
	{
		if (AC.PlayerMenus.GetMenuWithName("Inventory").isLocked)
		{
			AC.PlayerMenus.GetMenuWithName("DisableInventoryGhost").TurnOff(true);
			AC.PlayerMenus.GetMenuWithName("DisableInventoryGhost").isLocked = true;
		}
	}
}
