/*
 * Stores the current inventory's item ids as JSON in a global string variable, and can later
 * rebuild the inventory from that JSON or empty it. RestoreInventory reads what
 * SaveInventoryAndSwitchPlayer last wrote, so a save must happen first.
 */
using System;
using System.Collections.Generic;
using AC;
using UnityEngine;
 /// <summary>
 /// JsonUtility cannot serialize a bare List at the top level, so the ids are wrapped in this
 /// class.
 /// </summary>
 [Serializable]
public class InventoryItemsCollection
{
    public List<int> items;
}

public class ManagePlayerInventory : MonoBehaviour {

   

    /// <summary>
    /// Writes one id per entry in localItems, keeping duplicates and order; for example, items 3, 3
    /// and 7 become {"items":[3,3,7]}. This replaces any earlier value of global string 338.
    /// </summary>
    public void SaveInventoryAndSwitchPlayer()
    {
        Debug.Log("Saving Inventory...");
        InventoryItemsCollection savedInventoryItems = new InventoryItemsCollection();
        savedInventoryItems.items = new List<int>();
        foreach ( InvItem item in KickStarter.runtimeInventory.localItems)
        {
            savedInventoryItems.items.Add(item.id);
        }
        GlobalVariables.SetStringValue(338, JsonUtility.ToJson(savedInventoryItems));
    }

    /// <summary>
    /// Clears the current items first, then adds each saved id back through runtimeInventory.Add.
    /// </summary>
    public void RestoreInventory()
    {
        Debug.Log("Restoring Inventory...");
        KickStarter.runtimeInventory.localItems.Clear();
        InventoryItemsCollection recreatedItems = JsonUtility.FromJson<InventoryItemsCollection>(GlobalVariables.GetStringValue(338));
        foreach (int item in recreatedItems.items)
        {
           KickStarter.runtimeInventory.Add(item);
        }
    }

    /// <summary>
    /// Removes items by id through runtimeInventory.Remove, one call per entry in localItems.
    /// </summary>
    public void EmptyInventory()
    {
        Debug.Log("Clearing inventory...");
        foreach (InvItem item in KickStarter.runtimeInventory.localItems)
        {
            KickStarter.runtimeInventory.Remove(item.id);
        }
    }
}
