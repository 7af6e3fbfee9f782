/*
 * Turns the LogoSubtitleCanvas on the LogoSubtitle object on while the pointer is over this
 * element, and off when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LogoSubtitleHoverEnabler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public GameObject LogoSubtitle;

    public void OnPointerEnter(PointerEventData eventData)
	{
		LogoSubtitle.transform.GetComponent<LogoSubtitleCanvas>().EnableSubtitle();
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		LogoSubtitle.transform.GetComponent<LogoSubtitleCanvas>().DisableSubtitle();
	}
}
