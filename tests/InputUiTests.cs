/*
 * Exercises the game's input and UI helper components against a simulated engine host. Each test
 * builds GameObjects and menus, feeds keyboard, mouse and Rewired input, advances frames with
 * Step, and then checks counters, selection, colours, offsets and menu state. The helpers at the
 * top create assets, lists and buttons whose runs or clicks increment a CountingAction, so a test
 * can count how often a component fired each hook. Tests that check joypad behaviour set Direct
 * movement first, and some then switch to PointAndClick to check the reverse path.
 */
using System.Collections.Generic;
using AC;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Make and Label are called unqualified and are not defined here, so they come from the EngineTest
/// base.
/// </summary>
public class InputUiTests : EngineTest
{
	/// <summary>
	/// Returns a new asset holding one CountingAction and hands that action back, so the test reads
	/// counter.count to see how many times the asset ran.
	/// </summary>
	static ActionListAsset CountingAsset(out CountingAction counter) { var asset = ScriptableObject.CreateInstance<ActionListAsset>(); asset.actions.Add(counter = new CountingAction()); return asset; }
	/// <summary>
	/// Same as CountingAsset but for a scene ActionList subtype such as ActionList or Cutscene,
	/// created by name through Make.
	/// </summary>
	static T CountingList<T>(string name, out CountingAction counter) where T : ActionList { var list = Make<T>(name); list.actions.Add(counter = new CountingAction()); return list; }
	/// <summary>
	/// Here the onClick listener increments the counter rather than an action list, so count is the
	/// number of clicks. The lambda captures the local clicks because an out parameter cannot be
	/// captured in a lambda.
	/// </summary>
	static Button CountingButton(string name, out CountingAction counter, GameObject parent = null) { var button = Make<Button>(name, parent); var clicks = counter = new CountingAction(); button.onClick.AddListener(() => clicks.count++); return button; }
	static void Direct() { KickStarter.settingsManager.movementMethod = MovementMethod.Direct; }
	/// <summary>
	/// Rewired player 0, used to set axes and buttons on the Rewired side of input.
	/// </summary>
	static Rewired.Player FirstPlayer { get { return ReInput.players.GetPlayer(0); } }
	static void Step(int frames = 1) { EngineHost.RunFrames(frames); }
	/// <summary>
	/// Assigns the new EventSystem as current, so es.currentSelectedGameObject reflects selections
	/// made through EventSystem.current.
	/// </summary>
	static EventSystem MakeEventSystem() { return EventSystem.current = Make<EventSystem>("ES"); }
	/// <summary>
	/// Adds the menu to PlayerMenus.menus so it is among the menus the engine holds.
	/// </summary>
	static Menu AddMenu(string title, params MenuElement[] elements) { var menu = new Menu(title, elements); PlayerMenus.menus.Add(menu); return menu; }
	/// <summary>
	/// Converts to Color32 so Assert.Equal compares byte channels instead of float components.
	/// </summary>
	static Color32 GraphicColor(Graphic graphic) { return graphic.color; }

	[Fact]
	public void HotswapSwitchesOnOtherDevice()
	{
		// The test expects EnableMouse to fire on mouse input while the controller method is set,
		// and EnableJoystick to fire on Rewired input under the mouse method.
		var h = Make<HotswapInputMethod>("h");
		h.EnableMouse = CountingAsset(out var m); h.EnableJoystick = CountingAsset(out var j);
		KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
		Step();
		Assert.Equal(0, m.count);
		Input.SetAxis("MouseAxis1", 1); Step();
		Assert.Equal(1, m.count);
		KickStarter.settingsManager.inputMethod = InputMethod.MouseAndKeyboard;
		// A cursor axis of 0.4 alone leaves the joystick count at 0. The next two frames, with 0.5
		// and then a Journal press, are expected to bring it to 2.
		FirstPlayer.SetAxis("Cursor Horizontal", .4f); Step();
		Assert.Equal(0, j.count);
		FirstPlayer.SetAxis("Cursor Horizontal", .5f); Step();
		FirstPlayer.SetAxis("Cursor Horizontal", 0); FirstPlayer.SetButtonDown("Journal", true); Step();
		Assert.Equal(2, j.count);
	}

