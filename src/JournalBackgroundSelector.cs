/*
 * On enable, styles the journal for the active player. The object named "The Player (Jay)" gets
 * the "journal_jay" animation and JayColor, and any other player gets "journal_nathan" and
 * NathanColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class JournalBackgroundSelector : MonoBehaviour
{
	public GameObject JournalText;
	public Color NathanColor;
	public Color JayColor;
	
	public GameObject NextEntryButton;
	public GameObject PreviousEntryButton;
	public GameObject ExitButton;
	
    void OnEnable()
	{
		string activePlayerName = AC.KickStarter.player.gameObject.name;
		
		if (activePlayerName == "The Player (Jay)")
		{
			transform.GetComponent<Animator>().Play("journal_jay");
			
			//Change color
			JournalText.transform.GetComponent<Text>().color = JayColor;
			// The same colour tints the journal text and the Image on the next, previous and exit
			// buttons, so all four always match.
			NextEntryButton.transform.GetComponent<Image>().color = JayColor;
			PreviousEntryButton.transform.GetComponent<Image>().color = JayColor;
			ExitButton.transform.GetComponent<Image>().color = JayColor;
		}
		else //Nathan is the default character
		{
			transform.GetComponent<Animator>().Play("journal_nathan");
			
			JournalText.transform.GetComponent<Text>().color = NathanColor;
			NextEntryButton.transform.GetComponent<Image>().color = NathanColor;
			PreviousEntryButton.transform.GetComponent<Image>().color = NathanColor;
			ExitButton.transform.GetComponent<Image>().color = NathanColor;
		}
	}
}
