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
            float d = Input.GetAxis("Mouse ScrollWheel");
            Scroll(d);
        }
    }

    public void Scroll(float scrollDelta)
    {
        Menu inventory = PlayerMenus.GetMenuWithName("Inventory");
        MenuButton invetoryButton1 = (MenuButton)inventory.GetElementWithName("Shift Left");
        MenuButton inventoryButton2 = (MenuButton)inventory.GetElementWithName("Shift Right");
        if(scrollDelta > 0)
        {
            invetoryButton1.ProcessClick(inventory, 1, MouseState.SingleClick); 
        }
        else if(scrollDelta < 0)
        {            
            MenuInventoryBox invBox = PlayerMenus.GetElementWithName("Inventory", "InventoryBox") as MenuInventoryBox;
            GameObject shiftDownButton = GameObject.Find("InventoryGrid");
            bool hasItem = shiftDownButton.transform.GetComponent<ShiftDownButtonDisabler>().CheckForEmptyInventoryItem();
            if(hasItem)
            {
                invBox.Shift(AC_ShiftInventory.ShiftNext, 4);
            } 
        }
    }
}
