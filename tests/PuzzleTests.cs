/*
 * Tests puzzle scripts by setting the Local and Global variables they read, sending them the
 * messages that action lists would send, and then checking variables and the number of times each
 * hooked cutscene ran. CountingCutscene builds a Cutscene whose only action is a CountingAction,
 * so the counter shows how often the script started that cutscene. Off270 clears global 270 and is
 * registered as the AVR discovery Pre and Post assets.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : EngineTest
{
	class Off270 : Action { public override float Run() { GlobalVariables.SetBooleanValue(270, false); return 0f; } }

	static Cutscene CountingCutscene(out CountingAction counter) { var cutscene = Make<Cutscene>("C"); cutscene.actions.Add(counter = new CountingAction()); return cutscene; }
	static void SetLocalBool(int id, bool value) { LocalVariables.SetBooleanValue(id, value); }
	static int GlobalInteger(int id) { return GlobalVariables.GetIntegerValue(id); }
	static string LocalString(int id) { return LocalVariables.GetStringValue(id); }

	[Fact]
	public void DroneJumpersMatchA90MhzBoard()
	{
		var d = Make<DroneJumpers>("D");
		// One cutscene is shared by three fields; its count is discarded because those fields are
		// not checked.
		d.initSwitches = d.addJumperToInventoryCutscene = d.removeJumperFromInventoryCutscene = CountingCutscene(out _);
		d.playPlaceSoundCutscene = CountingCutscene(out var place); d.playRemoveSoundCutscene = CountingCutscene(out var remove);
		d.noMoreJumpersLeft = CountingCutscene(out var none);
		d.warnAboutOverheatCutscene = CountingCutscene(out var warn);
		SetLocalBool(0, true); SetLocalBool(2, true); SetLocalBool(12, true);
		GlobalVariables.SetIntegerValue(90, 2);
		LocalVariables.SetIntegerValue(13, 3);
		// Local 6 names the switch for each ToggleSwitch. Presses 4, 7, 7 run the place cutscene
		// three times and the remove cutscene never, move global 90 from 2 to 0 and local 13 from
		// 3 to 5, and set global 92 to 1.
		foreach (int j in new[] { 4, 7, 7 }) { LocalVariables.SetIntegerValue(6, j); d.SendMessage("ToggleSwitch"); }
		Assert.Equal(new[] { 1, 0, 5 }, new[] { GlobalInteger(92), GlobalInteger(90), LocalVariables.GetIntegerValue(13) });
		Assert.True(LocalVariables.GetBooleanValue(8));
		Assert.Equal(new[] { 3, 0 }, new[] { place.count, remove.count });
		LocalVariables.SetIntegerValue(6, 5);
		// With global 90 at 0, switch 5 runs noMoreJumpersLeft and global 92 stays 1.
		d.SendMessage("ToggleSwitch");
		Assert.Equal(1, none.count);
		Assert.Equal(1, GlobalInteger(92));
		LocalVariables.SetIntegerValue(6, 7);
		// Switch 7 once more moves global 92 to -1, global 90 up to 1 and local 13 down to 4.
		d.SendMessage("ToggleSwitch");
		Assert.Equal(new[] { -1, 1, 4 }, new[] { GlobalInteger(92), GlobalInteger(90), LocalVariables.GetIntegerValue(13) });
		GlobalVariables.SetBooleanValue(111, true);
		// With global 111 set, the overheat warning runs and global 90 stays at 1.
		d.SendMessage("ToggleSwitch");
		Assert.Equal(1, warn.count);
		Assert.Equal(1, GlobalInteger(90));
	}

	[Fact]
	public void RuneKeyboardChecksFourPresses()
	{
		// Sprites rune0 to rune4 are looked up by the pressed value.
		for (int i = 0; i < 5; i++) Resources.Register("runes/rune" + i, new Sprite("rune" + i));
		var r = Make<RuneKeyboardDisplay>("R");
		r.slots = new GameObject[4];
		for (int i = 0; i < 4; i++) r.slots[i] = Make<SpriteRenderer>("S" + i).gameObject;
		r.CorrectCombinationCutscene = CountingCutscene(out var ok);
		r.WrongCombinationCutscene = CountingCutscene(out var bad);
		// Locals 1 to 4 hold 4, 3, 2, 1.
		for (int i = 1; i < 5; i++) LocalVariables.SetIntegerValue(i, 5 - i);
		EngineHost.Step();
		Assert.Equal("rune0", r.slots[3].GetComponent<SpriteRenderer>().sprite.name);
		// Two groups of four presses: the first matches locals 1 to 4 in order and the second
		// differs only in its last press, giving one correct run and one wrong run.
		foreach (int v in new[] { 4, 3, 2, 1, 4, 3, 2, 2 })
		{
			LocalVariables.SetIntegerValue(0, v);
			r.SendMessage("KeyPress");
		}
		Assert.Equal(new[] { 1, 1 }, new[] { ok.count, bad.count });
		// The last slot shows the sprite for the final pressed value, 2.
		Assert.Equal("rune2", r.slots[3].GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void TouchPanelWiresGivePowerVideoAndWarnings()
	{
		var t = Make<TouchPanelConnectionValidator>("T");
		t.turnOffCutscene = t.videoOffCutscene = CountingCutscene(out var off);
		t.noPowerCutscene = CountingCutscene(out var noPower);
		t.CallbackCutscene = CountingCutscene(out var back);
		// One failed try is enough to trigger the power warning.
		t.maxTriesBeforeWarningForPower = 1;
		t.SendMessage("ValidateConnection");
		// The same cutscene backs both off fields, so one validation with no wires counts 2.
		Assert.Equal(2, off.count);
		LocalVariables.SetStringValue(17, "5v"); LocalVariables.SetStringValue(18, "gnd");
		t.SendMessage("ValidateConnection");
		// The power pair on locals 17 and 18 sets local 27 and runs noPower once.
		Assert.True(LocalVariables.GetBooleanValue(27));
		Assert.Equal(1, noPower.count);
		string[] ok = { "gnd", "5v", "input", "video" };
		// Locals 17 to 20 hold the full wiring gnd, 5v, input, video.
		for (int i = 0; i < 4; i++) LocalVariables.SetStringValue(17 + i, ok[i]);
		t.SendMessage("ValidateConnection");
		foreach (int id in new[] { 25, 23, 26 }) Assert.True(LocalVariables.GetBooleanValue(id));
		// The full wiring runs the off cutscene twice more, leaves noPower at 1 and brings the
		// callback to 3, one per validation.
		Assert.Equal(new[] { 4, 1, 3 }, new[] { off.count, noPower.count, back.count });
	}

	[Fact]
	public void CleaningRobotMovesThenChangesFloor()
	{
		var r = Make<CleaningRobotController>("R");
		r.floor0Markers = new[] { new GameObject("M0"), new GameObject("M1") };
		// The two floor-0 markers are at the origin and at x = 4.
		r.floor0Markers[1].transform.position = new Vector3(4, 0, 0);
		r.RobotNextMoveMarker = new GameObject("Next");
		r.maxMovesPerFloor = new[] { 1, 9 };
		r.moveCutscene = CountingCutscene(out var move);
		r.moveFromFloor0To1Cutscene = CountingCutscene(out var up);
		r.SendMessage("InitToRandomPoint");
		// InitToRandomPoint puts the robot on a marker and records it as currentMarker.
		Assert.Equal(r.currentMarker.transform.position, r.transform.position);
		r.SendMessage("MoveToNextMarker");
		// RobotNextMoveMarker is moved onto the chosen marker.
		Assert.Equal(r.currentMarker.transform.position, r.RobotNextMoveMarker.transform.position);
		Assert.Equal(1, move.count);
		r.SendMessage("MoveToNextMarker");
		// maxMovesPerFloor[0] is 1, so the second move changes floor: currentMoves returns to 0
		// and the up cutscene runs instead of the move.
		Assert.Equal(new[] { 0, 1, 1 }, new[] { r.currentMoves, move.count, up.count });
		SetLocalBool(15, true);
		// With local 15 set, the next move also runs the up cutscene.
		r.SendMessage("MoveToNextMarker");
		Assert.Equal(2, up.count);
	}

	[Fact]
	public void MachineCyclesSkinsAndApplies()
	{
		for (int i = 0; i < 4; i++) Resources.Register("Whore Machine Girl Sprites/skin" + i, new Sprite("skin" + i));
		var m = Make<WhoreMachineController>("M");
		var sr = Make<SpriteRenderer>("Skin");
		m.SkinSelected = sr.gameObject;
		// Global 77 holds the applied skin; after one Step it is copied into local 0.
		GlobalVariables.SetIntegerValue(77, 2);
		EngineHost.Step();
		Assert.Equal(2, LocalVariables.GetIntegerValue(0));
		m.SendMessage("InitMachineDisplay");
		Assert.Equal("skin2", sr.sprite.name);
		m.SendMessage("NextSkin");
		// Next from skin2 lands on skin0, not skin3.
		Assert.Equal("skin0", sr.sprite.name);
		m.SendMessage("PreviousSkin");
		m.SendMessage("PreviousSkin");
		m.SendMessage("ApplyChanges");
		// Two Previous steps from skin0 end on 1, which ApplyChanges writes to global 77.
		Assert.Equal(1, GlobalInteger(77));
		GlobalVariables.SetBooleanValue(114, true);
		m.SendMessage("RefreshSkins");
		// Once global 114 is set, RefreshSkins puts 3 in local 0.
		Assert.Equal(3, LocalVariables.GetIntegerValue(0));
	}

	[Fact]
	public void BikeMenuShowsDistancesAndGoes()
	{
		var apt = new RuntimeAnimatorController();
		Resources.Register("ApartmentAnimatorController", apt);
		var b = Make<BikeMenuHandler>("B");
		b.buttonSlot0 = Make<Animator>("A0").gameObject;
		b.buttonSlot1 = Make<Animator>("A1").gameObject;
		b.buttonUp = Make<Button>("U"); b.buttonDown = Make<Button>("D");
		b.buttonUp.gameObject.AddComponent<CanvasGroup>(); b.buttonDown.gameObject.AddComponent<CanvasGroup>();
		b.textDestination0 = Label("D0"); b.textDistance0 = Label("K0"); b.textDescription0 = Label("E0");
		b.textDestination1 = Label("D1"); b.textDistance1 = Label("K1"); b.textDescription1 = Label("E1");
		b.GoToDestinationActionList = CountingCutscene(out var go);
		// The first destination's text comes from this speech line.
		Line("Label_Apartment0", "Home");
		GlobalVariables.SetStringValue(39, "PillStreet");
		EngineHost.Step();
		// Slot 0 shows "Home" at 5.4km and slot 1 is at 0.2km.
		Assert.Equal(new[] { "Home", "5.4km", "0.2km" }, new[] { b.textDestination0.text, b.textDistance0.text, b.textDistance1.text });
		Assert.Same(apt, b.buttonSlot0.GetComponent<Animator>().runtimeAnimatorController);
		// The up button is hidden with alpha 0 while the list is at its top.
		Assert.Equal(0f, b.buttonUp.GetComponent<CanvasGroup>().alpha);
		b.SendMessage("GoToDestination1");
		Assert.Equal("PillStreet", LocalString(0));
		// The chosen name goes to local 0 and global 32 is set.
		Assert.True(GlobalVariables.GetBooleanValue(32));
		b.SendMessage("ScrollDown");
		// After one ScrollDown, slot 0 shows 3.3km, and GoToDestination0 then picks "Slums".
		Assert.Equal("3.3km", b.textDistance0.text);
		b.SendMessage("GoToDestination0");
		Assert.Equal("Slums", LocalString(0));
		Assert.Equal(2, go.count);
	}

	[Fact]
	public void RouteHandlerGoesToSlums()
	{
		var r = Make<RouteHandler>("R");
		r.GoToDestinationActionList = CountingCutscene(out var go);
		r.SendMessage("GotoSlums");
		Assert.Equal("Slums", LocalString(0));
		Assert.Equal(1, go.count);
	}

	[Fact]
	public void AvrObjectAppearsAndDisappearsLater()
	{
		foreach (var p in new[] { "Pre", "Post" })
		{
			var a = ScriptableObject.CreateInstance<ActionListAsset>();
			a.actions.Add(new Off270());
			Resources.Register("DiscoverAVRHotspot_" + p + "Cutscene", a);
		}
		// The menu must exist so the test can check that it gets locked.
		PlayerMenus.menus.Add(new Menu("DisableDrawMode (UI)"));
		var o = Make<DiscoverableAVRObject>("O");
		o.gameObject.tag = "DiscoverableAVRObject";
		var h = o.gameObject.AddComponent<Hotspot>();
		var anim = Make<Animator>("Pic");
		o.AVRObjects = new[] { anim.gameObject };
		o.CutsceneOnDisappear = CountingCutscene(out var gone);
		var c = Make<DiscoverableAVRObjectController>("Ctl");
		c.AVRObjects = new GameObject[0];
		EngineHost.Step();
		Assert.True(PlayerMenus.GetMenuWithName("DisableDrawMode (UI)").isLocked);
		Assert.False(h.IsOn());
		// EnableAll turns the hotspot on even though its own AVRObjects list is empty.
		c.SendMessage("EnableAll");
		Assert.True(h.IsOn());
		o.SendMessage("Appear");
		EngineHost.RunSeconds(10);
		// Ten seconds after Appear the picture is in "appear" and the hotspot is off.
		Assert.Equal("appear", anim.currentState);
		Assert.False(h.IsOn());
		o.SendMessage("Appear");
		EngineHost.RunSeconds(15);
		Assert.True(o.isVisible);
		// Setting global 271 makes the object disappear within six seconds, run
		// CutsceneOnDisappear once and turn the hotspot back on.
		GlobalVariables.SetBooleanValue(271, true);
		EngineHost.RunSeconds(6);
		Assert.False(o.isVisible);
		Assert.Equal("disappear", anim.currentState);
		Assert.Equal(1, gone.count);
		Assert.True(h.IsOn());
	}

	[Fact]
	public void ForgottenOptionsAreKeptAsJson()
	{
		var f = Make<ForgetAboutDialogueOption>("F");
		f.AlwaysForgetDialogueOptions = new List<int> { 9 };
		foreach (int id in new[] { 5, 7, 5 }) f.SendMessage("ForgetDialogueOption", id);
		// Ids 5, 7, 5 are stored as JSON in global 346 without the repeated 5.
		Assert.Equal("{\"items\":[5,7]}", GlobalVariables.GetStringValue(346));
		f.SendMessage("RememberDialogueOption", 5);
		// Remembering 5 removes it, while 9 counts as forgotten through
		// AlwaysForgetDialogueOptions without ever being stored.
		Assert.Equal(new[] { false, true, true }, new[] { f.MustForgetDialogueOption(5), f.MustForgetDialogueOption(7), f.MustForgetDialogueOption(9) });
	}
}
