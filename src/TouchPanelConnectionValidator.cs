/*
 * Checks a wiring puzzle whose black, red, white and yellow wire endpoints are strings in local
 * variables 17–20. ValidateConnection works out the powered, video and all-connected states and
 * writes them to local booleans 25, 23 and 26. It flags a swapped red/black pair in local boolean
 * 27. It runs turn-off and video-off cutscenes when unpowered and a warning cutscene on a retry
 * cycle. CallbackCutscene runs on every call.
 */
using UnityEngine;

using AC;

public class TouchPanelConnectionValidator : MonoBehaviour
{

    public int connectionRetries;
    public ActionList noPowerCutscene;
    public ActionList videoOffCutscene;
    public ActionList CallbackCutscene;
    public ActionList turnOffCutscene;
    public int maxTriesBeforeWarningForPower;

    public void ValidateConnection()
    {
        if(IsPoweredOn()) {
            Debug.Log("Powered ON");
            LocalVariables.SetBooleanValue(25, true);
        } else {
            Debug.Log("Not powered ON");
            LocalVariables.SetBooleanValue(25, false);
            // Unpowered calls run both cutscenes every time, before the retry check below.
            turnOffCutscene.Interact();
            videoOffCutscene.Interact();
        };
        if(IsVideoOn()) {
            LocalVariables.SetBooleanValue(23, true);
            if(AllWiresConnected()) {
                LocalVariables.SetBooleanValue(26, true);
            } else {
                LocalVariables.SetBooleanValue(26, false);
            };
        } else {
            LocalVariables.SetBooleanValue(23, false);
            // Only checked when video is off, so local 27 keeps its last value while video is on.
            if(CheckForInvertedGroundAnd5V()) {                
                LocalVariables.SetBooleanValue(27, true);
            } else {
                LocalVariables.SetBooleanValue(27, false);
            };
        };

        // The count is compared before it is incremented. With a maximum of 3 and a start of 0,
        // the first warning comes on the 4th call and then on every 3rd call after it. A powered
        // panel with video on gets no warning cutscene.
        if(connectionRetries == maxTriesBeforeWarningForPower) {
            if(!IsPoweredOn()) {
                noPowerCutscene.Interact();
            } else if(!IsVideoOn()) {
                videoOffCutscene.Interact();
            };
            connectionRetries = 0;
        };
        connectionRetries++;
        CallbackCutscene.Interact();
    }

    private bool CheckForInvertedGroundAnd5V() {
        return GetWireConnection("red") == "gnd" && GetWireConnection("black") == "5v";
    }

    private bool AllWiresConnected() {
        // IsVideoOn already requires power, so this adds only the white wire at "input".
        return IsPoweredOn() && IsVideoOn() && GetWireConnection("white") == "input";
    }

    private bool IsPoweredOn() {
        // Power needs red on "5v" and black on "gnd"; the reverse pairing is what
        // CheckForInvertedGroundAnd5V reports.
        return GetWireConnection("red") == "5v" && GetWireConnection("black") == "gnd";
    }

    private bool IsVideoOn() {
        return IsPoweredOn() && GetWireConnection("yellow") == "video";
    }

    private string GetWireConnection(string wire) {
        // Any wire name outside the four cases returns an empty string, which matches none of the
        // compared endpoints.
        string WireConnection = string.Empty;
        switch(wire) {
            case "black":
                WireConnection = LocalVariables.GetStringValue(17);
            break;
            case "red":
                WireConnection = LocalVariables.GetStringValue(18);
            break;
            case "white":
                WireConnection = LocalVariables.GetStringValue(19);
            break;
            case "yellow":
                WireConnection = LocalVariables.GetStringValue(20);
            break;
        };
        return WireConnection;
    }

    /// <summary>
    /// Adds one to local integer 33; nothing in this class calls it.
    /// </summary>
    public void IncreaseTotalErrors() {
        int errors = LocalVariables.GetIntegerValue(33);
        LocalVariables.SetIntegerValue(33, errors + 1);
    }
}
