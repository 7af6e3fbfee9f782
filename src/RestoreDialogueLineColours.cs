using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using AC;

public class RestoreDialogueLineColours : MonoBehaviour
{
    void Start()
    {
        

    }

    void Update()
    {
        
    }

    /// <summary>
    /// This runs on every enable. Each of the four option buttons is optional, and any that exist
    /// get their hover colour and mouse-over state reset so none stays highlighted.
    /// </summary>
    private void OnEnable(){
        // this fixes the dialoge lines having a wierd highlight / colour
        // if you are pointing at one when a dialogue is closing
        var hoverObj = GameObject.Find("ButtonDialogueOption0");
        if(hoverObj){
            DialogueLineTextHoverColor textColourSetter = hoverObj.GetComponent<DialogueLineTextHoverColor>();
            textColourSetter.setTextColour(false); //setting next state off
            textColourSetter.setIsMouseOver(false);
        }
        hoverObj = GameObject.Find("ButtonDialogueOption1");
        if(hoverObj){
            DialogueLineTextHoverColor textColourSetter = hoverObj.GetComponent<DialogueLineTextHoverColor>();
            textColourSetter.setTextColour(false); //setting next state off
            textColourSetter.setIsMouseOver(false);
        }
        hoverObj = GameObject.Find("ButtonDialogueOption2");
        if(hoverObj){
            DialogueLineTextHoverColor textColourSetter = hoverObj.GetComponent<DialogueLineTextHoverColor>();
            textColourSetter.setTextColour(false); //setting next state off
            textColourSetter.setIsMouseOver(false);
        }
        hoverObj = GameObject.Find("ButtonDialogueOption3");
        if(hoverObj){
            DialogueLineTextHoverColor textColourSetter = hoverObj.GetComponent<DialogueLineTextHoverColor>();
            textColourSetter.setTextColour(false); //setting next state off
            textColourSetter.setIsMouseOver(false);
        }

        // this refreshes the lines on a dialogue update for languages
        GameObject refreshButton = GameObject.Find("RefreshDialogueLinesButton");
        refreshButton.GetComponent<Button>().onClick.Invoke();
        refreshButton.GetComponent<Button>().onClick.Invoke(); // doing it twice seems to get the arrows

        // Reset buttons interactability to true
        var upButton = GameObject.Find("ShiftUpButton");
        if(upButton){
            upButton.GetComponent<Button>().interactable = true;
        }
        var downButton = GameObject.Find("ShiftDownButton");
        if(downButton){
            downButton.GetComponent<Button>().interactable = true;
        }
    }

}
