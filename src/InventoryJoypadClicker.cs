/*
 * Tracks whether the pointer is over this inventory slot: isSelected turns true on pointer enter
 * and false on pointer exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
 
public class InventoryJoypadClicker : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public bool isSelected;
	public int InventorySlotID;
	
    public void OnPointerEnter(PointerEventData eventData)
	{
		isSelected = true;
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		isSelected = false;
	}
	
	void Update()
	{
		
	}
}
