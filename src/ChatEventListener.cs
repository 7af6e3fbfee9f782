using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script register events and responsible for chat input output
/// </summary>
public class ChatEventListener : MonoBehaviour
{
    public int currentLine = 0; // contains number of the current line

    public AC.ActionList StartTypingSFXActionlist;  // action list that contains SFX for start typing action
    public AC.ActionList MessageSentSFXActionlist;  // action list that contains SFX for message send action
    public AC.ActionList MessageReceivedSFXActionlist;  // action list that contains SFX for message receive action

    public Color systemColor = Color.gray;  // color of system text
    public Color playerColor = Color.magenta;   // color of text to show player messages
    public Color npcColor = Color.yellow;   // color of non-playable character text responses
    public int numberOfLines = 13;  // defines number of lines to show on display
    public string npcName = string.Empty;   // contains specific name for npc prefix

    /// <summary>
    /// clears all lines of the chat
    /// </summary>
    public void ClearScreen()
    {
        // Find all GameObjects with the tag "ChatTextLine"
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("ChatTextLine");

        // Iterate through each GameObject and set the text component's text field to an empty string
        foreach (GameObject line in gameObjects)
        {
            Text textField = (Text)line.transform.GetComponent("Text");
            textField.text = string.Empty;
        }
        ClearKeyboardBuffer();
        currentLine = 0;
    }

    /// <summary>
    /// Clears the input buffer of the keyboard.
    /// </summary>
    public void ClearKeyboardBuffer()
    {
        GameObject keyboard = GameObject.Find("KeyboardTextInput");
        Text inputLine = (Text)keyboard.transform.GetComponent("Text");
        inputLine.text = string.Empty;
    }

    /// <summary>
    /// Types the intro message when the player enters the chat terminal
    /// </summary>
    /// <param name="isOnline">1 if the partner is online.</param>
    public IEnumerator TypeIntroMessage(int isOnline)
    {
        freezeDialogue();
        yield return new WaitForSeconds(1f);
        TypeSystemLine("TerminalIntroInitChatSystem");
        yield return new WaitForSeconds(0.6f);

        int introOption = UnityEngine.Random.Range(0, 9);
        switch (introOption)
        {
            case 0:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption0");
                break;
            case 1:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption1");
                break;
            case 2:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption2");
                break;
            case 3:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption3");
                break;
            case 4:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption4");
                break;
            case 5:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption5");
                break;
            case 6:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption6");
                break;
            case 7:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption7");
                break;
            case 8:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption8");
                break;
        }
        
        // pause and say random intro message

        yield return new WaitForSeconds(2f);
        TypeSystemLine("TerminalIntroCheckingForPartnerStatus");
        yield return new WaitForSeconds(1f);

        // start checking if the online variable == 1
        // else take other branch
        if (isOnline == 1)
        {
            TypeSystemLine("TerminalIntroYourPartnerIsOnline");
            yield return new WaitForSeconds(1f);
            TypeSystemLine("TerminalIntroHaveAniceChat");
            yield return new WaitForSeconds(1f);
        }
        else
        {
            TypeSystemLine("TerminalIntroYourPartnerIsOffline");
            yield return new WaitForSeconds(1f);
            TypeSystemLine("TerminalIntroTryAgainLater");
            yield return new WaitForSeconds(1f);
        }
        // end checking

        unfreezeDialogue();
    }

    /// <summary>
    /// Types the disconnection message.
    /// </summary>
    public IEnumerator TypeDisconnectedMessage()
    {
        freezeDialogue();
        TypeSystemLine("TerminalIntroPartnerDisconnected");
        yield return new WaitForSeconds(0.1f);
        unfreezeDialogue();
    }

    /// <summary>
    /// Displays the player line and plays the message sent sound.
    /// </summary>
    /// <param name="line">reply dialogue line.</param>
    public void TypePlayerLine(string line)
    {
        string prefix = "<" + TranslationTools.GetTextString("NpcNameJay") + "> ";
        DisplayLine(prefix + line, PickColor("player"));
        MessageSentSFXActionlist.Interact();
    }

    /// <summary>
    /// Types the npc line with a delay based on a given line id.
    /// </summary>
    /// <param name="lineId"> Line id to type </param>
    public IEnumerator TypeNpcLine(int lineId)
    {
        freezeDialogue();
        string full_line = npcLines(lineId);

        foreach (string line in System.Text.RegularExpressions.Regex.Split(full_line, "\n"))
        {
            yield return new WaitForSeconds(0.11f * line.Length); // delay between messages
            MessageReceivedSFXActionlist.Interact();
            DisplayLine(npcName + line, PickColor("npc"));
        }
        unfreezeDialogue();
    }

