using UnityEngine;

/// <summary>
/// This script is responsible for in-game UI controlling
/// </summary>
public class ChatCanvasHandler : MonoBehaviour
{
    // Declaring required variables
    public GameObject menu;
    public Sprite avatar0;
    public Sprite avatar1;
    public Sprite avatar2;
    public Sprite avatar3;
    public Sprite avatar4;
    public Sprite avatar5;
    public Sprite avatar6;
    public Sprite avatar7;
    public Sprite avatar8;
    public Sprite avatar9;
    public Sprite avatar10;
    public Sprite avatar11;
    public Sprite avatar12;
    public Sprite avatar13;
    public Sprite avatar14;
    public Sprite avatar15;
    public UnityEngine.UI.Image avatarImage;
    public GameObject DatingMenuCanvas;

    /// <summary>
    /// Sets the DatingMenuCanvas object active and translates the label
    /// </summary>
    public void TurnOnDatingMenu()
    {
        DatingMenuCanvas.SetActive(true);
        TranslationTools.TranslateLabel("DatingLogout", "DatingLogoutDialogueLine", false);
    }

    /// <summary>
    /// Turns off (deactivates) the DatingMenuCanvas object
    /// </summary>
    public void TurnOffDatingMenu()
    {
        DatingMenuCanvas.SetActive(false);
    }

    /// <summary>
    /// Turns on the menu object and translates the label
    /// </summary>
    void TurnOnChat()
    {
        menu.SetActive(true);
        TranslationTools.TranslateLabel("PrintLabel", "DatingPrintDialogueLine", false);
    }

    /// <summary>
    /// Turns off (deactivates) the menu object
    /// </summary>
    void TurnOffChat()
    {
        menu.SetActive(false);
    }

    /// <summary>
    /// Sets the avatar image based on the given avatar number
    /// </summary>
    /// <param name="avatarNumber">The number of the avatar to set</param>
    void SetAvatar(int avatarNumber)
    {
        Sprite avatar = avatar0;
        switch (avatarNumber)
        {
            case 0:
                avatar = avatar0;
                break;
            case 1:
                avatar = avatar1;
                break;
            case 2:
                avatar = avatar2;
                break;
            case 3:
                avatar = avatar3;
                break;
            case 4:
                avatar = avatar4;
                break;
            case 5:
                avatar = avatar5;
                break;
            case 6:
                avatar = avatar6;
                break;
            case 7:
                avatar = avatar7;
                break;
            case 8:
                avatar = avatar8;
                break;
            case 9:
                avatar = avatar9;
                break;
            case 10:
                avatar = avatar10;
                break;
            case 11:
                avatar = avatar11;
                break;
            case 12:
                avatar = avatar12;
                break;
            case 13:
                avatar = avatar13;
                break;
            case 14:
                avatar = avatar14;
                break;
            case 15:
                avatar = avatar15;
                break;
        }
        avatarImage.sprite = avatar;
    }

}
