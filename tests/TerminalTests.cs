/*
 * Drives three terminal screens through the host's simulated clock: chat, pizza checkout and
 * banking. It checks the text rows, variables and sound-effect counters each screen leaves behind.
 * Each test first builds the labels a screen looks up by name and registers the dialogue lines it
 * reads. It then sends messages by name and advances time in measured slices, so each assertion
 * falls inside a known window.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TerminalTests : EngineTest
{

	/// <summary>
	/// Wraps one counting action in a list and hands the action back through the out parameter, so
	/// a test can compare its count after a screen plays that list. The chat test passes the same
	/// list for all three effects, so one counter covers all of them.
	/// </summary>
	static ActionList SoundEffectList(out CountingAction counter) { var list = Make<ActionList>("Sfx"); list.actions.Add(counter = new CountingAction()); return list; }

	static Text FindText(string name) { return GameObject.Find(name).GetComponent<Text>(); }

	/// <summary>
	/// Builds thirteen rows, TextLine0 to TextLine12, each with the given tag, plus a keyboard
	/// input label carrying a Typewriter, then steps the host once. The prefix keeps pizza rows
	/// apart from chat rows.
	/// </summary>
	static void Screen(string prefix, string tag)
	{
		for (int i = 0; i < 13; i++) Label(prefix + "TextLine" + i).tag = tag;
		Label(prefix + "KeyboardTextInput").gameObject.AddComponent<Typewriter>();
		EngineHost.Step();
	}

	[Fact]
	public void ChatTypesIntroNpcAndPlayerLinesAndScrolls()
	{
		Screen("", "ChatTextLine");
		var c = Make<ChatEventListener>("Chat");
		c.StartTypingSFXActionlist = c.MessageSentSFXActionlist = c.MessageReceivedSFXActionlist = SoundEffectList(out var n);
		// The intro text spans two rows, so "Chat" is expected on TextLine1.
		Line("TerminalIntroInitChatSystem", "Init\nChat");
		Line("TerminalIntroYourPartnerIsOnline", "On");
		Line("NpcNameSam", "Sam"); Line("NPCSamHiThereDialogueLine", "Hi");
		Line("NpcNameJay", "Jay"); Line("PlayerSamConv0HiDialogueOption", "Hey");
		c.ClearScreen();
		c.SendMessage("TypeIntroMessage", 1);
		// Local boolean 7 is set as soon as the intro starts and is off again within seven
		// seconds.
		Assert.True(LocalVariables.GetBooleanValue(7));
		EngineHost.RunSeconds(7);
		Assert.False(LocalVariables.GetBooleanValue(7));
		Assert.Equal("Chat", FindText("TextLine1").text);
		Assert.Equal("On", FindText("TextLine4").text);
		// The NPC line appears between 0.2 s and 0.3 s after TypeNpcLine: the row is still empty
		// at 0.2 s and reads "<Sam> Hi" by 0.3 s.
		c.SendMessage("TypeNpcLine", 0);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal("", FindText("TextLine6").text);
		EngineHost.RunSeconds(0.1f);
		Assert.Equal("<Sam> Hi", FindText("TextLine6").text);
		// After 0.06 s local boolean 22 is on and the input box already starts with the first
		// letter of "Hey". Half a second later the box is empty, local 22 is off, and the sent
		// line sits on TextLine7 in magenta with the player name.
		c.SendMessage("KeyboardType", 0);
		EngineHost.RunSeconds(0.06f);
		Assert.True(LocalVariables.GetBooleanValue(22));
		Assert.StartsWith("H", FindText("KeyboardTextInput").text);
		EngineHost.RunSeconds(0.5f);
		Assert.False(LocalVariables.GetBooleanValue(22));
		Assert.Equal("", FindText("KeyboardTextInput").text);
		Assert.Equal("<Jay> Hey", FindText("TextLine7").text);
		Assert.Equal(Color.magenta, FindText("TextLine7").color);
		// Six more lines overflow the thirteen rows, so the tail "5" and "6" is expected just
		// above an empty last row.
		Line("X", "1\n2\n3\n4\n5\n6");
		c.TypeSystemLine("X");
		Assert.Equal(new[] { "5", "6", "" }, new[] { FindText("TextLine10").text, FindText("TextLine11").text, FindText("TextLine12").text });
		// Indexes 40 and 45 have no registered line, so each list returns its fallback text.
		Assert.Equal("Npc: undefined line", c.npcLines(40));
		Assert.Equal("Player: undefined line", c.playerLines(45));
		// The loop repeats clear-and-type rounds up to 200 times and passes as soon as one round
		// puts option 8's text "R8" on TextLine2.
		Line("TerminalIntroRandomIntroDialogueOption8", "R8");
		bool typed = false;
		for (int i = 0; i < 200 && !typed; i++)
		{
			c.ClearScreen();
			c.SendMessage("TypeIntroMessage", 0);
			EngineHost.RunSeconds(7);
			typed = FindText("TextLine2").text == "R8";
		}
		Assert.True(typed);
	}

	[Fact]
	public void PizzaThanksNamesPizzaAndAddressAndTypesAddress()
	{
		Screen("Pizza", "PizzaCheckoutTextLine");
		var p = Make<PizzaCheckoutEventListener>("Pizza");
		p.StartTypingSFXActionlist = SoundEffectList(out var typing);
		p.MessageReceivedSFXActionlist = SoundEffectList(out var got);
		Line("PizzaTerminal4PizzaChoiceDialogueLine", "Pizza:");
		Line("PizzaTerminal5DeliveryAddressDialogueLine", "To:");
		Line("PizzaTerminalAddressDowntown", "Down");
		Line("PizzaTerminalAddressHome", "Home");
		// Local strings 19 and 20 hold the pizza name and the stored address. With global boolean
		// 10 set, the thank-you message shows "To: Down" rather than the Road string.
		LocalVariables.SetStringValue(19, "Tuna");
		LocalVariables.SetStringValue(20, "Road");
		GlobalVariables.SetBooleanValue(10, true);
		p.SendMessage("TypeThankYouMessage");
		EngineHost.RunSeconds(10);
		Assert.Equal("Pizza: Tuna", FindText("PizzaTextLine2").text);
		Assert.Equal("To: Down", FindText("PizzaTextLine3").text);
		// Five received-message sounds play during the ten seconds, and local boolean 7 is off
		// once the message is done.
		Assert.Equal(5, got.count);
		Assert.False(LocalVariables.GetBooleanValue(7));
		// Typing on the pizza screen writes the Home address to PizzaTextLine5 and plays the
		// start-typing list exactly once.
		p.SendMessage("KeyboardType", 0);
		EngineHost.RunSeconds(0.06f);
		Assert.True(LocalVariables.GetBooleanValue(22));
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("Home", FindText("PizzaTextLine5").text);
		Assert.Equal(1, typing.count);
		// The already-placed message shows the stored local string 20, so row 10 reads "To: Road".
		p.SendMessage("TypeOrderAlreadyPlacedMessage");
		EngineHost.RunSeconds(8);
		Assert.Equal("To: Road", FindText("PizzaTextLine10").text);
		// With no NPC lines registered, the fallback text appears only after about three seconds:
		// the row is still empty at 2.9 s and filled by 3.1 s.
		p.SendMessage("TypeNpcLine", 0);
		EngineHost.RunSeconds(2.9f);
		Assert.Equal("", FindText("PizzaTextLine11").text);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal("No NPC lines defined", FindText("PizzaTextLine11").text);
		p.TypeSystemLine("Full", true); // the last row is written, then the screen scrolls
		Assert.Equal(new[] { "Full", "" }, new[] { FindText("PizzaTextLine11").text, FindText("PizzaTextLine12").text });
	}

	[Fact]
	public void BankingWithdrawsUpToTheLimitAndScansCard()
	{
		// Both canvases and the three named labels are set up before TurnOnWorkingCanvas reads
		// global integer 27.
		var m = Make<TerminalBankingCanvasManager>("Bank");
		m.workingCanvas = new GameObject("W");
		m.cardScannerCanvas = new GameObject("S");
		foreach (string s in new[] { "BankingTitleLine1", "CreditLine0", "CardScannerLine2" }) Label(s);
		Line("BankingTerminal2CurrentBalanceDialogueLine", "Balance");
		Line("BankingTerminal5Ready", "Ready");
		Line("BankingTerminal4MaxReached", "Max");
		Line("BankingTerminal1ScanningDialogueLine", "Scan");
		GlobalVariables.SetIntegerValue(27, 100);
		m.SendMessage("TurnOnWorkingCanvas");
		// The balance is printed with two decimals, a comma separator and a C suffix, so 100
		// becomes "100,00 C".
		Assert.Equal("Balance 100,00 C", FindText("BankingTitleLine1").text);
		// Each withdrawal sets local boolean 7 and gets 2.1 s to finish. Starting from 100, the
		// three withdrawals end with 10 left in global 27 and 90 in both global 28 and local 8.
		// Local boolean 9 is off and "Max" shows on CreditLine0.
		foreach (int i in new[] { 0, 1, 2 })
		{
			m.SendMessage("ShowWithdrawed", i);
			Assert.True(LocalVariables.GetBooleanValue(7));
			EngineHost.RunSeconds(2.1f);
		}
		Assert.Equal(new[] { 10, 90, 90 }, new[] { GlobalVariables.GetIntegerValue(27), GlobalVariables.GetIntegerValue(28), LocalVariables.GetIntegerValue(8) });
		Assert.False(LocalVariables.GetBooleanValue(9));
		Assert.Equal("Max", FindText("CreditLine0").text);
		Assert.Equal("Balance 10,00 C", FindText("BankingTitleLine1").text);
		m.SendMessage("ReadCard");
		int blinks = 0;
		// Counts changes from empty to "Scan" over 200 steps, so the scanner line must blink
		// exactly twice and end blank.
		for (int f = 0; f < 200; f++)
		{
			string was = FindText("CardScannerLine2").text;
			EngineHost.Step();
			if (was == "" && FindText("CardScannerLine2").text == "Scan") blinks++;
		}
		Assert.Equal(2, blinks);
		Assert.Equal("", FindText("CardScannerLine2").text);
	}
}
