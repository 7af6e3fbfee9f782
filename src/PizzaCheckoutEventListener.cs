/*
 * Runs a chat-style checkout terminal made of numberOfLines Text objects named PizzaTextLine0
 * onward, plus an input line named PizzaKeyboardTextInput. Each scripted coroutine wraps its timed
 * lines in freezeDialogue and unfreezeDialogue, which set and clear local boolean 7. Every line
 * passes through DisplayLine, which writes at currentLine, moves down a line and scrolls once the
 * bottom line is filled. Keys are turned into text by GetTextString, which reads the first speech
 * action of the DialogueOption object with that name and translates it.
 */
using System.Collections;
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Audio;
using System.Text.RegularExpressions;


public class PizzaCheckoutEventListener : MonoBehaviour
{    


    /// <summary>
    /// Index of the next line to write, from 0 to numberOfLines-1. It stays on the last line once
    /// the screen is full.
    /// </summary>
    public int currentLine;
    public ActionList StartTypingSFXActionlist;
    public ActionList MessageSentSFXActionlist;
    public ActionList MessageReceivedSFXActionlist;
    public Color systemColor  = Color.gray;
    public Color playerColor  = Color.yellow;
    public Color npcColor     = Color.yellow;
    public int    numberOfLines = 13;
    public string npcName = string.Empty;

    public void ClearScreen(){
        // Empties every object tagged PizzaCheckoutTextLine, not only the numbered ones, and then
        // returns the cursor to the top line.
        GameObject[] textBoxesLines = GameObject.FindGameObjectsWithTag("PizzaCheckoutTextLine");
        foreach (GameObject textBoxLine in textBoxesLines){
            Text textLine = (Text)textBoxLine.transform.GetComponent("Text");
            textLine.text = string.Empty;
        }
        this.ClearKeyboardBuffer();
        currentLine = 0; 
    }

    public void ClearKeyboardBuffer(){
        var pizzaFrontCounterInputTextObj = GameObject.Find("PizzaKeyboardTextInput");
        // DisplayLine calls this for every line, so the input line is emptied each time a line
        // reaches the log.
        Text pizzaFrontCounterInputText = (Text)pizzaFrontCounterInputTextObj.transform.GetComponent("Text");
        pizzaFrontCounterInputText.text = string.Empty;
    }



    public IEnumerator TypeIntroMessage(int isOnline){
        this.freezeDialogue();
        yield return new WaitForSeconds (1f);
        // The first system line appears after one second and the second one second later.
        TypeSystemLine("PizzaTerminal0ThankYouForYourOrderDialogueLine",false);
        yield return new WaitForSeconds (1f);
        TypeSystemLine("PizzaTerminal1PleaseSelectYourDeliveryDialogueLine",false);
        this.unfreezeDialogue();
    }

    public IEnumerator TypeThankYouMessage(){
        this.freezeDialogue();
        yield return new WaitForSeconds (1.5f);
        TypeSystemLine("PizzaTerminal2CreditCardDialogueLine",false);
        yield return new WaitForSeconds (1f);
        TypeSystemLine("PizzaTerminal3SuccessDialogueLine",false);
        yield return new WaitForSeconds (1f);
        // The pizza comes from local string 19 in the current language.
        var selectedPizza  = LocalVariables.GetStringValue(19, Options.GetLanguage());
        var selectedAddress= LocalVariables.GetStringValue(20, 0);
        // Global boolean 10 decides which translated address key is shown.
        if(GlobalVariables.GetBooleanValue(10,true)){
            selectedAddress    = this.GetTextString("PizzaTerminalAddressDowntown");
        } else {
            selectedAddress    = this.GetTextString("PizzaTerminalAddressHome");
        }
        var myTranslation  = this.GetTextString("PizzaTerminal4PizzaChoiceDialogueLine");
        // The combined text is already translated, so as_is is true to skip the key lookup.
        this.TypeSystemLine(myTranslation+" "+selectedPizza,true);
        myTranslation      = this.GetTextString("PizzaTerminal5DeliveryAddressDialogueLine");
        this.TypeSystemLine(myTranslation+" "+selectedAddress,true);
        
        yield return new WaitForSeconds (3f);
        TypeSystemLine("PizzaTerminal6ADeliveryDroneDialogueLine",false);
        yield return new WaitForSeconds (3f);
        this.unfreezeDialogue();
    }

