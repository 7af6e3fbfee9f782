using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Require a Selectable component to be attached so we can call .OnPointerExit
// Implement the required interfaces
[RequireComponent(typeof(Selectable))]
public class HighlightFix : MonoBehaviour, IPointerEnterHandler, IDeselectHandler
{

    /// <summary>
    /// This method simulates pointer entering of UI widgets helping to easier select them and highligt
    /// </summary>
    /// <param name="eventData">Contains all the information about the event</param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!EventSystem.current.alreadySelecting)
        {
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    /// <summary>
    /// This method responsible for simulating pointer exiting of UI widgets
    /// </summary>
    /// <param name="eventData">Contains all the information about the event</param>
    public void OnDeselect(BaseEventData eventData)
    {
        GetComponent<Selectable>().OnPointerExit(null);
    }
}