	[Fact]
	public void PauseAndConversationForceJoypadUnderDirect()
	{
		var p = Make<PauseForceJoypadControl>("p"); p.ForceJoypadControlActionList = CountingAsset(out var h);
		var c = Make<ConversationMenuBrowse>("c"); var g = c.gameObject.AddComponent<CanvasGroup>(); c.forceDirectControlActionList = CountingAsset(out var f);
		Step(); c.SendMessage("CheckForJoypad");
		Assert.Equal(0, h.count + f.count);
		// Nothing fires until movement is Direct. The pause object is then toggled off and on so
		// it checks again on enable, and CheckForJoypad makes the conversation browser run its
		// list and stop blocking raycasts.
		Direct(); p.gameObject.SetActive(false); p.gameObject.SetActive(true); Step(); c.SendMessage("CheckForJoypad");
		Assert.Equal(1, h.count); Assert.Equal(1, f.count); Assert.False(g.blocksRaycasts);
	}

	[Fact]
	public void InteractionMenuBrowsesWithJoypad()
	{
		var es = MakeEventSystem(); Direct();
		// Look is hidden and Give has no menu element, so of the four buttons only Use and Talk
		// should be active, in button order.
		var menu = AddMenu("Interaction", new MenuElement("Use"), new MenuElement("Look") { isVisible = false }, new MenuElement("Talk"));
		var br = Make<InteractionMenuBrowse>("InteractionCanvas"); var g = br.gameObject.AddComponent<CanvasGroup>();
		var bs = new List<GameObject>(); var hits = new List<CountingAction>();
		foreach (string n in new[] { "Look", "Use", "Talk", "Give" })
		{ var b = CountingButton(n, out var h, br.gameObject); b.gameObject.AddComponent<InteractionSelectableButton>(); bs.Add(b.gameObject); hits.Add(h); }
		br.ButtonsList = bs.ToArray();
		br.forceDirectControlActionList = CountingAsset(out var fo); br.disableDirectControlActionList = CountingAsset(out var di);
		Step();
		Assert.Equal(new[] { bs[1], bs[2] }, br.ActiveButtonsList);
		// The first active button, Use, is expected to be selected on the first frame.
		Assert.Same(bs[1], es.currentSelectedGameObject);
		es.SetSelectedGameObject(bs[2]); Step();
		// InteractionA clicks the selected button, so only Talk's counter (index 2) rises.
		Input.Press("InteractionA"); Step();
		Assert.Equal(1, hits[2].count);
		// Clearing the selection is expected to restore the last selected button, Talk, on the
		// next frame.
		es.SetSelectedGameObject(null); Step();
		Assert.Same(bs[2], es.currentSelectedGameObject);
		// InteractionB is expected to close the open Interaction menu.
		menu.TurnOn(); Input.Press("InteractionB"); Step();
		Assert.False(menu.IsOn());
		br.SendMessage("CheckForJoypad");
		Assert.False(g.blocksRaycasts); Assert.Equal(1, fo.count);
		// Under PointAndClick the same check turns raycast blocking back on and runs the disable
		// list once.
		KickStarter.settingsManager.movementMethod = MovementMethod.PointAndClick;
		br.SendMessage("CheckForJoypad");
		Assert.True(g.blocksRaycasts); Assert.Equal(1, di.count);
		es.SetSelectedGameObject(bs[1]); br.gameObject.SetActive(false);
		es.SetSelectedGameObject(null); // no OnDeselect for a button on the inactive canvas
	}

