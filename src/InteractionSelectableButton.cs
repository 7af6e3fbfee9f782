/*
 * Keeps selectedItem on the "InteractionCanvas" object's InteractionMenuBrowse in step with this
 * button: it is set on select and cleared on deselect, after which that menu re-selects a button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
 
public class InteractionSelectableButton : MonoBehaviour, ISelectHandler, IDeselectHandler
{
	public void OnSelect(BaseEventData eventData)
	{
		GameObject OurCanvasMenu = GameObject.Find("InteractionCanvas");
		OurCanvasMenu.transform.GetComponent<InteractionMenuBrowse>().selectedItem = eventData.selectedObject;
	}
	
	public void OnDeselect(BaseEventData eventData)
	{
		GameObject OurCanvasMenu = GameObject.Find("InteractionCanvas");
		OurCanvasMenu.transform.GetComponent<InteractionMenuBrowse>().selectedItem = null;
	}
}
