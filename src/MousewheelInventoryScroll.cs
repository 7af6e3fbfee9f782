/*
 * Turns mouse-wheel movement into inventory paging while the pointer is over this UI element.
 * Pointer enter and exit events set a flag, and LateUpdate checks it before reading the wheel
 * axis. Scrolling up clicks the Inventory menu's "Shift Left" button. Scrolling down shifts the
 * InventoryBox forward by 4, but only when ShiftDownButtonDisabler on InventoryGrid approves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
 
using AC;
 
public class MousewheelInventoryScroll : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private bool isMouseOver;
    public void OnPointerEnter(PointerEventData eventData)
    {         
        isMouseOver = true;
    }
 
    public void OnPointerExit(PointerEventData eventData)
    {
        isMouseOver = false;
    }
 
    void LateUpdate()
    {
        if (isMouseOver)
        {
            // The axis reads 0 on frames without wheel movement, and then Scroll only looks up the
            // menu elements.
            Scroll(Input.GetAxis("Mouse ScrollWheel"));
        }
    }

    public void Scroll(float scrollDelta)
    {
        Menu inventory = PlayerMenus.GetMenuWithName("Inventory");
        MenuButton shiftLeftButton = (MenuButton)inventory.GetElementWithName("Shift Left");
        MenuButton shiftRightButton = (MenuButton)inventory.GetElementWithName("Shift Right");
        if(scrollDelta > 0)
        {
            // Scrolling up reuses the button's own click handling (slot 1, single click) rather
            // than shifting the box directly.
            shiftLeftButton.ProcessClick(inventory, 1, MouseState.SingleClick); 
        }
        else if(scrollDelta < 0)
        {            
            MenuInventoryBox invBox = PlayerMenus.GetElementWithName("Inventory", "InventoryBox") as MenuInventoryBox;
            GameObject inventoryGrid = GameObject.Find("InventoryGrid");
            bool hasItem = inventoryGrid.transform.GetComponent<ShiftDownButtonDisabler>().CheckForEmptyInventoryItem();
            // Shifting forward happens only when CheckForEmptyInventoryItem returns true;
            // otherwise the scroll is ignored.
            if(hasItem)
            {
                invBox.Shift(AC_ShiftInventory.ShiftNext, 4);
            } 
        }
    }
}