	[Fact]
	public void DialogueListScrollsColoursAndResets()
	{
		var es = MakeEventSystem(); Direct();
		var cv = Make<DialogueListJoypadScroller>("DC");
		// UpButton and DownButton are names, and the buttons created next use matching names: Up,
		// Down, a refresh button and a shift-up button.
		cv.UpButton = "Up"; cv.DownButton = "Down"; cv.waitForNextScrollTime = .5f;
		CountingButton("Up", out var up); CountingButton("Down", out var dn); CountingButton("RefreshDialogueLinesButton", out var rf);
		var su = CountingButton("ShiftUpButton", out _); su.interactable = false;
		var ls = new List<DialogueLineTextHoverColor>(); var hs = new List<CountingAction>();
		for (int i = 0; i < 4; i++)
		{
			// Each option gets a child Text through Label, and that Text is what the hover colour
			// component recolours.
			var b = CountingButton("ButtonDialogueOption" + i, out var h); Label("t", b.gameObject); hs.Add(h);
			var d = b.gameObject.AddComponent<DialogueLineTextHoverColor>(); d.ParentCanvas = cv.gameObject; ls.Add(d);
		}
		cv.FirstDialogueLineButton = ls[0].gameObject; cv.LastDialogueLineButton = ls[3].gameObject;
		Text t = ls[1].GetComponentInChildren<Text>();
		// Hover sets one exact colour. Once the line is marked chosen, pointer exit sets a
		// different colour instead of the default.
		ls[1].OnPointerEnter(null);
		Assert.Equal(new Color32(35, 169, 188, 255), GraphicColor(t));
		ls[1].setChosen(true); ls[1].OnPointerExit(null);
		Assert.Equal(new Color32(115, 115, 115, 255), GraphicColor(t));
		ls[2].OnPointerEnter(null);
		// Within one frame the restorer is expected to reset the hovered line to white, click
		// refresh twice, re-enable shift-up and select the first dialogue line.
		Make<RestoreDialogueLineColours>("R"); Step();
		Assert.Equal(Color.white, ls[2].GetComponentInChildren<Text>().color);
		Assert.Equal(2, rf.count); Assert.True(su.interactable);
		Assert.Same(ls[0].gameObject, es.currentSelectedGameObject);
		// Holding the stick up for ten frames clicks Up only once. Another half second, equal to
		// waitForNextScrollTime, gives the second click.
		FirstPlayer.SetAxis("Move Vertical", 1); Step(10);
		Assert.Equal(1, up.count);
		EngineHost.RunSeconds(.5f);
		Assert.Equal(2, up.count);
		// A neutral frame ends the hold, so a down push with the last line selected clicks Down
		// straight away.
		FirstPlayer.SetAxis("Move Vertical", 0); Step(); es.SetSelectedGameObject(ls[3].gameObject); FirstPlayer.SetAxis("Move Vertical", -1); Step();
		Assert.Equal(1, dn.count);
		// InteractionA clicks the selected last option, so hs[3] counts 1.
		Input.Press("InteractionA"); Step();
		Assert.Equal(1, hs[3].count);
	}

	[Fact]
	public void InventoryScrollsByWheelAndStick()
	{
		Direct();
		// Twelve items give the inventory box enough content to scroll.
		for (int i = 0; i < 12; i++) KickStarter.runtimeInventory.Add(i);
		var box = new MenuInventoryBox("InventoryBox");
		AddMenu("Inventory", new MenuButton("Shift Left") { inventoryBoxTitle = "InventoryBox", shiftInventory = AC_ShiftInventory.ShiftPrevious }, new MenuButton("Shift Right"), box);
		var grid = Make<ShiftDownButtonDisabler>("InventoryGrid"); grid.ShiftDownButton = new GameObject("SD");
		var slot = Make<Image>("s", grid.gameObject); slot.sprite = new Sprite("Item");
		var s = Make<MousewheelInventoryScroll>("Inv"); s.gameObject.AddComponent<InventoryJoypadScroller>();
		// While the pointer is over the scroll area, wheel down takes the offset from 0 to 4 and
		// wheel up takes it back to 3. The test pins both values.
		s.OnPointerEnter(null); Input.SetAxis("Mouse ScrollWheel", -1); Step();
		Assert.Equal(4, box.offset);
		Input.SetAxis("Mouse ScrollWheel", 1); Step();
		Assert.Equal(3, box.offset);
		s.OnPointerExit(null); Input.SetAxis("Mouse ScrollWheel", 0);
		// After pointer exit and with the wheel at 0, stick down moves the offset from 3 to 7.
		FirstPlayer.SetAxis("Move Vertical", -1); Step();
		Assert.Equal(7, box.offset);
		// With the grid's slot showing EmptySlot, a new push after a neutral frame leaves the
		// offset at 7, and the disabler hides the shift-down button.
		slot.sprite = new Sprite("EmptySlot"); FirstPlayer.SetAxis("Move Vertical", 0); Step(); FirstPlayer.SetAxis("Move Vertical", -1); Step();
		Assert.Equal(7, box.offset); Assert.False(grid.ShiftDownButton.activeSelf);
		// Hovering a joypad clicker is expected to mark it selected.
		var c = Make<InventoryJoypadClicker>("c"); c.OnPointerEnter(null);
		Assert.True(c.isSelected);
	}

