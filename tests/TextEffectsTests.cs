/*
 * Checks the text-effect components against the host's frame clock and language switches. It
 * covers fading, rising credits, intro text scrolling left, and a logo subtitle shown only for
 * some languages. It also covers control-mapper panels and popups translated by labels under fixed
 * object paths, plus fonts, font sizes and grid cells chosen per language, and per-character
 * widths. TextAt builds object paths on demand. Translator fills every speech asset with its own
 * field name, so a translated label can be recognised by that name.
 */
using AC;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextEffectsTests : EngineTest
{
	/// <summary>
	/// lineID defaults to -1; the logo test passes 3 so translations can be attached to that ID.
	/// </summary>
	static ActionListAsset SpeechAsset(string text, int lineID = -1)
	{
		var asset = ScriptableObject.CreateInstance<ActionListAsset>();
		asset.actions.Add(new ActionSpeech { messageText = text, lineID = lineID });
		return asset;
	}

	// Text at path under root, each part made when missing
	static Text TextAt(GameObject root, string path)
	{
		Transform node = root.transform;
		foreach (string part in path.Split('/'))
		{
			Transform child = node.Find(part);
			// SetParent with false keeps the new node's local position, rotation and scale as made
			// instead of adjusting them to the parent.
			if (child == null) (child = new GameObject(part).transform).SetParent(node, false);
			node = child;
		}
		// An existing Text is reused, so looking up the same path again returns the same label a
		// component has already written.
		return node.GetComponent<Text>() ?? node.gameObject.AddComponent<Text>();
	}

	/// <summary>
	/// Used for the two scroller components, whose tests read transform.localPosition.
	/// </summary>
	static T MakeWithRect<T>(string name) where T : Component
	{
		var component = Make<T>(name);
		component.gameObject.AddComponent<RectTransform>();
		return component;
	}

	/// <summary>
	/// The step after SetLanguage gives components one frame under the new language before the
	/// asserts.
	/// </summary>
	static void SwitchLanguage(int language) { Options.SetLanguage(language); EngineHost.Step(); }

	[Fact]
	public void FaderShowsCodeByAndFades()
	{
		// Line "CodeBy" has ID 5 and "Kod" as its language-1 text, so after switching to 1, FadeIn
		// writes "Kod" at once.
		Line("CodeBy", "Code", 5, "Kod");
		var f = Make<TextFader>("Fader");
		var t = f.gameObject.AddComponent<Text>();
		SwitchLanguage(1);
		f.SetTransparent();
		f.SendMessage("FadeIn", 1);
		Assert.Equal("Kod", t.text);
		EngineHost.RunSeconds(0.25f);
		// Alpha is near half after 0.25 s and full by 0.55 s, so the fade-in takes about half a
		// second; the fade-out likewise reaches 0 within 0.55 s.
		Assert.InRange(t.color.a, 0.4f, 0.6f);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(1f, t.color.a);
		f.SendMessage("FadeOut");
		EngineHost.RunSeconds(0.55f);
		Assert.Equal(0f, t.color.a);
	}

	[Fact]
	public void EndingCreditsRiseFromBottom()
	{
		Label("CreditsText");
		Line("CreditsDialogueLine", "Thanks", 4, "Merci");
		Options.SetLanguage(1);
		var s = MakeWithRect<EndingCreditsScroller>("Credits");
		s.AutoStart = true;
		s.speed = 25;
		EngineHost.Flush();
		Assert.Equal("Merci", GameObject.Find("CreditsText").GetComponent<Text>().text);
		// Before any time passes, the credits already show the language-1 text and start at y
		// -195.
		Assert.Equal(-195f, s.transform.localPosition.y);
		// At speed 25 for one second in 0.04 s frames the text rises 25 units, from -195 to -170.
		// After StopScrolling, another second leaves it there.
		EngineHost.RunSeconds(1f, 0.04f);
		Assert.Equal(-170f, s.transform.localPosition.y, 3);
		s.StopScrolling();
		EngineHost.RunSeconds(1f, 0.04f);
		Assert.Equal(-170f, s.transform.localPosition.y, 3);
	}

	[Fact]
	public void CrackIntroTextScrollsLeft()
	{
		var s = MakeWithRect<TextMeshScroller>("Scroller");
		var t = s.gameObject.AddComponent<Text>();
		// The registered line's object becomes CrackIntroText. At speed 60, one second after
		// StartFx the scroller has moved 60 units left and shows "Salut".
		s.CrackIntroText = Line("Intro", "Hi", 7, "Salut").gameObject;
		s.speed = 60;
		SwitchLanguage(1);
		s.gameObject.SendMessage("StartFx");
		EngineHost.RunSeconds(1f);
		Assert.Equal("Salut", t.text);
		Assert.Equal(-60f, s.transform.localPosition.x, 2);
	}

	[Fact]
	public void LogoSubtitleShowsOnHoverInEasternLanguages()
	{
		var c = Make<LogoSubtitleCanvas>("Sub");
		var t = c.gameObject.AddComponent<Text>();
		c.LogoColor = Color.red;
		c.LogoSubtitleActionList = SpeechAsset("Logo", 3);
		KickStarter.runtimeLanguages.AddTranslation(3, 8, "L8");
		KickStarter.runtimeLanguages.AddTranslation(3, 9, "L9");
		var h = Make<LogoSubtitleHoverEnabler>("Logo");
		h.LogoSubtitle = c.gameObject;
		var clear = new Color(0, 0, 0, 0);
		// In language 8 the subtitle stays transparent until the pointer enters. Hovering then
		// gives LogoColor and the language-8 text, and switching to 9 updates the text. Switching
		// to 2 hides it, and pointer exit hides it again even in 9.
		SwitchLanguage(8);
		Assert.Equal(clear, t.color);
		h.OnPointerEnter(null);
		EngineHost.Step();
		Assert.Equal(Color.red, t.color);
		Assert.Equal("L8", t.text);
		SwitchLanguage(9);
		Assert.Equal("L9", t.text);
		SwitchLanguage(2);
		Assert.Equal(clear, t.color);
		SwitchLanguage(9);
		h.OnPointerExit(null);
		EngineHost.Step();
		Assert.Equal(clear, t.color);
	}

	/// <summary>
	/// Every ActionListAsset field gets a speech asset whose text is the field's name, so each
	/// translated label reads as the field it came from, such as "ButtonDoneLabel".
	/// </summary>
	static ControlMapperTranslator Translator()
	{
		var translator = Make<ControlMapperTranslator>("InterfaceTranslator");
		foreach (var field in typeof(ControlMapperTranslator).GetFields())
			if (field.FieldType == typeof(ActionListAsset)) field.SetValue(translator, SpeechAsset(field.Name));
		return translator;
	}

	// Popup content: title, message, then buttons with a text child
	static Text[] Popup(ControlMapperTranslator translator, GameObject content, params string[] texts)
	{
		// Clears earlier popup children so each call leaves only the new title, message and
		// buttons.
		foreach (Transform child in content.transform) Object.DestroyImmediate(child.gameObject);
		var labels = new Text[texts.Length];
		for (int i = 0; i < texts.Length; i++)
			(labels[i] = TextAt(content, i < 2 ? "T" + i : "B" + i + "/L")).text = texts[i];
		translator.ChangePopUpState();
		EngineHost.RunFrames(2);
		return labels;
	}

	static string[] Texts(Text[] labels) { return System.Array.ConvertAll(labels, label => label.text); }

	[Fact]
	public void ControlMapperPanelAndPopupsAreTranslated()
	{
		var tr = Translator();
		var cm = new GameObject("ControlMapper");
		foreach (var n in new[] { "DoneButton", "RestoreDefaultsButton", "AssignedControllersGroup", "RemoveButton", "CalibrateButton", "AssignControllerButton", "ActionsHeader", "ControllerHeader" })
			TextAt(cm, "Canvas/Main/" + n + "/L");
		var cl = TextAt(cm, "Canvas/Main/ControllerLabel");
		var rows = new Text[25];
		for (int i = 0; i < 25; i++) rows[i] = TextAt(cm, "Canvas/Main/ActionLabelColumn/R" + i);
		TextAt(cm, "Canvas/Main2");
		EngineHost.Step();

		tr.TranslateMainPanel();
		// Opening the popup state before any popup objects exist must not log an exception, and
		// PopupState reads 1 afterwards.
		tr.ChangePopUpState();
		EngineHost.RunFrames(2);
		Assert.Equal(1, tr.PopupState);
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
		TextAt(cm, "Canvas/Popup/Bg");
		var content = TextAt(cm, "Canvas/Popup/Content").gameObject;
		// Main-panel labels take the names of their translator fields, including action rows 0, 7
		// and 24 of the 25 rows.
		Assert.Equal("ButtonDoneLabel", TextAt(cm, "Canvas/Main/DoneButton/L").text);
		Assert.Equal("LabelControllerLabel", cl.text);
		Assert.Equal("LabelMoveHorizontalLabel", rows[0].text);
		Assert.Equal("LabelMoveCursorRightLabel", rows[7].text);
		Assert.Equal("LabelAVRHeadsetLabel", rows[24].text);

		// A two-text popup is only a title and a message; the title "Move Up" maps to the move-up
		// action label.
		Assert.Equal(new[] { "LabelMoveUpLabel", "PopupLabelNowPressAButtonLabel" },
			Texts(Popup(tr, content, "Move Up", "Now press a button")));
		Assert.Equal(new[] { "PopupLabelAssignmentConflictLabel", "PopupLabelInputAlreadyInUseLabel", "PopupLabelButtonReplaceLabel", "PopupLabelButtonCancelLabel" },
			Texts(Popup(tr, content, "Assignment Conflict", "in use", "Replace", "Cancel")));
		Assert.Equal(new[] { "PopupLabelRestoreDefaultsTitleLabel", "PopupLabelRestoreDefaultsTextLabel", "PopupLabellButtonYesLabel", "PopupLabellButtonNoLabel" },
			Texts(Popup(tr, content, "Restore Defaults", "Sure?", "Yes", "No")));
		// In the five-text popup the message "msg" is left as it was, while the title and all
		// three buttons are translated.
		Assert.Equal(new[] { "LabelMoveLeftLabel", "msg", "PopupLabelButtonRemoveLabel", "PopupLabelButtonReplaceLabel", "PopupLabelButtonCancelLabel" },
			Texts(Popup(tr, content, "Move Left", "msg", "Remove", "Replace", "Cancel")));
		// After the four popups PopupState is back to 0.
		Assert.Equal(0, tr.PopupState);
	}

	[Fact]
	public void CalibrationWindowAndPopupsAreTranslated()
	{
		var tr = Translator();
		var cm = new GameObject("ControlMapper");
		var w = TextAt(cm, "Canvas/CalibrationWindow").gameObject;
		string b = "Content/InnerContent/", g = b + "WindowButtonGroup/";
		// Ten labels sit in the calibration window; the toggle's Box text is expected to stay
		// empty.
		var texts = new[] { TextAt(w, "Title Text"), TextAt(w, "DeadzoneSlider/L"), TextAt(w, "ZeroSlider/L"), TextAt(w, "SensitivitySlider/L"),
			TextAt(w, "InvertToggle/Box"), TextAt(w, "InvertToggle/L"), TextAt(w, b + "RightGroup/ButtonGroup/CalibrateButton/Text"),
			TextAt(w, g + "DoneButton/Text"), TextAt(w, g + "CancelButton/Text"), TextAt(w, g + "DefaultButton/Text") };
		var sig = Make<CalibrationConsoleSignaler>("Signaler");
		// The signaler starts disabled: the window labels are still translated, but the popup
		// title set below stays as written until the signaler is enabled.
		sig.enabled = false;
		tr.ChangePopUpState();
		EngineHost.RunFrames(2);
		Assert.Equal(new[] { "CalibrationWindow_TitleLabel", "CalibrationWindow_DeadZoneLabel", "CalibrationWindow_ZeroLabel",
			"CalibrationWindow_SensitivityLabel", "", "CalibrationWindow_InvertLabel", "CalibrationWindow_CalibrateLabel",
			"CalibrationWindow_DoneLabel", "CalibrationWindow_CancelLabel", "CalibrationWindow_DefaultLabel" }, Texts(texts));

		var pop = TextAt(cm, "Canvas/Window").gameObject;
		TextAt(pop, "Bg");
		var title = TextAt(pop, "Box/Title");
		var msg = TextAt(pop, "Box/Msg");
		title.text = "Calibrate Zero";
		EngineHost.Step();
		Assert.Equal("Calibrate Zero", title.text);
		sig.enabled = true;
		EngineHost.Step();
		Assert.Equal("CalibrationWindowPopup_CalibrateZeroTitleLabel", title.text);
		Assert.Equal("CalibrationWindowPopup_CalibrateZeroMessageLabel", msg.text);
		pop.SetActive(false); EngineHost.Step(); pop.SetActive(true); title.text = "Calibrate Zero"; EngineHost.Step();
		Assert.Equal("CalibrationWindowPopup_CalibrateZeroTitleLabel", title.text); // closed before the range popup: the next zero popup is translated too
		// Switching the title to the range popup replaces the message with the range label.
		title.text = "Calibrate Range";
		EngineHost.Step();
		Assert.Equal("CalibrationWindowPopup_CalibrateRangeMessageLabel", msg.text);

		// After one step with the disabler enabled, disabling it leaves no active object named
		// ControlMapper.
		var d = Make<ControlMapperDisabler>("Disabler");
		EngineHost.Step();
		d.enabled = false;
		EngineHost.Step();
		Assert.Null(GameObject.Find("ControlMapper"));
	}

	[Fact]
	public void FontsFollowLanguage()
	{
		var t = Label("Label");
		var fs = t.gameObject.AddComponent<FontSwitcher>();
		fs.DefaultFont = new Font(); fs.ChineseFont = new Font(); fs.JapaneseFont = new Font();
		var sz = t.gameObject.AddComponent<LanguageFontSizeSwitcher>();
		sz.ChineseFontSize = 20; sz.JapaneseFontSize = 22;
		// ForceOnGUI is set. Languages 8, 9 and 7 pick the Chinese, Japanese and default fonts,
		// and language 8 also gives the Chinese size 20.
		fs.ForceOnGUI = true;
		SwitchLanguage(8);
		Assert.Same(fs.ChineseFont, t.font);
		Assert.Equal(20, t.fontSize);
		SwitchLanguage(9);
		Assert.Same(fs.JapaneseFont, t.font);
		SwitchLanguage(7);
		Assert.Same(fs.DefaultFont, t.font);
		// The size switcher applies language 9 once the object is disabled, enabled and stepped,
		// giving the Japanese size 22.
		Options.SetLanguage(9);
		t.gameObject.SetActive(false); t.gameObject.SetActive(true);
		EngineHost.Step();
		Assert.Equal(22, t.fontSize);
	}

	[Fact]
	public void EasternAlternativeMirrorsTmpText()
	{
		var tmp = Make<TMP_Text>("Speech");
		tmp.text = "Hello"; tmp.color = Color.red;
		// The alternative Text is made under the TMP object.
		var t = Label("Alt", tmp.gameObject);
		t.gameObject.AddComponent<FontSwitcher>().JapaneseFont = new Font();
		t.gameObject.AddComponent<EasternFontAlternative>();
		// In Japanese the Text copies the TMP text and colour, the TMP colour becomes fully
		// transparent, and a font is set. Later TMP text changes are copied on the next step.
		SwitchLanguage(9);
		Assert.Equal("Hello", t.text);
		Assert.Equal(Color.red, t.color);
		Assert.Equal(0f, tmp.color.a);
		Assert.NotNull(t.font);
		tmp.text = "Bye";
		EngineHost.Step();
		Assert.Equal("Bye", t.text);
	}

	[Fact]
	public void CellSpacingFollowsLanguage()
	{
		var chat = Make<GridLayoutGroup>("Chat");
		chat.gameObject.AddComponent<ChatDynamicCellSpacing>();
		var conv = Make<GridLayoutGroup>("Conv");
		conv.gameObject.AddComponent<ConversationMenuDynamicCellSpacing>();
		// In language 9 the chat cell height is 6.8, and the conversation cell height is 8.3 with
		// -1.89 vertical spacing. Language 8, applied on re-enable, gives 6.45, 6.51 and zero
		// spacing, with widths unchanged.
		SwitchLanguage(9);
		Assert.Equal(new Vector2(186.54f, 6.8f), chat.cellSize);
		Assert.Equal(new Vector2(100f, 8.3f), conv.cellSize);
		Assert.Equal(new Vector2(0f, -1.89f), conv.spacing);
		Options.SetLanguage(8);
		foreach (var g in new[] { chat, conv }) { g.gameObject.SetActive(false); g.gameObject.SetActive(true); }
		EngineHost.Step();
		Assert.Equal(new Vector2(186.54f, 6.45f), chat.cellSize);
		Assert.Equal(new Vector2(100f, 6.51f), conv.cellSize);
		Assert.Equal(Vector2.zero, conv.spacing);
	}

	[Fact]
	public void CharWidthsAndLanguageSwitcherOnlyLogs()
	{
		var w = Make<CharsetWidth>("Charset");
		Assert.Equal(new[] { 4, 4, 12, 12, 8 }, System.Array.ConvertAll("I1MWa".ToCharArray(), w.GetCharWidth));
		// SetLanguage with 3 leaves the language at 0 and only writes the ID to the log.
		Make<LanguageSwitcher>("Lang").gameObject.SendMessage("SetLanguage", 3);
		Assert.Equal(0, Options.GetLanguage());
		Assert.Contains(EngineHost.Log, l => l.Contains("language ID: 3"));
	}
}
