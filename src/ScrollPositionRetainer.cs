/*
 * Keeps the conversation dialog list's scroll position across reopenings. ScrollUp and ScrollDown
 * count steps in CurrentOffset. OnEnable resets the count when a different conversation is active.
 * When the same conversation returns, it shifts DialogList forward by the stored count.
 */
using UnityEngine;
using UnityEngine.UI;

using AC;
 

public class ScrollPositionRetainer : MonoBehaviour
{
    public int CurrentOffset;

    public string CurrentConversation;

    public void OnEnable()
    {
        if(KickStarter.playerInput.activeConversation != null) 
        {
            string newConversationName = KickStarter.playerInput.activeConversation.gameObject.name;
            // Conversations are told apart only by GameObject name, so two with the same name
            // share one offset.
            if(newConversationName != CurrentConversation)
            {
                CurrentConversation = newConversationName;
                RepositionScroll();
            }
            else
            {
                Menu conversation = PlayerMenus.GetMenuWithName("Conversation (UI)");
                GameObject shiftDownButton = GameObject.Find("ShiftDownButton");
                MenuDialogList dialogList = (MenuDialogList)conversation.GetElementWithName("DialogList");
                // With CurrentOffset 3 the list is shifted forward three steps. A negative count
                // from more ScrollUp than ScrollDown calls is passed through unchanged.
                dialogList.Shift(AC_ShiftInventory.ShiftNext, CurrentOffset); 
            }
        }
    }

    public void RepositionScroll()
    {
        Debug.Log("Resetting scroll..");
        CurrentOffset = 0;
    }

    public void ConversationClosed()
    {
        CurrentOffset = 0;
        // Clearing the name makes the next OnEnable treat any conversation as new and reset the
        // offset.
        CurrentConversation = null;
    }

    public void ScrollUp()
    {
        CurrentOffset -= 1;
    }

    public void ScrollDown()
    {
        CurrentOffset += 1;
    }

    public void ResetScroll()
    {
        CurrentOffset = 0;
    }
}