    public IEnumerator TypeOrderAlreadyPlacedMessage(){
        this.freezeDialogue();
        yield return new WaitForSeconds (1f);
        TypeSystemLine("PizzaTerminal7ErrorYouAlreadyDialogueLine",false);
        yield return new WaitForSeconds (2f);
        TypeSystemLine("PizzaTerminal8ErrorYouAlreadyDialogueLine",false);
        TypeSystemLine("PizzaTerminal9ErrorYouAlreadyDialogueLine",false);
        yield return new WaitForSeconds (1f);
        var selectedPizza  = LocalVariables.GetStringValue(19, Options.GetLanguage());
        // Unlike TypeThankYouMessage, the address here is read straight from local string 20 in
        // the current language.
        var selectedAddress= LocalVariables.GetStringValue(20, Options.GetLanguage());
        var myTranslation  = this.GetTextString("PizzaTerminal4PizzaChoiceDialogueLine");
        this.TypeSystemLine(myTranslation+" "+selectedPizza,true);
        myTranslation      = this.GetTextString("PizzaTerminal5DeliveryAddressDialogueLine");
        this.TypeSystemLine(myTranslation+" "+selectedAddress,true);
        yield return new WaitForSeconds (3.05f);
        this.unfreezeDialogue();
    }

    public void TypeSystemLine(string line, bool as_is = false){ // if as is it doesnt translate it
        if(!as_is){
            line = this.GetTextString(line);
        }
        // Each newline-separated piece becomes its own log line and triggers the received sound.
        // For example, "A\nB" gives two lines and two sounds.
        string[] lines = Regex.Split (line,"\n");
        for(int i=0; i<lines.Length; i++){
            line = lines[i];
            if(this.MessageReceivedSFXActionlist!=null){this.MessageReceivedSFXActionlist.Interact();};
            this.DisplayLine(line,this.PickColor("system"));
        }
    }

    public void TypePlayerLine(string line){
        this.DisplayLine(line,this.PickColor("player"));
    }

    public IEnumerator TypeNpcLine(int lineId){
        this.freezeDialogue();
        string full_line = this.npcLines(lineId);
        foreach(string line in full_line.Split('#')){
            // The wait before each piece is 0.15 seconds per character, so a 20-character piece
            // waits 3 seconds. Each piece is logged with npcName in front.
            float duration = 0.15f * line.Length;
            yield return new WaitForSeconds (duration);
            this.DisplayLine( this.npcName + line, this.PickColor("npc") );
        }
        this.unfreezeDialogue();
    }


    public IEnumerator KeyboardType(int lineId){
        this.freezeDialogue();
        string full_line = this.playerLines(lineId);
        foreach(string line in full_line.Split('#')){ // note that # replaces newlines\n ;-)
            var inputLine = GameObject.Find("PizzaKeyboardTextInput");
            // The Typewriter is disabled while the new text is set and enabled again after the
            // typing sound starts. Local boolean 22 stays true until it reports hasFinished.
            inputLine.transform.GetComponent<Typewriter>().enabled = false;
            Text inputText = (Text)inputLine.transform.GetComponent("Text");
            inputText.text = line;
            LocalVariables.SetBooleanValue(22,true);
            this.StartTypingSFXActionlist.Interact();
            inputLine.transform.GetComponent<Typewriter>().enabled = true;
            while(!inputLine.transform.GetComponent<Typewriter>().hasFinished) {
                // hasFinished is checked every 0.05 seconds.
                yield return new WaitForSeconds (0.05f);
            }
            LocalVariables.SetBooleanValue(22,false);
            // This goes through DisplayLine, which empties the input line, so the typed text moves
            // from the input into the log.
            this.TypePlayerLine(line);
        }
        this.unfreezeDialogue();
    }

