/*
 * Checks the menu and screen managers that translate labels found by name. Each test registers
 * label objects and dialogue lines, each line with an English "en" text and a language-1 "de"
 * text. It then switches language, calls a manager's enable or translate method, and compares
 * label texts with the expected strings. TranslationTools is checked directly first. The other
 * tests also cover canvas activation, status colours, paged titles, avatars and variable-driven
 * text.
 */
using System.Collections.Generic;
using AC;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TranslatedScreensTests : EngineTest
{
	/// <summary>
	/// Running line ID, raised for each newly registered option so every option gets its own ID.
	/// </summary>
	int id;
	/// <summary>
	/// Labels by name, each either a UI Text or a TMP text, read back through TextOf.
	/// </summary>
	readonly Dictionary<string, Component> labels = new Dictionary<string, Component>();

	// label/option pairs; option text "en X", language 1 "de X"
	void Scene(GameObject parent, bool tmp, params string[] pairs)
	{
		for (int i = 0; i < pairs.Length; i += 2)
		{
			labels[pairs[i]] = tmp ? Make<TMP_Text>(pairs[i], parent) : Label(pairs[i], parent);
			// An option whose object already exists is not registered again, so a label can pair
			// with a line made earlier. For example, "LogoutDialogueLine" is made with label x and
			// later reused for LogoutLabel.
			if (GameObject.Find(pairs[i + 1]) == null) Line(pairs[i + 1], "en " + pairs[i + 1], ++id, "de " + pairs[i + 1]);
		}
	}

	/// <summary>
	/// Text labels are read directly; any other label is cast to TMP_Text.
	/// </summary>
	string TextOf(string label) { return labels[label] is Text text ? text.text : ((TMP_Text)labels[label]).text; }
	/// <summary>
	/// Canvases start inactive unless on is true, so the enable methods can be seen switching them
	/// on.
	/// </summary>
	static GameObject Canvas(string name, bool on = false) { var canvas = new GameObject(name); canvas.SetActive(on); return canvas; }
	static void SwitchToGerman() { Options.SetLanguage(1); }

	[Fact]
	public void TranslationToolsReadsFirstSpeechLineByLanguage()
	{
		Scene(null, false, "A", "ALine");
		Scene(null, true, "B", "BLine");
		Line("Untranslated", "plain", 99);
		var asset = ScriptableObject.CreateInstance<ActionListAsset>();
		asset.actions.Add(new ActionSpeech { messageText = "hi", lineID = 50 });
		KickStarter.runtimeLanguages.AddTranslation(50, 1, "hallo");

		TranslationTools.TranslateLabel("A", "ALine");
		Assert.Equal("en ALine", TextOf("A"));
		// The asset's speech reads "hi" in English and its line-50 translation "hallo" in German.
		Assert.Equal("hi", TranslationTools.GetTranslatedStringFromActionListAsset(asset));
		SwitchToGerman();
		TranslationTools.TranslateLabel("A", "ALine");
		TranslationTools.TranslateLabel("B", "BLine", true);
		Assert.Equal("de ALine", TextOf("A"));
		Assert.Equal("de BLine", TextOf("B"));
		Assert.Equal("plain", TranslationTools.GetTextString("Untranslated"));
		Assert.Equal("hallo", TranslationTools.GetTranslatedStringFromActionListAsset(asset));
		// An unknown name gives an empty string and logs that name; an existing DialogueOption
		// with no text also gives "".
		Assert.Equal("", TranslationTools.GetTextString("Nope"));
		Assert.Contains(EngineHost.Log, l => l.Contains("Nope"));
		Make<DialogueOption>("Empty");
		Assert.Equal("", TranslationTools.GetTextString("Empty"));
	}

	[Fact]
	public void MainMenuTranslatesItsLabels()
	{
		string[] p = { "StartJourney", "LoadJourney", "Preferences", "Language", "Quit" };
		foreach (string s in p) Scene(null, false, s + "Label", s + "DialogueLine");
		var m = Make<MainMenuCanvasManager>("M");
		m.TranslateLabels();
		foreach (string s in p) Assert.Equal("en " + s + "DialogueLine", TextOf(s + "Label"));
		SwitchToGerman();
		// TranslateLabels works both when called directly and when sent by name as a message.
		m.gameObject.SendMessage("TranslateLabels");
		foreach (string s in p) Assert.Equal("de " + s + "DialogueLine", TextOf(s + "Label"));
	}

	[Fact]
	public void AIMenuShowsCanvasesAndStatus()
	{
		var m = Make<AIMenuCanvasManager>("AI");
		m.LoginCanvas = Canvas("Login");
		m.MainMenuCanvas = Canvas("Main", true);
		m.OpenColor = Color.green; m.ClosedColor = Color.red;
		Scene(m.LoginCanvas, true, "IdentificationNumberLabel", "IdentificationDialogueLine");
		Scene(m.MainMenuCanvas, true, "DoorControlLabel", "DoorControlDialogueLine", "BridgeLabel", "BridgeDialogueLine",
			"LabLabel", "LabDialogueLine", "ServerLabel", "ServerDialogueLine", "ServerStatusLabel", "StatusErrorDialogueLine",
			"BridgeStatusLabel", "StatusOpenDialogueLine", "LabStatusLabel", "StatusCloseDialogueLine", "GpuTypeLabel", "GpuType_PrimaryGpuDialogueLine");
		// The two other GPU lines exist only as options, paired with throwaway labels x and y.
		Scene(null, false, "x", "GpuType_SecondaryGpuDialogueLine", "y", "GpuType_UnavailableDialogueLine");
		SwitchToGerman();
		// EnableLogin shows only the login canvas. EnableMainMenu swaps the canvases and
		// translates the server label and its error status.
		m.EnableLogin();
		Assert.True(m.LoginCanvas.activeSelf); Assert.False(m.MainMenuCanvas.activeSelf);
		Assert.Equal("de IdentificationDialogueLine", TextOf("IdentificationNumberLabel"));
		m.EnableMainMenu();
		Assert.False(m.LoginCanvas.activeSelf); Assert.True(m.MainMenuCanvas.activeSelf);
		Assert.Equal("de ServerDialogueLine", TextOf("ServerLabel"));
		Assert.Equal("de StatusErrorDialogueLine", TextOf("ServerStatusLabel"));
		// Open statuses use OpenColor with the open text, and closed ones use ClosedColor with the
		// close text; a later opposite call replaces both.
		m.StatusBridgeOpen(); m.StatusLabClose();
		Assert.Equal("de StatusOpenDialogueLine", TextOf("BridgeStatusLabel"));
		Assert.Equal(Color.green, ((Graphic)labels["BridgeStatusLabel"]).color);
		Assert.Equal("de StatusCloseDialogueLine", TextOf("LabStatusLabel"));
		Assert.Equal(Color.red, ((Graphic)labels["LabStatusLabel"]).color);
		m.StatusBridgeClose(); m.StatusLabOpen();
		Assert.Equal(Color.red, ((Graphic)labels["BridgeStatusLabel"]).color);
		Assert.Equal("de StatusOpenDialogueLine", TextOf("LabStatusLabel"));
		string[] g = { "PrimaryGpu", "SecondaryGpu", "Unavailable" };
		// TranslateGpuLabel maps 0, 1 and 2 to the primary, secondary and unavailable lines.
		for (int i = 0; i < 3; i++)
		{
			m.TranslateGpuLabel(i);
			Assert.Equal("de GpuType_" + g[i] + "DialogueLine", TextOf("GpuTypeLabel"));
		}
	}

	[Fact]
	public void BBSTranslatesRowGroups()
	{
		for (int i = 0; i < 6; i++) Scene(null, false, "Row" + i + "Text", "BBSTextDialogueOptionRow" + i);
		var m = Make<BBSCanvasManager>("BBS");
		SwitchToGerman();
		// TranslateMiddle fills only rows 2 to 4 and leaves rows 0, 1 and 5 empty; TranslateTop
		// and TranslateBottom together fill the rest.
		m.TranslateMiddle();
		for (int i = 0; i < 6; i++) Assert.Equal(i >= 2 && i <= 4 ? "de BBSTextDialogueOptionRow" + i : "", TextOf("Row" + i + "Text"));
		m.TranslateTop(); m.TranslateBottom();
		for (int i = 0; i < 6; i++) Assert.Equal("de BBSTextDialogueOptionRow" + i, TextOf("Row" + i + "Text"));
	}

	[Fact]
	public void CreditsShowInLanguage()
	{
		var c = Make<CreditsCanvasController>("CC");
		c.CreditsCanvas = Canvas("Credits");
		Scene(c.CreditsCanvas, false, "CreditsText", "Credits_ValranorDialogueLine");
		Scene(null, false, "a", "Credits_LanratoDialogueLine", "b", "Credits_BELSADEXDialogueLine", "c", "CreditsTextDialogueLine");
		SwitchToGerman();
		// Each Display method turns on the credits canvas and writes its own line into the single
		// CreditsText label.
		c.DisplayValranor();
		Assert.True(c.CreditsCanvas.activeSelf);
		Assert.Equal("de Credits_ValranorDialogueLine", TextOf("CreditsText"));
		c.DisplayLanrato();
		Assert.Equal("de Credits_LanratoDialogueLine", TextOf("CreditsText"));
		c.DisplayBELSADEX();
		Assert.Equal("de Credits_BELSADEXDialogueLine", TextOf("CreditsText"));
		c.TurnOffCanvas();
		Assert.False(c.CreditsCanvas.activeSelf);
		// A CreditsCanvasManager added to the canvas writes CreditsTextDialogueLine on the step
		// after the canvas is switched back on.
		c.CreditsCanvas.AddComponent<CreditsCanvasManager>();
		c.CreditsCanvas.SetActive(true);
		EngineHost.Step();
		Assert.Equal("de CreditsTextDialogueLine", TextOf("CreditsText"));
	}

	[Fact]
	public void TattooShowsLogoutLabelOnlyWhenPresent()
	{
		var m = Make<TattooCanvasManager>("T");
		m.MainMenuCanvas = Canvas("Main");
		m.LogoutCanvas = Canvas("Logout");
		Scene(m.MainMenuCanvas, true, "CurrentlyDrawingLabel", "CurrentlyDrawingDialogueLine", "ChangeDrawingLabel", "ChangeDrawingDialogueLine");
		Scene(null, false, "x", "LogoutDialogueLine");
		// The logout label does not exist yet. EnableMainMenu still translates the main labels and
		// logs nothing naming LogoutLabel.
		m.EnableMainMenu();
		Assert.Equal("en ChangeDrawingDialogueLine", TextOf("ChangeDrawingLabel"));
		Assert.DoesNotContain(EngineHost.Log, l => l.Contains("LogoutLabel"));
		Scene(m.LogoutCanvas, true, "LogoutLabel", "LogoutDialogueLine");
		SwitchToGerman();
		// DisableAllCanvas and EnableAllCanvas switch both canvases together, and enabling
		// translates every label present, here in German.
		m.DisableAllCanvas();
		Assert.False(m.MainMenuCanvas.activeSelf || m.LogoutCanvas.activeSelf);
		m.EnableAllCanvas();
		Assert.True(m.MainMenuCanvas.activeSelf && m.LogoutCanvas.activeSelf);
		Assert.Equal("de CurrentlyDrawingDialogueLine", TextOf("CurrentlyDrawingLabel"));
		Assert.Equal("de LogoutDialogueLine", TextOf("LogoutLabel"));
	}

	[Fact]
	public void WhoreMachineSwitchesMenus()
	{
		var m = Make<WhoreMachineCanvasManager>("W");
		Scene(null, true, "UploadLabel", "UploadDialogueLine", "CancelLabel", "CancelDialogueLine",
			"ReadyLabel", "ReadyDialogueLine", "PleaseConnectLabel", "PleaseConnectDialogueLine");
		m.ReadyLabel = labels["ReadyLabel"].gameObject;
		m.PleaseConnectLabel = labels["PleaseConnectLabel"].gameObject;
		// ReadyLabel starts hidden. ShowMainMenu shows it, hides the connect label and translates
		// both. ShowUploadMenu hides it again and translates the connect label.
		m.ReadyLabel.SetActive(false);
		SwitchToGerman();
		m.ShowMainMenu();
		Assert.True(m.ReadyLabel.activeSelf); Assert.False(m.PleaseConnectLabel.activeSelf);
		Assert.Equal("de ReadyDialogueLine", TextOf("ReadyLabel"));
		Assert.Equal("de CancelDialogueLine", TextOf("CancelLabel"));
		m.ShowUploadMenu();
		Assert.False(m.ReadyLabel.activeSelf);
		Assert.Equal("de PleaseConnectDialogueLine", TextOf("PleaseConnectLabel"));
	}

	[Fact]
	public void TerminalMenusShowAndTranslate()
	{
		// German is chosen before any manager exists, so each enable call translates in German
		// straight away.
		SwitchToGerman();
		var mm = Make<TerminalMainMenuCanvasManager>("TM");
		mm.MainMenuCanvas = Canvas("MC");
		string[] t = { "Money", "Support", "News", "Concerts", "Shop", "Travel", "Dating", "Maps", "Movie", "TouristInfo", "Food", "Email" };
		// Twelve topic labels plus the topic prompt are each paired with their own line.
		foreach (string s in t) Scene(mm.MainMenuCanvas, false, "MainMenu" + s + "Label", "MainMenuLabel" + s + "DialogueLine");
		Scene(mm.MainMenuCanvas, false, "MainMenuPleaseSelectYourTopicLabel", "MainMenuLabelSelectYourTopicDialogueLine");
		mm.EnableMainMenu();
		foreach (string s in t) Assert.Equal("de MainMenuLabel" + s + "DialogueLine", TextOf("MainMenu" + s + "Label"));
		Assert.Equal("de MainMenuLabelSelectYourTopicDialogueLine", TextOf("MainMenuPleaseSelectYourTopicLabel"));
		mm.DisableMainMenu();
		Assert.False(mm.MainMenuCanvas.activeSelf);

		var c = Make<TerminalConcertsMenuCanvasManager>("TC");
		c.ConcertsMenuCanvas = Canvas("CC");
		Scene(c.ConcertsMenuCanvas, false, "ConcertsEventsArtistsVenues", "ConcertsEventsArtistsVenuesDialogueLine", "ConcertsLogout", "ConcertsLogoutDialogueLine");
		c.EnableConcertsMenu();
		Assert.Equal("de ConcertsEventsArtistsVenuesDialogueLine", TextOf("ConcertsEventsArtistsVenues"));
		Assert.Equal("de ConcertsLogoutDialogueLine", TextOf("ConcertsLogout"));
		c.DisableConcertsMenu();
		Assert.False(c.ConcertsMenuCanvas.activeSelf);

		var mv = Make<TerminalMoviesMenuCanvasManager>("TV");
		mv.MoviesMenuCanvas = Canvas("VC");
		Scene(mv.MoviesMenuCanvas, false, "MoviesLogout", "MoviesLogoutDialogueLine");
		mv.EnableMoviesMenu();
		Assert.Equal("de MoviesLogoutDialogueLine", TextOf("MoviesLogout"));
		mv.DisableMoviesMenu();
		Assert.False(mv.MoviesMenuCanvas.activeSelf);

		var pz = Make<TerminalPizzaMenuCanvasManager>("TP");
		pz.PizzaMenuCanvas = Canvas("PC");
		Scene(pz.PizzaMenuCanvas, false, "PizzaSaltySalmonLabel", "PizzaMenuPizzaSaltySalmonDialogueLine", "PizzaCaptainLabel", "PizzaMenuPizzaCaptainDialgoueLine",
			"PizzaPickyGourmetLabel", "PizzaMenuPizzaPickyGourmetDialogueLine", "PizzaSolidSalamiLabel", "PizzaMenuSolidSalamiDialogueLine",
			"PizzaMadDogLabel", "PizzaMenuMadDogDialogueLine", "PizzaTropicalHeatLabel", "PizzaMenuTropicalHeatDialogueLine", "PizzaLogoutLabel", "PizzaMenuLogoutDialogueLine");
		pz.EnablePizzaMenu();
		Assert.Equal("de PizzaMenuPizzaCaptainDialgoueLine", TextOf("PizzaCaptainLabel"));
		Assert.Equal("de PizzaMenuLogoutDialogueLine", TextOf("PizzaLogoutLabel"));
		pz.DisablePizzaMenu();
		Assert.False(pz.PizzaMenuCanvas.activeSelf);
	}

	[Fact]
	public void NewsMenuShowsPageTitles()
	{
		var m = Make<TerminalNewsMenuCanvasManager>("TN");
		m.NewsMenuCanvas = Canvas("NC");
		Scene(m.NewsMenuCanvas, false, "News1Title", "NewsTitle1DialogueLine", "News2Title", "NewsTitle2DialogueLine",
			"News3Title", "NewsTitle3DialogueLine", "NewsLogout", "NewsLogoutDialogueLine");
		// Titles 4 to 9 are registered directly with IDs 104 to 109 and texts "en N" and "de N".
		for (int i = 4; i < 10; i++) Line("NewsTitle" + i + "DialogueLine", "en " + i, 100 + i, "de " + i);
		SwitchToGerman();
		LocalVariables.SetIntegerValue(25, 1);
		m.EnableNewsMenu();
		Assert.True(m.NewsMenuCanvas.activeSelf);
		Assert.Equal("de NewsTitle3DialogueLine", TextOf("News3Title"));
		Assert.Equal("de NewsLogoutDialogueLine", TextOf("NewsLogout"));
		for (int pg = 2; pg <= 3; pg++)
		{
			LocalVariables.SetIntegerValue(25, pg);
			// Page pg shows lines pg*3-2 to pg*3, so page 2 gives 4, 5 and 6, and page 3 gives 7,
			// 8 and 9.
			m.TranslatePage();
			for (int k = 1; k <= 3; k++) Assert.Equal("de " + (pg * 3 - 3 + k), TextOf("News" + k + "Title"));
		}
		m.DisableNewsMenu();
		Assert.False(m.NewsMenuCanvas.activeSelf);
	}

	[Fact]
	public void ChatHandlerTogglesAndSetsAvatar()
	{
		var h = Make<ChatCanvasHandler>("Chat");
		h.menu = Canvas("Menu");
		h.DatingMenuCanvas = Canvas("Dating");
		h.avatarImage = Make<Image>("Avatar");
		var sprites = new Sprite[16];
		// The sixteen fields avatar0 to avatar15 are set by reflection, and SetAvatar with index i
		// must show that same sprite.
		for (int i = 0; i < 16; i++) typeof(ChatCanvasHandler).GetField("avatar" + i).SetValue(h, sprites[i] = new Sprite("a" + i));
		Scene(h.DatingMenuCanvas, false, "DatingLogout", "DatingLogoutDialogueLine");
		Scene(h.menu, false, "PrintLabel", "DatingPrintDialogueLine");
		SwitchToGerman();
		h.TurnOnDatingMenu();
		Assert.Equal("de DatingLogoutDialogueLine", TextOf("DatingLogout"));
		// TurnOnChat opens the menu canvas and translates PrintLabel. TurnOffChat and
		// TurnOffDatingMenu later hide both canvases.
		h.gameObject.SendMessage("TurnOnChat");
		Assert.True(h.menu.activeSelf);
		Assert.Equal("de DatingPrintDialogueLine", TextOf("PrintLabel"));
		for (int i = 0; i < 16; i++)
		{
			h.gameObject.SendMessage("SetAvatar", i);
			Assert.Same(sprites[i], h.avatarImage.sprite);
		}
		h.gameObject.SendMessage("TurnOffChat");
		h.TurnOffDatingMenu();
		Assert.False(h.menu.activeSelf || h.DatingMenuCanvas.activeSelf);
	}

	[Fact]
	public void MazeRiddleNumberWords()
	{
		var m = Make<MazeRiddleNumbers>("Maze");
		// The option name includes " (3)". With true the word is capitalised, so "three" becomes
		// "Three" and "drei" becomes "Drei"; 4 has no option and gives "".
		Line("IcelandRandomNumberDialogueOption (3)", "three", 7, "drei");
		Assert.Equal("Three", m.GetNumberString(3, true));
		Assert.Equal("", m.GetNumberString(4, true));
		SwitchToGerman();
		Assert.Equal("Drei", m.GetNumberString(3, true));
		Assert.Equal("drei", m.GetNumberString(3));
	}

	[Fact]
	public void CutsceneMessageShowsGlobalString56()
	{
		var w = Make<CutsceneMessageWriter>("W");
		w.textElement = Label("Msg").gameObject;
		// Global string 56 holds "Go", and "Los" for language 1; SetElementText writes the value
		// for the current language.
		GlobalVariables.SetStringValue(56, "Go");
		GlobalVariables.GetVariable(56).SetStringValue("Los", 1);
		w.gameObject.SendMessage("SetElementText");
		Assert.Equal("Go", w.textElement.GetComponent<Text>().text);
		SwitchToGerman();
		w.gameObject.SendMessage("SetElementText");
		Assert.Equal("Los", w.textElement.GetComponent<Text>().text);
	}

	[Fact]
	public void GameBuildSignShownOnlyWithBool86()
	{
		GlobalVariables.SetStringValue(84, "build 7");
		var off = Label("Off");
		off.gameObject.AddComponent<GameBuildSign>();
		// Without global boolean 86 the sign disables its Text. The second sign, made after 86 is
		// set, stays enabled and shows global string 84.
		EngineHost.Step();
		Assert.False(off.enabled);
		GlobalVariables.SetBooleanValue(86, true);
		var on = Label("On");
		on.gameObject.AddComponent<GameBuildSign>();
		EngineHost.Step();
		Assert.True(on.enabled);
		Assert.Equal("build 7", on.text);
	}
}
