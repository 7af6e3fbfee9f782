/*
 * Drives the banking terminal's four canvases and its cash withdrawals. The show, hide and
 * coroutine methods are all private, so they are reached only by name from outside this class.
 * Labels are filled through TranslationTools, which finds them with GameObject.Find, so each
 * canvas is activated before its text is set. Withdrawals share state through AC variables. Global
 * integer 27 is shown as the balance and reduced by each withdrawal, global integer 28 is
 * increased by it, and local integer 8 accumulates the amount withdrawn. Local booleans 9 and 7
 * record the result and mark a withdrawal in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AC;

public class TerminalBankingCanvasManager : MonoBehaviour
{
    public GameObject crashedCanvas;
    public GameObject workingCanvas;
    public GameObject cardScannerCanvas;
    public GameObject datingCardScannerCanvas;

    private void TurnOnCrashedCanvas() {
        crashedCanvas.SetActive(true);
    }

    private void TurnOffCrashedCanvas() {
        crashedCanvas.SetActive(false);
    }

    private void TurnOnWorkingCanvas() {
        // Activation comes first because GameObject.Find, used by DisplayRemainingMoney and the
        // label lookups, only finds active objects.
        workingCanvas.SetActive(true);
        DisplayRemainingMoney();
        TranslationTools.TranslateLabel("BankingTitleLine0", "BankingTerminal8WithdrawMoneyDialogueLine");
        string text = TranslationTools.GetTextString("BankingTerminal0SelectAmtDialogueLine");
        UpdateStatusDisplay(text);
        TranslationTools.TranslateLabel("SecurelySignedInLine0", "BankingTerminal9SecurelySignedInDialogueLine");
        TranslationTools.TranslateLabel("HomeLine0", "BankingTerminal10HomeDialogueLine");
        TranslationTools.TranslateLabel("BankingLine0", "BankingTerminal11BankingDialogueLine");
        TranslationTools.TranslateLabel("LogoutLine0", "BankingTerminal12LogoutDialogueLine");
    }

    private void TurnOnCardScannerCanvas() {
        cardScannerCanvas.SetActive(true);        
        TranslationTools.TranslateLabel("CardScannerLine0", "BankingTerminal6CreditCardPleaseHoldScanningDialogueLine");
        TranslationTools.TranslateLabel("CardScannerLine1", "BankingTerminal7CreditCardFrontOfTheScreenDialogueLine");
    }

    private void TurnOffCardScannerCanvas() {
        cardScannerCanvas.SetActive(false);
    }

    private void TurnOnDatingCardScannerCanvas() {
        datingCardScannerCanvas.SetActive(true);
        TranslationTools.TranslateLabel("DatingCardScannerLine0", "BankingTerminal6CreditCardPleaseHoldScanningDialogueLine");
        TranslationTools.TranslateLabel("DatingCardScannerLine1", "BankingTerminal7CreditCardFrontOfTheScreenDialogueLine");
    }

    private void TurnOffDatingCardScannerCanvas() {
        datingCardScannerCanvas.SetActive(false);
    }

    private void TurnOffWorkingCanvas() {
        workingCanvas.SetActive(false);
    }

    /// <summary>
    /// Hides all four canvases whatever their current state.
    /// </summary>
    private void TurnOffEverything() {
        TurnOffCrashedCanvas();
        TurnOffWorkingCanvas();
        TurnOffCardScannerCanvas();
        TurnOffDatingCardScannerCanvas();
    }

    /// <summary>
    /// After a 0.5 s pause, blinks the scanning text twice (0.5 s on, 0.5 s off), taking 2.5 s in
    /// all and ending blank. CardScannerLine2 must be active when it starts.
    /// </summary>
    private IEnumerator ReadCard() {
        GameObject line = GameObject.Find("CardScannerLine2");
        Text lineText = (Text)line.transform.GetComponent("Text");
        yield return new WaitForSeconds(0.5f);
        string scanningText = TranslationTools.GetTextString("BankingTerminal1ScanningDialogueLine");
        for(var x = 0;x < 2;x = x+1)
        {
            lineText.text = scanningText;
            yield return new WaitForSeconds(0.5f);
            lineText.text = string.Empty;
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Same blink as ReadCard on the dating scanner's line, except the text is fetched before the
    /// first pause.
    /// </summary>
    private IEnumerator ReadDatingCard() {
        GameObject line = GameObject.Find("DatingCardScannerLine2");
        Text lineText = (Text)line.transform.GetComponent("Text");        
        string scanningText = TranslationTools.GetTextString("BankingTerminal1ScanningDialogueLine");
        yield return new WaitForSeconds(0.5f);
        for(var x = 0;x < 2;x = x+1)
        {
            lineText.text = scanningText;
            yield return new WaitForSeconds(0.5f);
            lineText.text = string.Empty;
            yield return new WaitForSeconds(0.5f);
        }
    }

    private void DisplayRemainingMoney() {
        int remaining = GlobalVariables.GetIntegerValue(27);
        GameObject bankingLine = GameObject.Find("BankingTitleLine1");
        Text lineText = (Text)bankingLine.transform.GetComponent("Text");
        string balanceLabel = TranslationTools.GetTextString("BankingTerminal2CurrentBalanceDialogueLine");
        // A balance of 120 shows as the balance label followed by "120,00 C".
        lineText.text = balanceLabel + " " + remaining.ToString() + ",00 C";
    }

    /// <summary>
    /// Choice 0, 1 and 2 give 50, 40 and 10; any other choice leaves moneyValue at 0 and still runs
    /// the withdrawal path. The limit compares the total withdrawn before this request with 80. A
    /// total of 80 plus choice 0 is accepted and reaches 130, while a total of 90 is refused.
    /// </summary>
    private IEnumerator ShowWithdrawed(int choice)
    {
        int moneyValue = 0;
        // Local boolean 7 stays true for the whole two seconds of waits and is cleared only when
        // the coroutine reaches its end.
        freezeDialogue();
        switch(choice)
        {
            case 0:
            moneyValue = 50;
            break;
            case 1:
            moneyValue = 40;
            break;
            case 2:
            moneyValue = 10;
            break;
        }

        string statusText = TranslationTools.GetTextString("BankingTerminal3WaitDialogueLine");
        UpdateStatusDisplay(statusText);
        int remainingMoney = GlobalVariables.GetIntegerValue(27);
        int withDrawnMoney = LocalVariables.GetIntegerValue(8);

        if(withDrawnMoney > 80) {
            yield return new WaitForSeconds(1f);
            statusText = TranslationTools.GetTextString("BankingTerminal4MaxReached");
            UpdateStatusDisplay(statusText);
            DisplayRemainingMoney();
            // Local boolean 9 is false when the limit refused the withdrawal.
            LocalVariables.SetBooleanValue(9, false);
            yield return new WaitForSeconds(1f);
        } else {
            int currentCash = GlobalVariables.GetIntegerValue(28);
            // Cash, running total and balance are all written before the first wait, so the new
            // values exist before the status text changes.
            currentCash = currentCash + moneyValue;
            GlobalVariables.SetIntegerValue(28, currentCash);
            withDrawnMoney = withDrawnMoney + moneyValue;
            LocalVariables.SetIntegerValue(8, withDrawnMoney);
            remainingMoney = remainingMoney - moneyValue;
            GlobalVariables.SetIntegerValue(27, remainingMoney);
            // Local boolean 9 is true when the withdrawal went through.
            LocalVariables.SetBooleanValue(9, true);
            yield return new WaitForSeconds(1f);
            statusText = TranslationTools.GetTextString("BankingTerminal5Ready");
            UpdateStatusDisplay(statusText);
            DisplayRemainingMoney();
            yield return new WaitForSeconds(1f);
        }
        unfreezeDialogue();
    }

    private void UpdateStatusDisplay(string msg) {        
        // CreditLine0 must be active for this lookup to find it.
        GameObject creditLine0 = GameObject.Find("CreditLine0");
        Text lineText = (Text)creditLine0.transform.GetComponent("Text");
        lineText.text = msg;
    }

    private void freezeDialogue() {
        LocalVariables.SetBooleanValue(7, true);
    }

    private void unfreezeDialogue() {
        LocalVariables.SetBooleanValue(7, false);
    }
}
