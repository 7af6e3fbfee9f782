using UnityEngine;

/// <summary>
/// This script is responsible for the functionality of the main menu
/// </summary>
public class MainMenuController : MonoBehaviour
{
    // These are the Action Lists to use for each menu option
    public AC.ActionList startGameActionList;
    public AC.ActionList loadGameActionList;
    public AC.ActionList openPreferencesActionList;
    public AC.ActionList openLanguagesActionList;
    public AC.ActionList openConfirmQuitActionList;
    public bool JoypadControl;

    // Use joypad icons or not
    public AC.ActionListAsset forceJoypadActionList;
    public AC.ActionListAsset releaseJoypadActionList;

    private void StartGame()
    {
        // Run the startGame Action List
        startGameActionList.Interact();

    }

    private void LoadGame()
    {
        // Run the loadGame Action List
        loadGameActionList.Interact();
    }

    private void OpenPreferences()
    {
        // Run the openPreferences Action List
        openPreferencesActionList.Interact();
    }

    private void OpenLanguage()
    {
        // Run the openLanguages Action List
        openLanguagesActionList.Interact();
    }

    private void QuitGame()
    {
        // Run the openConfirmQuit Action List
        openConfirmQuitActionList.Interact();
    }

    /// <summary>
    /// This method is used to control icons for keyboard and joypad
    /// </summary>
    void OnGUI()
    {
        // force joypad usage only when it used
        if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct
            && !JoypadControl)
        {
            JoypadControl = true;
            forceJoypadActionList.Interact();
        }
        else if (AC.KickStarter.settingsManager.movementMethod != AC.MovementMethod.Direct
            && JoypadControl)
        {
            JoypadControl = false;
            releaseJoypadActionList.Interact();
        }

    }
}
