/*
 * Starts travel to a fixed destination: each Goto method writes the destination name into local
 * variable 0 and then runs GoToDestinationActionList.
 */
using UnityEngine;

using AC;
using UnityEngine.UI;

public class RouteHandler : MonoBehaviour{
   
    public AC.ActionList GoToDestinationActionList;

    public Button button0;
    public Button button1;
    
    void Start() {
       
    }

    /// <summary>
    /// The apartment destination is written as "Bike".
    /// </summary>
    private void GotoApartment() {
        LocalVariables.SetStringValue(0, "Bike");
        GoToDestinationActionList.Interact();
    }

    private void GotoPillStreet() {
        //turn on Zeffy STar because it's first visit on Pillstreet0
        GlobalVariables.SetBooleanValue(32, true, true);
        LocalVariables.SetStringValue(0, "PillStreet");
        GoToDestinationActionList.Interact();
    }

    private void GotoSlums() {
        LocalVariables.SetStringValue(0, "Slums");
        GoToDestinationActionList.Interact();
    }


}