	[Fact]
	public void JournalAndWheelScrollersClick()
	{
		Direct();
		var j = Make<JournalJoypadScroller>("j");
		j.scrollLeftButton = CountingButton("L", out var l).gameObject; j.scrollRightButton = CountingButton("R", out var r).gameObject;
		var bk = Make<BikeMenuScrollWheelScroller>("b");
		bk.UpButton = CountingButton("U", out var u).gameObject; bk.DownButton = CountingButton("D", out var d).gameObject;
		var w = Make<ScrollWheelScroller>("w"); w.UpButton = "U2"; w.DownButton = "D2"; CountingButton("U2", out var u2); CountingButton("D2", out var d2);
		// In one frame, stick right clicks the journal's right button and wheel up clicks U2,
		// while the bike scroller's Up stays at 0 before global boolean 38 is set.
		FirstPlayer.SetAxis("Move Horizontal", 1); Input.SetAxis("Mouse ScrollWheel", 1); Step();
		Assert.Equal(new[] { 1, 0, 1 }, new[] { r.count, u.count, u2.count });
		// Once boolean 38 is set, the bike scroller also responds and clicks Down on wheel down.
		GlobalVariables.SetBooleanValue(38, true);
		FirstPlayer.SetAxis("Move Horizontal", -1); Input.SetAxis("Mouse ScrollWheel", -1); Step();
		Assert.Equal(new[] { 1, 1, 1 }, new[] { l.count, d.count, d2.count });
	}

