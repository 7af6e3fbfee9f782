/*
 * Only holds an action list asset set in the Inspector and declares no methods.
 */
using UnityEngine;
 
public class InventoryHotkey : MonoBehaviour
{
    public AC.ActionListAsset inventoryActionList;
}