    // types player's keyboard stuff something like real chat
    public System.Collections.IEnumerator KeyboardType(int lineId)
    {
        freezeDialogue();
        string full_line = playerLines(lineId);

        foreach (string line in System.Text.RegularExpressions.Regex.Split(full_line, "\n"))
        {
            GameObject inputLine = GameObject.Find("KeyboardTextInput");
            inputLine.transform.GetComponent<Typewriter>().enabled = false;
            Text inputText = (Text)inputLine.transform.GetComponent("Text");
            inputText.text = line;
            AC.LocalVariables.SetBooleanValue(22, true);    // globalTypeStartVara = true
            StartTypingSFXActionlist.Interact();
            inputLine.transform.GetComponent<Typewriter>().enabled = true;
            while (!inputLine.transform.GetComponent<Typewriter>().hasFinished)
            {
                yield return new WaitForSeconds(0.05f);
            }
            AC.LocalVariables.SetBooleanValue(22, false);   // globalTypeStartVara = false
            TypePlayerLine(line);
        }
        unfreezeDialogue();
    }

    /// <summary>
    /// Freeze all dialog interactions with "Interactions Disabled by function/trigger"
    /// Variable: globalIntActVar 7
    /// </summary>
    public void freezeDialogue()
    {
        AC.LocalVariables.SetBooleanValue(7, true);
    }

    /// <summary>
    /// Unfreeze all dialog interactions with "Interactions Enabled by function/trigger"
    /// Variable: globalIntActVar 7
    /// </summary>
    public void unfreezeDialogue()
    {
        AC.LocalVariables.SetBooleanValue(7, false);
    }

    /// <summary>
    /// Displays a line of text with a specified color at the next available line.
    /// </summary>
    /// <param name="line">The text to be displayed</param>
    /// <param name="color">The color of the text</param>
    public void DisplayLine(string line, Color color)
    {
        ClearKeyboardBuffer();
        GameObject objectText = GameObject.Find("TextLine" + currentLine);
        Text textField = (Text)objectText.transform.GetComponent("Text");
        textField.color = color;
        textField.text = line;

        if (currentLine < (numberOfLines - 1))
        {
            currentLine += 1;
        }
        else
        {
            ScrollScreen();
        }
    }

    /// <summary>
    /// Picks the color based on the type of text.
    /// </summary>
    /// <param name="type">The type of the text.</param>
    public Color PickColor(string type)
    {
        Color color = systemColor;
        switch (type)
        {
            case "player":
                color = playerColor;
                break;
            case "npc":
                color = npcColor;
                break;
            case "system":
                color = systemColor;
                break;
        }

        return color;
    }

    /// <summary>
    /// Scrolls the screen down by one line
    /// </summary>
    public void ScrollScreen()
    {
        // copy the text and color of each next line into the current one
        for (int i = 0; i < numberOfLines - 1; i++)
        {
            GameObject objectOne = GameObject.Find("TextLine" + i);
            GameObject objectTwo = GameObject.Find("TextLine" + (i + 1));
            Text textFieldTwo = (Text)objectTwo.transform.GetComponent("Text");
            Text textFieldOne = (Text)objectOne.transform.GetComponent("Text");
            textFieldOne.text = textFieldTwo.text;
            textFieldOne.color = textFieldTwo.color;
        }
        ((Text)GameObject.Find("TextLine" + (numberOfLines - 1)).transform.GetComponent("Text")).text = string.Empty;
    }

