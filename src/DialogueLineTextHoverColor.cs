/*
 * Colours the Text on a dialogue option's first child: teal (35, 169, 188) while hovered or
 * selected, otherwise white, or grey 115 once the option is marked chosen. The isMouseOver flag
 * stops FixedUpdate from repainting a highlighted option. Selecting an option also hands it to the
 * parent canvas's DialogueListJoypadScroller as the button a joypad press will click.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class DialogueLineTextHoverColor : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler, ISelectHandler, IDeselectHandler {

    bool isMouseOver;
    public bool isAlreadyChosen;
    public GameObject ParentCanvas;
    byte r = 35;
	byte g = 169;
	byte b = 188;
	byte rAlreadyChosen = 115;
	byte gAlreadyChosen = 115;
	byte bAlreadyChosen = 115;
	
 
    public void OnPointerEnter(PointerEventData eventData)
    {
        SetHighlightColour();
    }
	
	public void OnSelect(BaseEventData eventData)
    {
        SetHighlightColour();
		
		// ParentCanvas must carry a DialogueListJoypadScroller for this assignment to reach the
		// scroller's selectedButton.
		ParentCanvas.transform.GetComponent<DialogueListJoypadScroller>().selectedButton = this.gameObject;
    }
 
	public void OnDeselect(BaseEventData eventData)
    {
        RestoreColour();
    }
	
    public void OnPointerExit(PointerEventData eventData)
    {
        RestoreColour();
    }

    private void SetHighlightColour()
    {
        Text t = (Text)transform.GetChild(0).GetComponent("Text");

        t.color = new Color32(r, g, b, 255);

        isMouseOver = true;
    }

    private void RestoreColour()
    {
        Text t = (Text)transform.GetChild(0).GetComponent("Text");

        isMouseOver = false;

        if (!isAlreadyChosen)
        {
            t.color = Color.white;
        }
        else
        {
            t.color = new Color32(rAlreadyChosen, gAlreadyChosen, bAlreadyChosen, 255);
        }
    }

    public void setChosen(bool chosen)
    {
        isAlreadyChosen = chosen;
    }

    public bool getChosen()
    {
        return isAlreadyChosen;
    }

    public void setIsMouseOver(bool isMouseOver)
    {
        this.isMouseOver = isMouseOver;
    }

    public void setTextColour(bool chosen)
    {
        Text t = (Text)transform.GetChild(0).GetComponent("Text");

        if (chosen)
        {
            t.color = new Color32(rAlreadyChosen, gAlreadyChosen, bAlreadyChosen, 255);
        }
        else
        {
            t.color = Color.white;
        }
    }

    /// <summary>
    /// Runs only while isMouseOver is false, so calling setChosen on an option that isn't hovered
    /// shows the grey or white colour by the next physics step.
    /// </summary>
    public void FixedUpdate()
    {
        if (!isMouseOver)
            setTextColour(isAlreadyChosen);
    }
}