    public void freezeDialogue(){
        LocalVariables.SetBooleanValue(7,true);
    }

    public void unfreezeDialogue(){
        LocalVariables.SetBooleanValue(7,false);
    }

    public void DisplayLine(string line,Color color){
        this.ClearKeyboardBuffer();
        var pizzaFrontCounterTextObj = GameObject.Find("PizzaTextLine"+currentLine);
        Text lineText = (Text)pizzaFrontCounterTextObj.transform.GetComponent("Text");
        lineText.color = color;
        lineText.text = line;
        if(currentLine < this.numberOfLines-1){
            currentLine = currentLine + 1;
        } else {
            this.ScrollScreen(); // screen is full, so scroll
        }
    }

    /// <summary>
    /// A type other than "player" or "npc" gets systemColor.
    /// </summary>
    public Color PickColor(string type){
        Color lineColor = this.systemColor;
        switch(type){
            case "player": lineColor = this.playerColor;
            break;
            case "npc"   : lineColor = this.npcColor;
            break;
            case "system": lineColor = this.systemColor;
            break;
        }
        return lineColor;
    }

    public void ScrollScreen(){
        for(int i = 0; i < this.numberOfLines - 1; i++){
            var pizzaFrontCounterTextObj     = GameObject.Find("PizzaTextLine"+(i+0));
            var pizzaFrontCounterTextObjNext = GameObject.Find("PizzaTextLine"+(i+1));
            Text nextLineText = (Text)pizzaFrontCounterTextObjNext.transform.GetComponent("Text");
            Text currentLineText     = (Text)pizzaFrontCounterTextObj.transform.GetComponent("Text");
            currentLineText.text = nextLineText.text;
            currentLineText.color= nextLineText.color;
        }
        ((Text)GameObject.Find("PizzaTextLine"+(this.numberOfLines-1)).transform.GetComponent("Text")).text = string.Empty;
    }
    
    public string npcLines(int lineId){
        return "No NPC lines defined";
    }

    public string playerLines(int lineId){
        string[] playerLines = new string[]{
        "PizzaTerminalAddressHome",
        "PizzaTerminalAddressDowntown"
        };
        // lineId 0 selects the home address key and 1 the downtown key. Any other id falls outside
        // the array.
        if(playerLines[lineId].Length > 0){
            return TranslationTools.GetTextString(playerLines[lineId]);
        } else {
            return  "Player: undefined line";
        }
    }
    /// <summary>
    /// Any failure is logged and returns an empty string: a missing object, an empty first action,
    /// no actions at all, or a first action that is not an ActionSpeech.
    /// </summary>
    private string GetTextString(string DialogueLineName)
    {
        
        try {
            var speechTextObj = GameObject.Find(DialogueLineName);
            if (speechTextObj == null)
            {
                throw new System.Exception("[PizzaCheckoutEventListener] Dialogue option obj "+ DialogueLineName +"not found");
            }
            var optionData = speechTextObj.transform.GetComponent<DialogueOption>();
            var actions = optionData.GetActions();
            if (actions[0] == null)
            {
                throw new System.Exception("[PizzaCheckoutEventListener] Dialogue option obj "+ DialogueLineName +"is empty!");
            }
            var action = (ActionSpeech)actions[0];

            var originalText = action.GetTranslatableString(0);
            var speechText = originalText;
            var language = Options.GetLanguage();
            // Language 0 uses the speech text as written. Other languages look up the translation
            // by the action's lineID.
            if (language > 0)
            {
                speechText = KickStarter.runtimeLanguages.GetTranslation(originalText, action.lineID, language);
            }
            return speechText;
        } catch (System.Exception dialogueException){
            Debug.Log(dialogueException.Message);
            return string.Empty;  
        }
    
    }
}
