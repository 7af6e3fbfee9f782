/*
 * Replaces the English text of a control-remapping UI and its popups with localized strings taken
 * from ActionListAsset objects. TranslateMainPanel rewrites the main panel in one pass. Popups go
 * through the PopupState machine: ChangePopUpState sets state 1, OnGUI then calls DetectPopupState
 * until it recognises the open popup by its English title or message, and the matching translate
 * method runs before ResetPopUpState returns the state to 0. While CalibrationWindowOpened is set,
 * calibration sub-popups are polled on every OnGUI call under their own flags. Every lookup relies
 * on fixed GameObject names and child indices.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;
using System.Linq;


public class ControlMapperTranslator : MonoBehaviour {
    
    //Assign the actionListAsset that contains the translation for the string
    [Header("Control Mapper")]
    [Space]
    public  ActionListAsset ButtonAssignControllerLabel;
    /// <summary>
    /// Each asset here is read only through TranslateElement; the per-action assets are also reused
    /// as popup titles through GetInputTranslationActionList.
    /// </summary>
    public  ActionListAsset ButtonCalibrateLabel;
    public  ActionListAsset ButtonDoneLabel;
    public  ActionListAsset ButtonRemoveLabel;
    public  ActionListAsset ButtonRestoreDefaultsLabel;
    public  ActionListAsset LabelActionsLabel;
    public  ActionListAsset LabelAssignedControllerLabel;
    public  ActionListAsset LabelAVRHeadsetLabel;
    public  ActionListAsset LabelControllerLabel;
    public  ActionListAsset LabelCursorHorizontalLabel;
    public  ActionListAsset LabelInventoryLabel;
    public  ActionListAsset LabelJournalLabel;
    public  ActionListAsset LabelLeftMouseButtonLabel;
    public  ActionListAsset LabelMoveCursorDownLabel;
    public  ActionListAsset LabelMoveCursorLeftLabel;
    public  ActionListAsset LabelMoveCursorRightLabel;
    public  ActionListAsset LabelMoveCursorUpLabel;
    public  ActionListAsset LabelMoveCursorVerticalLabel;
    public  ActionListAsset LabelMoveDownLabel;
    public  ActionListAsset LabelMoveHorizontalLabel;
    public  ActionListAsset LabelMoveLeftLabel;
    public  ActionListAsset LabelMoveRightLabel;
    public  ActionListAsset LabelMoveUpLabel;
    public  ActionListAsset LabelMoveVerticalLabel;
    public  ActionListAsset LabelPauseLabel;
    public  ActionListAsset LabelRightMouseButtonLabel;
    public  ActionListAsset LabelSlowerCursorLabel;
    public  ActionListAsset LabelSlowerCursorMinusLabel;
    public  ActionListAsset LabelSlowerCursorPlusLabel;
    public  ActionListAsset LabelSkipCutsceneLabel;
    public  ActionListAsset LabelSlowestCursorLabel;
    public  ActionListAsset LabelSlowestCursorMinusLabel;
    public  ActionListAsset LabelSlowestCursorPlusLabel;

    /// <summary>
    /// The Replace and Cancel button assets in this group are shared by the override/remove popup
    /// and the assignment-conflict popup.
    /// </summary>
    [Header("Popup")]
    [Space]
    public ActionListAsset PopupLabelInputPollingLabel;
    public ActionListAsset PopupLabelButtonCancelLabel;
    public ActionListAsset PopupLabelButtonRemoveLabel;
    public ActionListAsset PopupLabelButtonReplaceLabel;
    public ActionListAsset PopupLabelRestoreDefaultsTitleLabel;
    public ActionListAsset PopupLabelRestoreDefaultsTextLabel;
    public ActionListAsset PopupLabellButtonYesLabel;
    public ActionListAsset PopupLabellButtonNoLabel;
    public ActionListAsset PopupLabelNowPressAButtonLabel;
    public ActionListAsset PopupLabelAssignmentConflictLabel;
    public ActionListAsset PopupLabelInputAlreadyInUseLabel;

    /// <summary>
    /// Used only by TranslateCalibrationWindow, once per detection of the calibration window.
    /// </summary>
    [Header("Calibration Window")]
    [Space]
    public ActionListAsset CalibrationWindow_CalibrateLabel;
    public ActionListAsset CalibrationWindow_CancelLabel;
    public ActionListAsset CalibrationWindow_DeadZoneLabel;
    public ActionListAsset CalibrationWindow_DefaultLabel;
    public ActionListAsset CalibrationWindow_DoneLabel;
    public ActionListAsset CalibrationWindow_InvertLabel;
    public ActionListAsset CalibrationWindow_SensitivityLabel;
    public ActionListAsset CalibrationWindow_TitleLabel;
    public ActionListAsset CalibrationWindow_ZeroLabel;

    /// <summary>
    /// Zero and Range each need a title and a message asset; they are applied to the same two text
    /// children of the "Window" object.
    /// </summary>
    [Header("Calibration Popup")]
    [Space]
    public ActionListAsset CalibrationWindowPopup_CalibrateZeroTitleLabel;
    public ActionListAsset CalibrationWindowPopup_CalibrateZeroMessageLabel;

    public ActionListAsset CalibrationWindowPopup_CalibrateRangeTitleLabel;
    public ActionListAsset CalibrationWindowPopup_CalibrateRangeMessageLabel;

    /// <summary>
    /// 0 is idle, 1 is detecting, 2 is override/remove or restore-defaults popup, 3 is "press a
    /// button" popup, 4 is assignment conflict, 5 is calibration window; any other value does
    /// nothing in OnGUI.
    /// </summary>
    public int PopupState = 0;
    public bool PopupStateDetected = false;

    /// <summary>
    /// Set after the axis-centering popup is translated, so DetectPopupState does not then treat
    /// that popup as state 2; ResetPopUpState clears it.
    /// </summary>
    public bool InputPollingStarted = false;

    /// <summary>
    /// Set by the translate method of the matching state and cleared by ResetPopUpState, which
    /// OnGUI calls right after each of those methods.
    /// </summary>
    public bool Translated_PopupState2 = false;
    public bool Translated_PopupState3 = false;
    public bool Translated_PopupState4 = false;

    /// <summary>
    /// Not set anywhere in this class; while true, OnGUI polls calibration popups and
    /// TranslateCenterAxisAndButtonsPopup does nothing.
    /// </summary>
    public bool CalibrationWindowOpened = false;

    /// <summary>
    /// Unlike the popup flags, these are not touched by ResetPopUpState; they are cleared only when
    /// the "Window" object is gone.
    /// </summary>
    public bool Translated_CalibrationPopupZero = false;
    public bool Translated_CalibrationPopupRange = false;

    private void OnGUI() {
          //if a popup is about to be shown, a PopupWindow will be instantiated and will be ready on the next frame
         //by using a state machine here, we let the GUI to refresh and then translate the PopupWindow content
        switch (PopupState) {
            // State stays 1 until DetectPopupState recognises a popup, so detection is retried on
            // each OnGUI call while the popup is still being built.
            case 1:
                DetectPopupState();
                break;
            // ResetPopUpState runs even when the translate method returns early because the popup
            // has no children, so each detected state gets one translation attempt per
            // ChangePopUpState call.
            case 2:
                TranslatePopupWindowOverrideRemoveReassign();
                ResetPopUpState();
                break;
            case 3:
                TranslatePopupPressAButton();
                ResetPopUpState();
                break;
            case 4:
                TranslatePopupAssigmentConflict();
                ResetPopUpState();
                break;
            // TranslateCalibrationWindow itself never touches PopupState, so the reset here is
            // what stops it running again on the next OnGUI call.
            case 5:
                TranslateCalibrationWindow();
                ResetPopUpState();
                break;
            default:
                break;

        }
        // This runs independently of PopupState, so a calibration popup can be translated while
        // the main state machine is idle.
        if (CalibrationWindowOpened) {
            DetectCalibrationPopupState();
        }
    }

    /// <summary>
    /// Translates the main panel text immediately, with no frame delay, so the panel must already
    /// be active in the scene; GameObject.Find skips inactive objects and a missing name throws on
    /// the .transform access.
    /// </summary>
    public void TranslateMainPanel() {
        // Clears any pending popup detection, so state left over from a previous popup does not
        // fire after the panel is rebuilt.
        ResetPopUpState();
        GameObject actionBindingRowContainer = GameObject.Find("ActionLabelColumn");
        
        // Header
        TranslateElement(GameObject.Find("DoneButton").transform.GetChild(0).transform.gameObject, ButtonDoneLabel);
        TranslateElement(GameObject.Find("RestoreDefaultsButton").transform.GetChild(0).transform.gameObject, ButtonRestoreDefaultsLabel);
        TranslateElement(GameObject.Find("ControllerLabel"), LabelControllerLabel);
        TranslateElement(GameObject.Find("AssignedControllersGroup").transform.GetChild(0).transform.gameObject, LabelAssignedControllerLabel);
        TranslateElement(GameObject.Find("RemoveButton").transform.GetChild(0).transform.gameObject, ButtonRemoveLabel);
        TranslateElement(GameObject.Find("CalibrateButton").transform.GetChild(0).transform.gameObject, ButtonCalibrateLabel);
        TranslateElement(GameObject.Find("AssignControllerButton").transform.GetChild(0).transform.gameObject, ButtonAssignControllerLabel);

        
        TranslateElement(GameObject.Find("ActionsHeader").transform.GetChild(0).transform.gameObject, LabelActionsLabel); // Actions Header

        // The same LabelControllerLabel asset serves both the standalone ControllerLabel and this
        // column header.
        TranslateElement(GameObject.Find("ControllerHeader").transform.GetChild(0).transform.gameObject, LabelControllerLabel);
        
        // Element rows
        TranslateElement(actionBindingRowContainer.transform.GetChild(0).transform.gameObject, LabelMoveHorizontalLabel);
        // Rows are matched purely by child index: index 0 is Move Horizontal through index 24 AVR
        // Headset. If a row is added or reordered in ActionLabelColumn, every following row gets
        // the wrong label, and fewer than 25 children makes GetChild throw.
        TranslateElement(actionBindingRowContainer.transform.GetChild(1).transform.gameObject, LabelMoveRightLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(2).transform.gameObject, LabelMoveLeftLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(3).transform.gameObject, LabelMoveVerticalLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(4).transform.gameObject, LabelMoveUpLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(5).transform.gameObject, LabelMoveDownLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(6).transform.gameObject, LabelCursorHorizontalLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(7).transform.gameObject, LabelMoveCursorRightLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(8).transform.gameObject, LabelMoveCursorLeftLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(9).transform.gameObject, LabelMoveCursorVerticalLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(10).transform.gameObject, LabelMoveCursorUpLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(11).transform.gameObject, LabelMoveCursorDownLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(12).transform.gameObject, LabelLeftMouseButtonLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(13).transform.gameObject, LabelRightMouseButtonLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(14).transform.gameObject, LabelSlowerCursorLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(15).transform.gameObject, LabelSlowerCursorPlusLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(16).transform.gameObject, LabelSlowerCursorMinusLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(17).transform.gameObject, LabelSlowestCursorLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(18).transform.gameObject, LabelSlowestCursorPlusLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(19).transform.gameObject, LabelSlowestCursorMinusLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(20).transform.gameObject, LabelSkipCutsceneLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(21).transform.gameObject, LabelPauseLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(22).transform.gameObject, LabelInventoryLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(23).transform.gameObject, LabelJournalLabel);
        TranslateElement(actionBindingRowContainer.transform.GetChild(24).transform.gameObject, LabelAVRHeadsetLabel);
    }

    /// <summary>
    /// Only arms the detector. The popup is found and translated on later OnGUI calls, because the
    /// window it targets may not exist yet.
    /// </summary>
    public void ChangePopUpState() {
        PopupState = 1;
        Debug.Log("STATO POPUP " + PopupState);
    }

    /// <summary>
    /// Walks ControlMapper, child 0, child 2, child 1 to reach the popup's content panel. A
    /// UnityException, which GetChild throws for an out-of-range index, is caught and turned into
    /// null.
    /// </summary>
    private GameObject GetPopUpWindowContent() {
        try {
            return GameObject.Find("ControlMapper").transform.GetChild(0).transform.GetChild(2).gameObject.transform.GetChild(1).gameObject;
        }catch (UnityException) {
            Debug.LogWarning("Can't find popup window! ");
            return null;
        }
    }

    /// <summary>
    /// Sorts the state-2 popup by its still-English title: "Choose" is only logged and left
    /// untranslated, "Restore" goes to the restore-defaults translation, and any other title is
    /// taken to be the override/remove popup.
    /// </summary>
    private void TranslatePopupWindowOverrideRemoveReassign() {
        if (Translated_PopupState2) {
            return;
        }
        GameObject content = GetPopUpWindowContent();
        // A content panel with no children means the popup has not been built yet; because OnGUI
        // resets afterwards, this attempt is then dropped.
        if (content.transform.childCount == 0) {
            return;
        }
        
        GameObject popupTitle = content.transform.GetChild(0).gameObject;
        string inputName = popupTitle.transform.GetComponent<Text>().text;
        // The match depends on the original English text, so it must run before any translation of
        // this title.
        if (inputName.Contains("Choose")) {//Assignment window: the title displays "Choose"
            Debug.Log("Detected reassign window");

        }
        else if (inputName.Contains("Restore")) {//restore defaults window
            Debug.Log("Detected restore defaults window");
            TranslateReforeDefaults();
        }
        else {
            Debug.Log("Detected input override or remove window");
            TranslateInputOverrideOrRemove();
        }
    }

    /// <summary>
    /// Layout expected: child 0 title, child 1 message, and children 2 and 3 as button containers
    /// whose first child holds the Yes and No text.
    /// </summary>
    private void TranslateReforeDefaults() { 
        GameObject windowContent = GetPopUpWindowContent();
        GameObject popupTitle = windowContent.transform.GetChild(0).gameObject;
        GameObject popupText = windowContent.transform.GetChild(1).gameObject;
        GameObject buttonYes = windowContent.transform.GetChild(2).gameObject.transform.GetChild(0).gameObject;
        GameObject buttonNo = windowContent.transform.GetChild(3).gameObject.transform.GetChild(0).gameObject;
        TranslateElement(popupTitle, PopupLabelRestoreDefaultsTitleLabel);
        TranslateElement(popupText, PopupLabelRestoreDefaultsTextLabel);
        TranslateElement(buttonYes, PopupLabellButtonYesLabel);
        TranslateElement(buttonNo, PopupLabellButtonNoLabel);
        Translated_PopupState2 = true;
        ResetPopUpState();
    }
    /// <summary>
    /// Layout expected: child 0 title holding the action name, child 1 left untouched, and children
    /// 2, 3 and 4 as Remove, Replace and Cancel button containers.
    /// </summary>
    private void TranslateInputOverrideOrRemove() { 
        GameObject windowContent = GetPopUpWindowContent();
        GameObject popupTitle = windowContent.transform.GetChild(0).gameObject;
        GameObject buttonRemove = windowContent.transform.GetChild(2).gameObject.transform.GetChild(0).gameObject;
        GameObject buttonReplace = windowContent.transform.GetChild(3).gameObject.transform.GetChild(0).gameObject;
        GameObject buttonCancel = windowContent.transform.GetChild(4).gameObject.transform.GetChild(0).gameObject;

        string inputName = popupTitle.transform.GetComponent<Text>().text;
        // The title is the English action name, for example "Move Up", which maps to
        // LabelMoveUpLabel; a name with no match keeps its original text.
        ActionListAsset actionList = GetInputTranslationActionList(inputName);
        if (actionList != null) {
            TranslateElement(popupTitle, actionList);
        }

        TranslateElement(buttonCancel, PopupLabelButtonCancelLabel);
        TranslateElement(buttonRemove, PopupLabelButtonRemoveLabel);
        TranslateElement(buttonReplace, PopupLabelButtonReplaceLabel);
        Translated_PopupState2 = true;
        ResetPopUpState();
    }
    /// <summary>
    /// Translates the popup that waits for a new input: the title is handled like the
    /// override/remove popup and the message gets PopupLabelNowPressAButtonLabel.
    /// </summary>
    private void TranslatePopupPressAButton() {
        if (Translated_PopupState3) {
            return;
        }
        GameObject content = GetPopUpWindowContent();
        if (content.transform.childCount == 0) {
            return;
        }
        GameObject popupTitle = content.transform.GetChild(0).gameObject;
        GameObject popupText = content.transform.GetChild(1).gameObject;
        
        string inputName = popupTitle.transform.GetComponent<Text>().text;
        ActionListAsset actionList = GetInputTranslationActionList(inputName);
        if (actionList != null) {
            TranslateElement(popupTitle, actionList);
        }

        TranslateElement(popupText, PopupLabelNowPressAButtonLabel);
        Translated_PopupState3 = true;
        ResetPopUpState();
    }

    /// <summary>
    /// The order of checks matters. The calibration window wins over everything, then the "Now
    /// press" message is checked before the "Conflict" title, and state 2 is only the fallback. If
    /// nothing matches, PopupState stays 1 and detection repeats on the next OnGUI call.
    /// </summary>
    private void DetectPopupState() {
        Debug.Log("[DETECTOR] detecting popup state...");
        // GameObject.Find returns null for a missing or inactive object, and the implicit bool
        // conversion of a Unity object turns that into false.
        if (GameObject.Find("CalibrationWindow")) {
            Debug.Log("[DETECTOR] detected calibration window...");
            PopupState = 5;//calibrate window has been opened
            return;
        }
        GameObject popupContent = GetPopUpWindowContent();
        if(popupContent == null || popupContent.transform.childCount == 0) {//if the popup is still not opened or doesn't contain any children, quit
            return;
        }
        GameObject title = popupContent.transform.GetChild(0).gameObject;
        GameObject message = popupContent.transform.GetChild(1).gameObject;
        string titleString = title.transform.GetComponent<Text>().text;
        string messageString = message.transform.GetComponent<Text>().text;
        if (messageString.Contains("Now press")) {//if the popup is waiting for the player to press an input
            Debug.Log("[DETECTOR] Detected: now press a button window");
            PopupState = 3;
            return;
        }
        // Only reached when the message lacks "Now press", so a conflict popup is recognised by
        // its title alone.
        if (titleString.Contains("Conflict")) {
            Debug.Log("[DETECTOR] Detected: Assignment conflict");
            PopupState = 4;
            return;
        }
        // A message containing "First center or zero" belongs to the axis-centering popup that
        // TranslateCenterAxisPopup handles, so it is excluded here; once that popup has been
        // translated, InputPollingStarted also blocks state 2 until the next reset.
        if (!InputPollingStarted && !messageString.Contains("First center or zero")) {//if the popup is waiting for the player to press override or remove an existing input
            Debug.Log("[DETECTOR] Detected input replace or remove window");
            PopupState = 2;
        }
    }
    /// <summary>
    /// Polls the calibration sub-popup, found by the object name "Window", on every OnGUI call.
    /// Each Translated flag makes its popup translate once, and both flags are cleared when the
    /// window disappears so the next opening is translated again.
    /// </summary>
    private void DetectCalibrationPopupState() {
        Debug.Log("[DETECTOR] Detecting calibration window popup state...");
        GameObject window = GameObject.Find("Window");        
        if(window == null && (Translated_CalibrationPopupZero == true || Translated_CalibrationPopupRange == true)) {
                //if the calibration popup is closed and any of its popups was translated, reset the flags
                Debug.Log("Calibration zero/range popup has been closed");
                Translated_CalibrationPopupZero = false;
                Translated_CalibrationPopupRange = false;
        }
        // The title is read from child 1's first child, the same layout
        // TranslateCalibrateRangePopup and TranslateCalibrateZeroPopup write into.
        if (window != null && window.transform.childCount!=0) {
            GameObject title = window.transform.GetChild(1).transform.GetChild(0).gameObject;
            string titleString = title.transform.GetComponent<Text>().text;
            // Any title without "Range" is treated as the zero-calibration popup.
            if (titleString.Contains("Range") && !Translated_CalibrationPopupRange) {
                TranslateCalibrateRangePopup();
            }else if (!Translated_CalibrationPopupZero) {
                TranslateCalibrateZeroPopup();
            }
        }
    }
    /// <summary>
    /// Translates the conflict popup: child 0 title, child 1 message, children 2 and 3 as Replace
    /// and Cancel button containers.
    /// </summary>
    private void TranslatePopupAssigmentConflict() {
        Debug.Log("Translating input assign conflict..");
        if (Translated_PopupState4) {
            return;
        }
        GameObject windowContent = GetPopUpWindowContent();
        if (windowContent.transform.childCount == 0) {
            return;
        }
        // The reset comes before the flag is set, so Translated_PopupState4 stays true until OnGUI
        // resets again after this call returns.
        ResetPopUpState();
        GameObject popupTitle = windowContent.transform.GetChild(0).gameObject;
        GameObject popupText = windowContent.transform.GetChild(1).gameObject;
        GameObject buttonReplace = windowContent.transform.GetChild(2).gameObject.transform.GetChild(0).gameObject;
        GameObject buttonCancel = windowContent.transform.GetChild(3).gameObject.transform.GetChild(0).gameObject;

        TranslateElement(popupTitle, PopupLabelAssignmentConflictLabel);
        TranslateElement(popupText, PopupLabelInputAlreadyInUseLabel);
        TranslateElement(buttonReplace, PopupLabelButtonReplaceLabel);              
        TranslateElement(buttonCancel, PopupLabelButtonCancelLabel);
        Translated_PopupState4 = true;
    }

    /// <summary>
    /// Public entry for the axis-centering popup; it is skipped while CalibrationWindowOpened is
    /// true, so the calibration flow is left alone.
    /// </summary>
    public void TranslateCenterAxisAndButtonsPopup() {
        if (!CalibrationWindowOpened) {
            TranslateCenterAxisPopup();
        }
    }

    /// <summary>
    /// Reaches the same content panel as GetPopUpWindowContent but without its exception handling,
    /// so the popup and its first two children must already exist when this is called.
    /// </summary>
    private void TranslateCenterAxisPopup() {
        Debug.Log("Input polling started!: Translating Input Center all Axis...");

        GameObject content = GameObject.Find("ControlMapper").transform.GetChild(0).transform.GetChild(2).transform.GetChild(1).gameObject;
        GameObject popupTitle = content.transform.GetChild(0).gameObject;
        GameObject popupText = content.transform.GetChild(1).gameObject;
        string inputName = popupTitle.transform.GetComponent<Text>().text;
        ActionListAsset actionList = GetInputTranslationActionList(inputName);
        if (actionList != null) {
            TranslateElement(popupTitle, actionList);
        }
        TranslateElement(popupText, PopupLabelInputPollingLabel);
        // InputPollingStarted is set after ResetPopUpState because the reset clears it; reversing
        // the two lines would leave it false and let DetectPopupState classify this popup as state
        // 2.
        ResetPopUpState();
        InputPollingStarted = true;
    }

    /// <summary>
    /// Does nothing if "Window" is missing or empty, and then leaves
    /// Translated_CalibrationPopupRange false so a later OnGUI call retries.
    /// </summary>
    private void TranslateCalibrateRangePopup() {
        GameObject popup = GameObject.Find("Window");
        if(popup != null && popup.transform.childCount != 0) {
            Debug.Log("Found popup!");
            GameObject title = popup.transform.GetChild(1).transform.GetChild(0).gameObject;
            GameObject text = popup.transform.GetChild(1).transform.GetChild(1).gameObject;

            TranslateElement(title, CalibrationWindowPopup_CalibrateRangeTitleLabel);
            TranslateElement(text, CalibrationWindowPopup_CalibrateRangeMessageLabel);
            Translated_CalibrationPopupRange = true;
        }        
    }

    /// <summary>
    /// Same layout and retry rule as the range popup; the logs print the text after it has been
    /// replaced.
    /// </summary>
    private void TranslateCalibrateZeroPopup() {
        GameObject popup = GameObject.Find("Window");
        if(popup != null && popup.transform.childCount != 0) {
            Debug.Log("Found popup!");
            GameObject title = popup.transform.GetChild(1).transform.GetChild(0).gameObject;
            GameObject text = popup.transform.GetChild(1).transform.GetChild(1).gameObject;
            TranslateElement(title, CalibrationWindowPopup_CalibrateZeroTitleLabel);
            TranslateElement(text, CalibrationWindowPopup_CalibrateZeroMessageLabel);
            Debug.Log("Title text " + title.transform.GetComponent<Text>().text);
            Debug.Log("Body text " + text.transform.GetComponent<Text>().text);
            Translated_CalibrationPopupZero = true;

        }
    }

    /// <summary>
    /// Exact, case-sensitive match of the English action name shown in a popup title; for example
    /// "Cursor Vertical" returns LabelMoveCursorVerticalLabel, while "move up" or an unlisted name
    /// returns null so callers keep the original text.
    /// </summary>
    private ActionListAsset GetInputTranslationActionList(string inputName) {
        ActionListAsset actionList = null;
            if (inputName == "Move Horizontal") {
                actionList = LabelMoveHorizontalLabel;
            }
        else if (inputName == "Move Right") {
                actionList = LabelMoveRightLabel;
             }
            else if (inputName == "Move Left") {
                actionList = LabelMoveLeftLabel;
            }
            else if (inputName == "Move Vertical") {
                actionList = LabelMoveVerticalLabel;
            }
            else if (inputName == "Move Up") {
                actionList = LabelMoveUpLabel;
            }
            else if (inputName == "Move Down") {
                actionList = LabelMoveDownLabel;
            }
            else if (inputName == "Cursor Horizontal") {
                actionList = LabelCursorHorizontalLabel;
            }
            else if (inputName == "Move Cursor Left") {
                actionList = LabelMoveCursorLeftLabel;
            }
            else if (inputName == "Move Cursor Right") {
                actionList = LabelMoveCursorRightLabel;
            }
            else if (inputName == "Cursor Vertical") {
                actionList = LabelMoveCursorVerticalLabel;
            }
            else if (inputName == "Move Cursor Up") {
                actionList = LabelMoveCursorUpLabel;
            }
            else if (inputName == "Move Cursor Down") {
                actionList = LabelMoveCursorDownLabel;
            }
            else if (inputName == "Left Mouse Button") {
                actionList = LabelLeftMouseButtonLabel;
            }
            else if (inputName == "Right Mouse Button") {
                actionList = LabelRightMouseButtonLabel;
            }
            else if (inputName == "Slower Cursor") {
                actionList = LabelSlowerCursorLabel;
            }
            else if (inputName == "Slower Cursor +") {
                actionList = LabelSlowerCursorPlusLabel;
            }
            else if (inputName == "Slower Cursor -") {
                actionList = LabelSlowerCursorMinusLabel;
            }
            else if (inputName == "Slowest Cursor") {
                actionList = LabelSlowestCursorLabel;
            }
            else if (inputName == "Slowest Cursor +") {
                actionList = LabelSlowestCursorPlusLabel;
            }
            else if (inputName == "Slowest Cursor -") {
                actionList = LabelSlowestCursorMinusLabel;
            }
            else if (inputName == "Skip Cutscene") {
                actionList = LabelSkipCutsceneLabel;
            }
            else if (inputName == "Pause") {
                actionList = LabelPauseLabel;
            }
            else if (inputName == "Inventory") {
                actionList = LabelInventoryLabel;
            }
            else if (inputName == "Journal") {
                actionList = LabelJournalLabel;
            }
            else if (inputName == "AVR Headset") {
                actionList = LabelAVRHeadsetLabel;
            }
        return actionList;
    }

    /// <summary>
    /// Only logs; no text is changed when input polling ends.
    /// </summary>
    public void TranslateInputPollingEnded() {
        Debug.Log("Translating Input Polling Ended...");
    }
    
    

    /// <summary>
    /// Builds all references before translating any of them, so a missing object throws on its
    /// .transform access before any text has changed. GameObject.Find also searches the whole
    /// scene, so these names must be unique while the window is open.
    /// </summary>
    private void TranslateCalibrationWindow()
    {
        GameObject window = GameObject.Find("CalibrationWindow");
        // Header
        GameObject titleText = GameObject.Find("Title Text");

        // Sliders
        GameObject deadzone = GameObject.Find("DeadzoneSlider").transform.GetChild(0).transform.gameObject;
        GameObject zero = GameObject.Find("ZeroSlider").transform.GetChild(0).transform.gameObject;
        GameObject sensitivity = GameObject.Find("SensitivitySlider").transform.GetChild(0).transform.gameObject;
 
        
        GameObject invertButtonText = GameObject.Find("InvertToggle").transform.GetChild(1).transform.gameObject;
        // The Calibrate and Done texts are found by paths relative to CalibrationWindow.
        GameObject calibrateButtonText = window.transform.Find("Content/InnerContent/RightGroup/ButtonGroup/CalibrateButton/Text").gameObject;
        GameObject doneButtonText = window.transform.Find("Content/InnerContent/WindowButtonGroup/DoneButton/Text").gameObject;
        // Cancel and Default are looked up with the same relative path through GameObject.Find,
        // which searches the scene hierarchy instead of only this window.
        GameObject cancelButtonText = GameObject.Find("Content/InnerContent/WindowButtonGroup/CancelButton/Text").gameObject;
        GameObject defaultButtonText = GameObject.Find("Content/InnerContent/WindowButtonGroup/DefaultButton/Text").gameObject;
        Debug.Log(" InvertButtonText "+ invertButtonText.name);

        TranslateElement(titleText, CalibrationWindow_TitleLabel);
        TranslateElement(deadzone, CalibrationWindow_DeadZoneLabel);
        TranslateElement(zero, CalibrationWindow_ZeroLabel);
        TranslateElement(sensitivity, CalibrationWindow_SensitivityLabel);
        TranslateElement(invertButtonText, CalibrationWindow_InvertLabel);

        TranslateElement(calibrateButtonText, CalibrationWindow_CalibrateLabel);
        TranslateElement(doneButtonText, CalibrationWindow_DoneLabel);
        TranslateElement(cancelButtonText, CalibrationWindow_CancelLabel);
        TranslateElement(defaultButtonText, CalibrationWindow_DefaultLabel);
    }

    /// <summary>
    /// Public hook for when a popup closes: it clears the pending state and flags so the next popup
    /// is detected from scratch.
    /// </summary>
    public void ClosePopUp() {
        ResetPopUpState();
    }

    /// <summary>
    /// Returns the state machine to idle and clears the per-popup flags and InputPollingStarted;
    /// the calibration flags and CalibrationWindowOpened are left unchanged.
    /// </summary>
    private void ResetPopUpState() {
        Debug.Log("Resetting popup state..");        
        PopupState = 0;
        Translated_PopupState2 = false;
        Translated_PopupState3 = false;
        Translated_PopupState4 = false;    
        InputPollingStarted = false;
    }

   

    /// <summary>
    /// Overwrites the element's UI Text with the string that
    /// TranslationTools.GetTranslatedStringFromActionListAsset returns for the asset. A null
    /// element is only logged, but a non-null element with no Text component throws.
    /// </summary>
    private void TranslateElement(GameObject ElementContainingText, ActionListAsset actionListContainingString) {
        if (ElementContainingText != null) {
            ElementContainingText.transform.GetComponent<Text>().text = TranslationTools.GetTranslatedStringFromActionListAsset(actionListContainingString);
        }
        else {
            Debug.LogWarning("[TranslateElement] Received null ElementContainingText");
        }
    }
}