    /// <summary>
    /// NPC talking lines code definition with translation locker consideration in the end
    /// </summary>
    /// <param name="lineId">ID of line</param>
    /// <returns>translated line</returns>
    public string npcLines(int lineId)
    {
        string[] npcLines = new string[50];

        // Sam
        npcLines[00] = "NPCSamHiThereDialogueLine";
        npcLines[01] = "NPCSamNotMuchImAtWorkDialogueLine";
        npcLines[02] = "NPCSamInADesignerDrugstoreDialogueLine";
        npcLines[03] = "NPCSamIJustHadToDealWithOneTodayDialogueLine";
        npcLines[04] = "NPCSamNoItsJustMyWorkIDontLikeDialogueLine";
        npcLines[05] = "NPCSamSorryButIReallyHaveToGoNowDialogueLine";
        npcLines[06] = "NPCSamYeahSometimesDialogueLine";
        npcLines[07] = "NPCSamImNotSureIwantToTellYouThisNowDialogueLine";
        npcLines[08] = "NPCSamSorryButIHaveToGoNowDialogueLine";
        npcLines[09] = "NPCSamIWasJustCheckingYourProfileDialogueLine";
        npcLines[10] = "NPCSamYesIAmButIDontWantToTalkAboutMyWorkDialogueLine";
        npcLines[11] = "NPCSamImSorryToHearDialogueLine";
        npcLines[12] = "NPCSamNoImMarriedDialogueLine";
        npcLines[13] = "NPCSamIGuessYoureRightDialogueLine";
        npcLines[14] = "NPCSamMyBossIsMyWifeDialogueLine";
        npcLines[15] = "NPCSamYesSheIsDialogueLine";
        npcLines[16] = "NPCSamDubstepDialogueLine";
        npcLines[17] = "NPCSamThatsNotFunnyDialogueLine";
        npcLines[18] = "NPCSamNevermindDialogueLine";
        npcLines[19] = "NPCSamWhyNotDialogueLine";
        npcLines[20] = "NPCSamDefinitelyDialogueLine";
        npcLines[21] = "NPCSamINeedToDoThisDialogueLine";
        npcLines[22] = "NPCSamICantWaitToMeetYouDialogueLine";
        npcLines[23] = "NPCSamIDontCareTooDialogueLine";
        npcLines[24] = "NPCSamMeetAtMyHomeAddressDialogueLine";
        npcLines[25] = "NPCSamTomorrowAt11DialogueLine";
        npcLines[26] = "NPCSamSorryICantTalkNowDialogueLine";

        // Naty
        npcLines[27] = "NPCNathyHelloImNathyDialogueLine";
        npcLines[37] = "NPCNathyIsThatYourRealNameDialogueLine";
        npcLines[38] = "NPCNathyISeeTellMeMoureAboutYourselfDialogueLine";

        // Max
        npcLines[28] = "NPCMaxHelloSweetHeartDialogueLine";
        npcLines[29] = "NPCMaxYesMyBodyIsTheBestWorkDialogueLine";
        npcLines[30] = "NPCMaxAtMyGrandmothersHouseDialogueLine";
        npcLines[31] = "NPCMaxHeyILostMyNumberDialogueLine";

        // Jim
        npcLines[32] = "NPCJimHiJayDialogueLine";
        npcLines[33] = "NPCJimWhatNathanWhatAreYouDoingDialogueLine";
        npcLines[34] = "NPCJimAhahahSureDialogueLine";
        npcLines[35] = "NPCJimOfCourseCheersDialogueLine";

        // Myo
        npcLines[36] = "NPCMyoGoodMorningHandsomeDialogueLine";

        if (lineId <= 26)
        {
            npcName = "<" + TranslationTools.GetTextString("NpcNameSam") + "> ";
        }
        if (lineId == 27 || lineId == 37 || lineId == 38) {
            npcName = "<" + TranslationTools.GetTextString("NpcNameNaty") + "> ";
        }
        if ((lineId > 27) && (lineId <= 31))
        {
            npcName = "<" + TranslationTools.GetTextString("NpcNameMax") + "> ";
        }
        if ((lineId > 31) && (lineId <= 35))
        {
            npcName = "<" + TranslationTools.GetTextString("NpcNameJim") + "> ";
        }
        if (lineId == 36) {
            npcName = "<" + TranslationTools.GetTextString("NpcNameMyo") + "> ";
        }

        if (!string.IsNullOrEmpty(npcLines[lineId]))
        {
            return TranslationTools.GetTextString(npcLines[lineId]);
        }
        else
        {
            return "Npc: undefined line";
        }
    }
    public string playerLines(int lineId)
    {
        string[] playerLines = new string[50];

        // Sam (P)

        playerLines[0] = "PlayerSamConv0HiDialogueOption";
        playerLines[1] = "PlayerSamConv1WhatsupDialogueOption";
        playerLines[2] = "PlayerSamConv2WhereDoYouWorkDialogueOption";
        playerLines[3] = "PlayerSamConv3SoYouDealWithAVRJunkiesDialogueOption";
        playerLines[4] = "PlayerSamConv4SorryButIDontReallyKnowMuchAboutThisDialogueOption";
        playerLines[5] = "PlayerSamConv5AreYouIntoThisKindOfStuffDialogueOption";
        playerLines[6] = "PlayerSamConv6IsItADangerousWorkDialogueOption";
        playerLines[7] = "PlayerSamConv7WeirdEverydayJobDialogueOption";
        playerLines[8] = "PlayerSamConv8MaybeICouldJoinYouNowDialogueOption";
        playerLines[9] = "PlayerSamConv9OkLetsTalkAboutSomethingElseDialogueOption";
        playerLines[10] = "PlayerSamConv10IWouldLoveToGiveItAtryDialogueOption";
        playerLines[11] = "PlayerSamConv11HeyButYouAreStillOnlineDialogueOption";
        playerLines[12] = "PlayerSamConv12ImSorryIVeJustCreatedMyProfileDialogueOption";
        playerLines[13] = "PlayerSamConv13YesIHadABandButNowItsOverDialogueOption";
        playerLines[14] = "PlayerSamConv14YesIHadABandWhatKindOfMusicDoYouListenToDialogueOption";
        playerLines[15] = "PlayerSamConv15SeriouslyITWasAlreadyDeadIn2013DialogueOption";
        playerLines[16] = "PlayerSamConv16IAmSorryAboutTheDubstepJokeDialogueOption";
        playerLines[17] = "PlayerSamConv17IWasAboutToSayDialogueOption";
        playerLines[18] = "PlayerSamConv18LetsMakeAGoodUseOfThisSiteDialogueOption";
        playerLines[19] = "PlayerSamConv19ListenIWasThinkingMaybeYouWantDialogueOption";
        playerLines[20] = "PlayerSamConv20DoYouWantToMeetDialogueOption";
        playerLines[21] = "PlayerSamConv21AreYouSureArentYouMarriedDialogueOption";
        playerLines[22] = "PlayerSamConv22IHaveTheFeelingDialogueOption";
        playerLines[23] = "PlayerSamConv23WhereDoYouWantToMeetDialogueOption";
        playerLines[24] = "PlayerSamConv24WhyAreYouSingleDialogueOption";
        playerLines[25] = "PlayerSamConv25HowCanYouFeelItDialogueOption";
        playerLines[26] = "PlayerSamConv26IGuessThatsWhyWeAreOnThisDialogueOption";
        playerLines[27] = "PlayerSamConv27GeezSheMustBeVeryBossyDialogueOption";
        playerLines[28] = "PlayerSamConv28OkMeetThereTomorrow";
        playerLines[29] = "PlayerSamConv29IDontRememberWhereWeHaveToMeet";
        playerLines[30] = "PlayerSamConv30IHaveTheFeelingThisisWrongButIDontCare";

        // Naty (P)

        playerLines[31] = "PlayerNatyConv0HelloDialogueOption";
        playerLines[42] = "PlayerNatyConv0ImNathanDialogueOption";
        playerLines[43] = "PlayerNatyConv0YesNotReallyDialogueOption";
        playerLines[44] = "PlayerNatyConv0SorryIHaveToGoDialogueOption";

        // Max (P)

        playerLines[32] = "PlayerMaxConv0HelloDialogueOption";
        playerLines[33] = "PlayerMaxConv1NiceAbsDialogueOption";
        playerLines[34] = "PlayerMaxConv2WhereDiDyouTakeDialogueOption";

        // Jim (P)

        playerLines[35] = "PlayerJimConv0HeyJimDialogueOption";
        playerLines[36] = "PlayerJimConv1ItsMeNathanDialogueOption";
        playerLines[37] = "PlayerJimConv2NathanAskedToCheckDialogueOption";
        playerLines[38] = "PlayerJimConv3IBorrowedTheCardDialogueOption";
        playerLines[39] = "PlayerJimConv4IHaveToGoDialogueOption";

        // Myo (P)

        playerLines[40] = "PlayerMyoConv0HiDialogueLine";
        playerLines[41] = "PlayerMyoConv1AreYouInterestedDialogueLine";

        if (!string.IsNullOrEmpty(playerLines[lineId]))
        {
            return TranslationTools.GetTextString(playerLines[lineId]);
        }
        else
        {
            return "Player: undefined line";
        }
    }

    /// <summary>
    /// Displays each line of the translated system text.
    /// </summary>
    public void TypeSystemLine(string dialogueOptionName)
    {
        string dialogueOption = TranslationTools.GetTextString(dialogueOptionName);
        string[] splittedDialogueOption = System.Text.RegularExpressions.Regex.Split(dialogueOption, "\n");
        for (int i=0; i< splittedDialogueOption.Length; i++)
        {
            dialogueOption = splittedDialogueOption[i];
            if (MessageReceivedSFXActionlist != null)
                MessageReceivedSFXActionlist.Interact();
            DisplayLine(dialogueOption, PickColor("system"));
        }
    }
}
