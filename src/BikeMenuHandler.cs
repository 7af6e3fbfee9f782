/*
 * Drives a two-slot destination picker for the bike. The locations are indexed 0 Slums, 1
 * Apartment and 2 PillStreet, and scrollOffset picks the adjacent pair that fills slot 0 and slot
 * 1. RefreshGraphics gives each slot its animator, its translated name and description, and a
 * distance that depends on the current location held in global variable 39. Picking a slot writes
 * a destination string into local variable 0 and runs GoToDestinationActionList. When global 38 is
 * false, the offset starts at 1 and the scroll buttons are hidden, so only Apartment and
 * PillStreet are offered.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class BikeMenuHandler : MonoBehaviour
{
    public GameObject buttonSlot0;
    public GameObject buttonSlot1;
    public Button buttonDown;
    public Button buttonUp;

    /// <summary>
    /// Start replaces these serialized references with controllers loaded from Resources by name.
    /// </summary>
    public RuntimeAnimatorController ApartmentAnimatorController;
    public RuntimeAnimatorController PillStreetAnimatorController; 
    public RuntimeAnimatorController SlumsAnimatorController; 

    public Text textDestination0;
    public Text textDistance0;
    public Text textDescription0;

    public Text textDestination1;
    public Text textDistance1;
    public Text textDescription1;

    public Text chooseYourDestinationTitle;

    /// <summary>
    /// At 0 the slots show Slums and Apartment; at 1 they show Apartment and PillStreet.
    /// </summary>
    public int scrollOffset = 0;

    public AC.ActionList GoToDestinationActionList;

    private bool SlumsUnlocked(){
        return GlobalVariables.GetBooleanValue(38);
    }

    private void Start() {
        ApartmentAnimatorController = Resources.Load("ApartmentAnimatorController") as RuntimeAnimatorController;
        PillStreetAnimatorController = Resources.Load("PillStreetAnimatorController") as RuntimeAnimatorController;
        SlumsAnimatorController = Resources.Load("SlumsAnimatorController") as RuntimeAnimatorController;

        if(SlumsUnlocked()){
            scrollOffset = 0;
        }
        else{
            scrollOffset = 1; // Skips slums
        }

        RefreshGraphics();
        TranslationTools.TranslateLabel("TextDestination", "Label_ChooseYourDestination", false);

        // The scroll buttons are usable only when Slums is unlocked, because only then are both
        // pairs available.
        if(GlobalVariables.GetBooleanValue(38)){
            Show(buttonDown);
            Show(buttonUp);
        }
        else{
            Hide(buttonDown);
            Hide(buttonUp);
        }

    }

    /// <summary>
    /// Hiding goes through the button's CanvasGroup, so the button keeps its place but is invisible
    /// and ignores clicks; each button needs a CanvasGroup.
    /// </summary>
    private void Hide(Button b) {
        b.GetComponent<CanvasGroup>().alpha = 0;
        b.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    private void Show(Button b) {
        b.GetComponent<CanvasGroup>().alpha = 1;
        b.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    private void Update() {

    }

    private void ScrollDown() {
        HandleScroll(false);
    }

    private void ScrollUp() {
        HandleScroll(true);
    }

    private void RefreshGraphics() {
        // signaling: "slot 0 current instance", "slot 1 next instance". Keep render loop simple
        RuntimeAnimatorController selection0;
        RuntimeAnimatorController selection1;

        string[] label0 = new string[2];
        string[] label1 = new string[2];
        string[] distanceIndicator = new string[3];

        // Slot 1 always holds the location after slot 0; e.g. at offset 1 the slots hold locations
        // 1 and 2.
        selection0 = GetLocationAnimatorControllers(scrollOffset);
        selection1 = GetLocationAnimatorControllers(scrollOffset + 1);

        label0 = GetLocationLabels(scrollOffset);
        label1 = GetLocationLabels(scrollOffset + 1);

        distanceIndicator = GetDistanceFromCurrentLocation();

        Animator anim0 = buttonSlot0.GetComponent<Animator>();
        anim0.runtimeAnimatorController = null;
        anim0.runtimeAnimatorController = selection0;
        textDestination0.text = label0[0];
        textDescription0.text = label0[1];

        Animator anim1 = buttonSlot1.GetComponent<Animator>();
        anim1.runtimeAnimatorController = null;
        anim1.runtimeAnimatorController = selection1;
        textDestination1.text = label1[0];
        textDescription1.text = label1[1];

        // Distances are indexed by location, the same as the slots; if the current location is not
        // recognised these entries are null.
        textDistance0.text = distanceIndicator[scrollOffset];
        textDistance1.text = distanceIndicator[(scrollOffset+1)];
    }

    private void HandleScroll(bool direction) {
        // true UP, false DOWN
        if(direction){
            scrollOffset += 1;
            // Keeping the offset within 0 to 1 keeps offset + 1 inside the three-entry distance
            // array.
            if(scrollOffset > 1){
                scrollOffset = 1;
            }
        }
        else{
            scrollOffset -= 1;
            if(scrollOffset < 0){
                scrollOffset = 0;
            }
        }

        RefreshGraphics();
    }

    /// <summary>
    /// Returns the name and the description; a location outside 0 to 2 gives two null strings.
    /// </summary>
    private string[] GetLocationLabels(int location) {
        string[] output = new string[2];
        switch(location){
            case 1:{
                output[0] = TranslationTools.GetTextString("Label_Apartment0");
                output[1] = TranslationTools.GetTextString("Label_Apartment1");
                break;
            }
            case 2:{
                output[0] = TranslationTools.GetTextString("Label_PillStreet0");
                output[1] = TranslationTools.GetTextString("Label_PillStreet1");
                break;
            }
            case 0:{
             output[0] = TranslationTools.GetTextString("Label_Slums0");
                output[1] = TranslationTools.GetTextString("Label_Slums1");
                break;
            }
        }
        return output;
    }

    /// <summary>
    /// Any location outside 0 to 2 falls back to the Apartment controller.
    /// </summary>
    private RuntimeAnimatorController GetLocationAnimatorControllers(int location) {
        RuntimeAnimatorController output;
        switch(location){
            case 1:{
                output = ApartmentAnimatorController;
                break;
            }
            case 2:{
              
                output = PillStreetAnimatorController;
                break;
            }
            case 0:{
             
                output = SlumsAnimatorController;
                break;
            }
            default:{
                output = ApartmentAnimatorController;
                break;
            }
        }
        
        return output;
    }

    /// <summary>
    /// Each case lists the distances to Slums (0), Apartment (1) and PillStreet (2) from the named
    /// current location, and the current location always reads 0.2km; e.g. from PillStreet, Slums
    /// is 3.3km.
    /// </summary>
    private string[] GetDistanceFromCurrentLocation() {
        string current = GlobalVariables.GetStringValue(39);
        string[] output = new string[3];

        switch(current){
            case "Bike":{
                output[1] = "0.2km";
                output[2] = "5.4km";
                output[0] = "8.7km";
                break;
            }
            case "PillStreet":{
                output[1] = "5.4km";
                output[2] = "0.2km";
                output[0] = "3.3km";
                break;
            }
            case "Slums":{
                output[1] = "8.7km";
                output[2] = "3.3km";
                output[0] = "0.2km";
                break;
            }
            default: break;
        }
        return output;
    }

    private void GoToDestination0() {
        GotoDestination(true);
    }

    private void GoToDestination1() {
        GotoDestination(false);
    }

    /// <summary>
    /// The destination comes from both the offset and the slot; e.g. offset 1 with slot 1 picks
    /// PillStreet and also sets global 32. The Apartment destination is written as "Bike".
    /// </summary>
    private void GotoDestination(bool isButton0){

        switch(scrollOffset){
            case 0: {
                // Slums, Bike
                if(isButton0){
                    LocalVariables.SetStringValue(0, "Slums");
                }
                else{
                    LocalVariables.SetStringValue(0, "Bike");
                }
                break;
            }
            case 1: {
                // Bike, Pillstreet
                if(isButton0){
                     LocalVariables.SetStringValue(0, "Bike");
                }
                else{
                    //enable zeffy star
                    GlobalVariables.SetBooleanValue(32, true, true);
                     LocalVariables.SetStringValue(0, "PillStreet");
                }
                break;
            }
        }

        // The action list starts only after local variable 0 holds the choice.
        GoToDestinationActionList.Interact();
    }

}