	[Fact]
	public void MainMenuRunsItsLists()
	{
		var m = Make<MainMenuController>("m");
		m.startGameActionList = CountingList<ActionList>("a", out var a); m.loadGameActionList = CountingList<ActionList>("b", out var b);
		m.openPreferencesActionList = CountingList<ActionList>("c", out var c); m.openLanguagesActionList = CountingList<ActionList>("d", out var d);
		m.openConfirmQuitActionList = CountingList<ActionList>("e", out var e);
		// Each message is expected to run exactly one of the five lists, matching the fields
		// assigned above in order.
		foreach (string s in new[] { "StartGame", "LoadGame", "OpenPreferences", "OpenLanguage", "QuitGame" }) m.SendMessage(s);
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { a.count, b.count, c.count, d.count, e.count });
		m.forceJoypadActionList = CountingAsset(out var f); m.releaseJoypadActionList = CountingAsset(out var r);
		// Three frames under Direct should give joypad control and run the force list once.
		// Switching to PointAndClick should run the release list once and leave force at 1.
		Direct(); Step(3);
		Assert.True(m.JoypadControl); Assert.Equal(new[] { 1, 0 }, new[] { f.count, r.count });
		KickStarter.settingsManager.movementMethod = MovementMethod.PointAndClick; Step(3);
		Assert.False(m.JoypadControl); Assert.Equal(new[] { 1, 1 }, new[] { f.count, r.count });
	}

	[Fact]
	public void ClickToSkipRunsOutroOnce()
	{
		var c = Make<ClickToSkip>("c"); c.outroCutscene = CountingList<Cutscene>("o", out var h);
		// A mouse click and, three frames later, InteractionA both arrive, yet the outro is
		// expected to run only once.
		Step(); Input.Press("mouse 0"); Step(3); Input.Press("InteractionA"); Step();
		Assert.Equal(1, h.count);
	}

	[Fact]
	public void MenuHelpersActOnMenus()
	{
		var es = MakeEventSystem();
		var im = AddMenu("Interaction"); im.TurnOn();
		// Pointer exit is expected to turn the Interaction menu off.
		Make<CloseMenuOnMouseOut>("c").OnPointerExit(null);
		Assert.False(im.IsOn());
		var a = Make<HighlightFix>("a"); var b = Make<HighlightFix>("b");
		// Each HighlightFix selects its own object on hover, so the last one entered, b, ends up
		// selected.
		a.OnPointerEnter(null); b.OnPointerEnter(null);
		Assert.Same(b.gameObject, es.currentSelectedGameObject);
		var inv = AddMenu("Inventory"); var gh = AddMenu("DisableInventoryGhost"); gh.TurnOn();
		// The ghost menu stays on while Inventory is unlocked, and is expected to be turned off
		// and locked once Inventory is locked.
		Make<InventoryGhostDisabler>("g"); Step();
		Assert.True(gh.IsOn());
		inv.isLocked = true; Step();
		Assert.False(gh.IsOn()); Assert.True(gh.isLocked);
		// In one frame the collector is expected to destroy the CloseInventory object and itself.
		// Unity's overloaded == reports destroyed objects as null.
		var ci = new GameObject("CloseInventory"); var gc = Make<InventoryCloseGarbageCollector>("gc"); Step();
		Assert.True(ci == null && gc == null);
		var gm = AddMenu("Hud"); gm.appearType = AppearType.DuringGameplay;
		// EnableMenus is expected to turn on the DuringGameplay menu and remove the enabler.
		var me = Make<MenuEnabler>("me"); me.SendMessage("EnableMenus");
		Assert.True(gm.IsOn()); Assert.True(me == null);
	}

	[Fact]
	public void BackgroundSelectorsFollowPlayer()
	{
		// The test expects the selectors to choose Jay states and colours for this player. After
		// renaming the player to Nathan and re-enabling the journal object, they should choose the
		// Nathan state and colour.
		Make<AC.Player>("The Player (Jay)");
		var inv = Make<Animator>("inv"); inv.gameObject.AddComponent<InventoryBackgroundSelector>();
		var jb = Make<JournalBackgroundSelector>("jb"); var an = jb.gameObject.AddComponent<Animator>();
		jb.JournalText = Label("jt").gameObject; jb.JayColor = Color.red; jb.NathanColor = Color.blue;
		jb.NextEntryButton = Make<Image>("n").gameObject; jb.PreviousEntryButton = Make<Image>("p").gameObject; jb.ExitButton = Make<Image>("x").gameObject;
		Step();
		Assert.Equal("InventoryLoop_Jay", inv.currentState); Assert.Equal("journal_jay", an.currentState);
		Assert.Equal(Color.red, jb.ExitButton.GetComponent<Image>().color);
		KickStarter.player.name = "Nathan"; jb.gameObject.SetActive(false); jb.gameObject.SetActive(true); Step();
		Assert.Equal("journal_nathan", an.currentState); Assert.Equal(Color.blue, jb.JournalText.GetComponent<Text>().color);
	}

	[Fact]
	public void ScrollPositionIsRetained()
	{
		var conv = Make<Conversation>("C1");
		for (int i = 0; i < 8; i++) conv.options.Add(new ButtonDialog { ID = i });
		KickStarter.playerInput.activeConversation = conv;
		var dl = new MenuDialogList("DialogList"); AddMenu("Conversation (UI)", dl);
		// The retainer records the active conversation's name. Two ScrollDown calls followed by a
		// disable and enable are expected to leave the dialogue list at offset 2.
		var r = Make<ScrollPositionRetainer>("r"); Step();
		Assert.Equal("C1", r.CurrentConversation);
		r.ScrollDown(); r.ScrollDown(); r.gameObject.SetActive(false); r.gameObject.SetActive(true); Step();
		Assert.Equal(2, dl.offset);
	}

	[Fact]
	public void LayoutScalesWithBar()
	{
		var panel = Make<RectTransform>("p"); panel.sizeDelta = new Vector2(639.7074f, 359.671f);
		var grid = Make<GridLayoutGroup>("g"); grid.gameObject.AddComponent<RectTransform>(); grid.gameObject.AddComponent<AutoGridResizer>().panel = panel.gameObject;
		Make<RectTransform>("InventoryBar").sizeDelta = panel.sizeDelta;
		var ib = Make<AutoInventoryButtonPosition>("ib");
		// Both resizers are expected to size themselves to 20 by 10 from this four-character,
		// size-10 label.
		var tx = Label("SubtitlesLabel"); tx.text = "abcd"; tx.fontSize = 10;
		var ar = Make<AutoResizer>("ar"); ar.TextElement = tx.gameObject; var rs = Make<AutoResizerSubtitles>("rs");
		// A forced 4:3 ratio is what should widen mp to 1440 by 1080, since 1440 / 1080 = 4 / 3.
		KickStarter.settingsManager.forceAspectRatio = true; KickStarter.settingsManager.wantedAspectRatio = 4f / 3f;
		var mp = Make<RectTransform>("mp"); Make<FitUIToAspectRatio>("f").mainPanel = mp;
		Step();
		Assert.Equal(new Vector2(70, 70), grid.cellSize);
		// Positions are compared with a 0.01 tolerance because they come from float layout
		// arithmetic.
		Assert.True(Vector3.Distance(new Vector3(-31.33f, 36.33f), grid.transform.localPosition) < .01f);
		Assert.True(Vector3.Distance(new Vector3(222, 63.8f), ib.transform.localPosition) < .01f);
		Assert.Equal(new Vector2(20, 10), ((RectTransform)ar.transform).sizeDelta);
		Assert.Equal(new Vector2(20, 10), ((RectTransform)rs.transform).sizeDelta);
		Assert.Equal(new Vector2(1440, 1080), mp.sizeDelta);
	}

	[Fact]
	public void TextCopyCamerasAndDecorations()
	{
		var gt = Label("ghost"); gt.text = "hi";
		var go = new GameObject("copy"); go.AddComponent<Text>();
		// The copy is expected to take the ghost's text and, with enableColor set, selectedColor.
		var cp = go.AddComponent<CopyTextFromGhostElement>(); cp.ghostElement = gt.gameObject; cp.enableColor = true; cp.selectedColor = Color.red;
		var mc = Make<Camera>("Main Camera"); var dc = Make<Camera>("Duplicated Camera");
		var lb = Make<Canvas>("lb"); var lbi = lb.gameObject.AddComponent<AttachCanvasToLetterBoxCamera>();
		var sc = Make<Canvas>("sc"); sc.gameObject.AddComponent<AttachToSceneCamera>();
		var ts = new List<GameObject>();
		foreach (var t in new[] { typeof(TextDecorationSwitcher), typeof(HotSpotsTextDecorationSwitcher), typeof(SubtitlesTextDecorationSwitcher) })
		{ var o = new GameObject("d", typeof(BetterOutline), typeof(ToJShadow), t); o.GetComponent<ToJShadow>().enabled = false; ts.Add(o); }
		Step();
		Assert.Equal("hi", go.GetComponent<Text>().text); Assert.Equal(Color.red, go.GetComponent<Text>().color);
		// Without the ignore flag, the letterbox canvas picks Duplicated Camera. After
		// ignoreDuplicatedCamera is set it picks Main Camera, and the scene canvas picks Main
		// Camera throughout.
		Assert.Same(dc, lb.worldCamera); Assert.Same(mc, sc.worldCamera);
		lbi.ignoreDuplicatedCamera = true; Step();
		Assert.Same(mc, lb.worldCamera);
		System.Func<int, string> st = i => (ts[i].GetComponent<BetterOutline>().enabled ? "O" : "") + (ts[i].GetComponent<ToJShadow>().enabled ? "S" : "");
		// One O press and release moves both the general and the hotspot switchers from outline to
		// shadow.
		Input.Press(KeyCode.O); Input.Release(KeyCode.O); Step();
		Assert.Equal("S", st(0)); Assert.Equal("S", st(1));
		var seq = "";
		// Four S presses on the subtitle switcher run shadow, outline, none, shadow, so its cycle
		// from outline is three states long.
		for (int i = 0; i < 4; i++) { Input.Press(KeyCode.S); Input.Release(KeyCode.S); Step(); seq += st(2) + ","; }
		Assert.Equal("S,O,,S,", seq);
	}

	[Fact]
	public void GradientColoursBottomToTop()
	{
		var vs = new List<UIVertex>();
		// Vertex heights 0, 10 and 5 are expected to map to black, white and 127 grey, placing y
		// between the lowest and highest vertex.
		foreach (float y in new[] { 0f, 10f, 5f }) vs.Add(new UIVertex { position = new Vector3(0, y) });
		Make<Gradient>("g").ModifyVertices(vs);
		Assert.Equal(new[] { new Color32(0, 0, 0, 255), new Color32(255, 255, 255, 255), new Color32(127, 127, 127, 255) }, vs.ConvertAll(v => v.color));
	}

	[Fact]
	public void KeyRemapIsSavedAndReset()
	{
		// The prefab is registered at the Resources path and then copied twice. Only the first
		// copy is named so GameObject.Find returns it, and the second copy keeps a separate table.
		var pre = new GameObject("InputManagerOverride").AddComponent<InputManagerOverride>();
		pre.keyBindings = new[] { new InputManagerOverride.KeyBinding { input = "Journal", defaultKey = "J" }, new InputManagerOverride.KeyBinding { input = "Inventory", defaultKey = "I" } };
		Resources.Register("InputManagerOverride/InputManagerOverride", pre.gameObject);
		Object.Instantiate(pre.gameObject).name = "InputManagerOverride";
		var other = Object.Instantiate(pre.gameObject).GetComponent<InputManagerOverride>();
		// The [keyinput] token is expected to become the current Journal key, wrapped in a green
		// color tag.
		var jn = Label("note"); jn.text = "[keyinput]"; jn.gameObject.AddComponent<JournalNotificationMapInputKey>();
		var cp = Make<ControlsPanel>("cp");
		var win = Make<AssignKeyWindow>("win", cp.gameObject); cp.ControlRemapWindow = win.gameObject;
		win.ControlsPanel = cp.gameObject; win.inputLabel = Label("il").gameObject; win.inputAlreadyAssignedLabel = new GameObject("aa");
		var btn = Make<SetInputKey>("btn"); btn.MappedInput = "Journal"; btn.ButtonLabel = Label("bl").gameObject; btn.ButtonLabel.GetComponent<Text>().text = "Journal";
		Step();
		Assert.Equal("<color=green>[J]</color>", jn.text);
		System.Func<string> key = () => GameObject.Find("InputManagerOverride").GetComponent<InputManagerOverride>().GetKey("Journal");
		// Showing the window for btn is expected to display the button's label text in green.
		cp.ShowWindow(btn.gameObject);
		Assert.True(win.gameObject.activeSelf); Assert.Equal("<color=green>Journal</color>", win.inputLabel.GetComponent<Text>().text);
		Input.Press(KeyCode.Mouse0); Step();
		Assert.True(win.gameObject.activeSelf); Assert.Equal("J", key()); // a click is no key
		Input.Press(KeyCode.I); Step();
		Assert.True(win.inputAlreadyAssignedLabel.activeSelf); Assert.Equal("J", key());
		// K is unused, so it is stored, closes the window and is saved under InputKey_Journal in
		// PlayerPrefs.
		Input.Press(KeyCode.K); Step();
		Assert.False(win.gameObject.activeSelf); Assert.Equal("K", key());
		Assert.Equal("J", other.GetKey("Journal")); // each copy has its own key table
		Assert.Equal("K", PlayerPrefs.GetString("InputKey_Journal"));
		// SetDefault is expected to restore each binding's defaultKey, bringing Journal back to J.
		Make<ResetInputKeysToDefault>("r").SetDefault();
		Assert.Equal("J", key());
	}
}
