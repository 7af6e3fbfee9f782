using UnityEngine;
using UnityEngine.EventSystems;

public class CloseMenuOnMouseOut : MonoBehaviour, IPointerExitHandler
{
    
	//When the pointer no longer points to the object this script is attached to
	//a certain action must be performed
	public void OnPointerExit(PointerEventData eventData)
	{
		//Close the InteractionMenu popup
		AC.Menu MenuInteraction = AC.PlayerMenus.GetMenuWithName("Interaction");
		// An AC menu named Interaction must exist. Any pointer exit from this object closes it.
		MenuInteraction.TurnOff(true);
	}
}
