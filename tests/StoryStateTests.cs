/*
 * Tests scripts that carry story state across player switches and scene loads: inventory stored as
 * JSON in a global string, a remembered player position and camera, conversation option flags, the
 * previous bus location, the TV code and episode playback, the AVR text box and the ASCII table
 * closeup. Items lists the ids of the current local inventory in order, so array comparisons also
 * check order. Asset registers an ActionListAsset at a Resources path whose one speech line is
 * that path, so a test can show the asset ran by finding the path in EngineHost.Log.
 */
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryStateTests : EngineTest
{
	static int[] Items() { return KickStarter.runtimeInventory.localItems.Select(item => item.id).ToArray(); }

	static ActionListAsset Asset(string path)
	{
		ActionListAsset list = ScriptableObject.CreateInstance<ActionListAsset>();
		list.actions.Add(new ActionSpeech { messageText = path });
		Resources.Register(path, list);
		return list;
	}

	[Fact]
	public void InventorySavedEmptiedRestored()
	{
		var go = Make<ManagePlayerInventory>("Inv").gameObject;
		KickStarter.runtimeInventory.Add(3);
		KickStarter.runtimeInventory.Add(5);
		go.SendMessage("SaveInventoryAndSwitchPlayer");
		// Ids are written to global 338 in the order they were added.
		Assert.Equal("{\"items\":[3,5]}", GlobalVariables.GetStringValue(338));
		go.SendMessage("EmptyInventory");
		Assert.Empty(Items());
		KickStarter.runtimeInventory.Add(9);
		go.SendMessage("RestoreInventory");
		// The 9 added after emptying is gone, so the restore replaces the inventory instead of
		// merging into it.
		Assert.Equal(new[] { 3, 5 }, Items());
	}

	[Fact]
	public void PlayerPositionSavedAndRestored()
	{
		Asset("PlayerPositionRestorer/CameraFadeIn");
		RememberPlayerPosition rpp = null;
		// The builder runs each time Street loads, here at both LoadScene("Street") calls, so rpp
		// points to the newest copy.
		EngineHost.RegisterScene("Street", () =>
		{
			Make<Player>("Player");
			Make<GameCamera2D>("Cam1").transform.position = new Vector3(4, 5, -10);
			Make<GameCamera2D>("Cam2");
			Make<MainCamera>("MainCamera");
			rpp = Make<RememberPlayerPosition>("R");
		});
		SceneManager.LoadScene("Street");
		var cam = GameObject.Find("Cam1").GetComponent<GameCamera2D>();
		KickStarter.mainCamera.SetGameCamera(cam);
		KickStarter.player.transform.position = new Vector3(1, 2, 0);
		EngineHost.Step();
		// Saving destroys the R object within a Step and writes the scene name to global 262, the
		// camera name to global 302, and sets globals 263 and 74.
		rpp.SendMessage("SavePlayerPosition");
		EngineHost.Step();
		Assert.Null(GameObject.Find("R"));
		Assert.Equal("Street", GlobalVariables.GetStringValue(262));
		Assert.True(GlobalVariables.GetBooleanValue(263) && GlobalVariables.GetBooleanValue(74));
		Assert.Equal("Cam1", GlobalVariables.GetStringValue(302));

		SceneManager.LoadScene("Closeup");
		// In another scene the restore is only logged as pending and global 263 stays set.
		Make<RememberPlayerPosition>("R3").SendMessage("AllowOnStartActionsWhenGamePlayIsRestored");
		EngineHost.RunFrames(2);
		Assert.Contains("[RememberPlayerPosition] Player location will be restored in the next scene: Street", EngineHost.Log);
		Assert.True(GlobalVariables.GetBooleanValue(263));

		SceneManager.LoadScene("Street");
		cam = GameObject.Find("Cam1").GetComponent<GameCamera2D>();
		KickStarter.mainCamera.SetGameCamera(GameObject.Find("Cam2").GetComponent<GameCamera2D>());
		// The game is put in a cutscene so the test can check that clearing waits for gameplay.
		KickStarter.stateHandler.gameState = GameState.Cutscene;
		EngineHost.Step();
		rpp.SendMessage("TeleportPlayerToMarker");
		// The player goes back to the saved (1, 2, 0).
		Assert.Equal(new Vector3(1, 2, 0), KickStarter.player.transform.position);
		rpp.SendMessage("AllowOnStartActionsWhenGamePlayIsRestored");
		EngineHost.RunFrames(3);
		// Global 74 stays set while the game is still in a cutscene.
		Assert.True(GlobalVariables.GetBooleanValue(74));
		KickStarter.stateHandler.gameState = GameState.Normal;
		EngineHost.RunFrames(2);
		// Once the game is Normal the flags clear, global 262 is emptied, and the camera switches
		// from Cam2 back to the saved Cam1 and takes its position.
		Assert.False(GlobalVariables.GetBooleanValue(74) || GlobalVariables.GetBooleanValue(263));
		Assert.Equal("", GlobalVariables.GetStringValue(262));
		Assert.Same(cam, KickStarter.mainCamera.attachedCamera);
		Assert.Equal(cam.transform.position, KickStarter.mainCamera.transform.position);
		Assert.Contains("PlayerPositionRestorer/CameraFadeIn", EngineHost.Log);
		Assert.Null(GameObject.Find("R"));
	}

	static Conversation SyncedConversation(int constantID)
	{
		var sync = Make<SyncConversations>("Conv");
		// Both scenes use constantID 5, which links the two conversations.
		sync.GetComponent<RememberConversation>().constantID = constantID;
		var conversation = sync.gameObject.AddComponent<Conversation>();
		conversation.options.Add(new ButtonDialog { ID = 1 });
		conversation.options.Add(new ButtonDialog { ID = 2 });
		return conversation;
	}

	[Fact]
	public void ConversationTakesPreviousSceneData()
	{
		Conversation a = SyncedConversation(5), b = null;
		EngineHost.Step();
		// Changed after the first Step, and the values are carried into the Bar copy.
		a.options[1].isOn = false;
		a.options[0].hasBeenChosen = true;
		EngineHost.RegisterScene("Bar", () => b = SyncedConversation(5));
		SceneManager.LoadScene("Bar");
		Assert.False(b.options[1].isOn);
		Assert.True(b.options[0].hasBeenChosen && b.options[0].isOn);
	}

	[Fact]
	public void StorePreviousBusLocation()
	{
		GlobalVariables.SetStringValue(154, "Downtown");
		Make<StorePreviousBusLocation>("Bus").SendMessage("StoreLocation");
		Assert.Equal("Downtown", GlobalVariables.GetStringValue(178));
	}

	[Fact]
	public void TvDialsCodeAndPlaysEpisode()
	{
		var tv = Make<AVRTVController>("TV");
		var ep = Make<EpisodeSwitcher>("Episodes");
		EngineHost.Step();
		foreach (int d in new[] { 3, 0, 7, 2, 9 }) tv.SendMessage("SetDigit", d);
		// Local 8 counts entered digits; the fifth digit, 9, is ignored, so the count stays at 4.
		Assert.Equal(4, LocalVariables.GetIntegerValue(8));
		tv.SendMessage("SetLazerman3000VChannel");
		// The four digits 3, 0, 7, 2 are combined into channel 3072 in local 7.
		Assert.Equal(3072, LocalVariables.GetIntegerValue(7));

		ep.SendMessage("PlayEpisode");
		var clips = new System.Collections.Generic.List<int>();
		// Local 10 stays true while clips remain, and each PlayNextClip puts the clip number in
		// local 11, which yields the digits in order.
		while (LocalVariables.GetBooleanValue(10))
		{
			ep.SendMessage("PlayNextClip");
			clips.Add(LocalVariables.GetIntegerValue(11));
		}
		Assert.Equal(new[] { 3, 0, 7, 2 }, clips);

		tv.SendMessage("ResetDigits");
		// ResetDigits clears the channel, and the digit count restarts at 1.
		Assert.Equal(0, LocalVariables.GetIntegerValue(7));
		tv.SendMessage("SetDigit", 1);
		Assert.Equal(1, LocalVariables.GetIntegerValue(8));
	}

	static Cutscene NewCutscene(string name) { return Make<Cutscene>(name); }

	static Sprite Cell(int row, int column)
	{
		// Looks up a grid cell by its R{row}_C{column} name.
		return GameObject.Find("R" + row + "_C" + column).GetComponent<SpriteRenderer>().sprite;
	}

	[Fact]
	public void AvrTextboxPrintsAndMoves()
	{
		for (int i = 0; i < 24; i++) Resources.Register("AvrLetters/L" + i, new Sprite("L" + i));
		var grid = new GameObject("Grid");
		for (int r = 0; r < 4; r++)
			for (int c = 0; c < 5; c++) Make<SpriteRenderer>("R" + r + "_C" + c, grid).sprite = new Sprite("old");
		var box = Make<AVRTextbox>("Textbox");
		box.rowLength = 5; box.maxRows = 4; box.cellHeight = 8; box.lettersDelay = 0.1f;
		box.talkAnimCutscene = NewCutscene("Talk").gameObject;
		box.FXLettersCutscenes = new[] { NewCutscene("FX1"), NewCutscene("FX2") };
		box.FXMoveCutscene = NewCutscene("Move");
		box.FXMoveStopCutscene = NewCutscene("Stop");
		var m0 = new GameObject("M0"); m0.transform.position = new Vector3(2, 0, 0);
		var m1 = new GameObject("M1"); m1.transform.position = new Vector3(0, 3, 0);
		box.positionMarkers = new[] { m0, m1 };
		GlobalVariables.SetBooleanValue(25, true);
		EngineHost.Step();
		// The first Step clears the grid, down to the last cell (3, 4).
		Assert.Null(Cell(3, 4));

		LocalVariables.SetBooleanValue(13, true);
		box.SendMessage("PrintRandomString");
		EngineHost.RunSeconds(0.15f);
		// With lettersDelay 0.1, no letter has appeared at 0.15 s; by 0.25 s the first cell is set
		// and the second is not.
		Assert.Null(Cell(0, 0));
		EngineHost.RunSeconds(0.1f);
		Assert.StartsWith("L", Cell(0, 0).name);
		Assert.Null(Cell(0, 1));
		EngineHost.RunSeconds(2.5f);
		// After printing, local 13 and canWrite are false, and the text has wrapped onto row 1.
		Assert.False(LocalVariables.GetBooleanValue(13) || box.canWrite);
		Assert.NotNull(Cell(1, 0));

		LocalVariables.SetBooleanValue(13, true);
		box.SendMessage("PrintRandomString");
		EngineHost.RunSeconds(0.25f);
		box.SkipCutscene();
		EngineHost.RunSeconds(0.1f);
		Assert.False(LocalVariables.GetBooleanValue(13));
		Assert.NotNull(Cell(0, 0));
		// Skipping ends the printing: cell (0, 0) is set but (0, 1) never is.
		Assert.Null(Cell(0, 1));

		box.SendMessage("PositionOverPlayer");
		EngineHost.RunSeconds(0.45f);
		Assert.True(LocalVariables.GetBooleanValue(22));
		// During the move local 22 is true and the grid is cleared; after about 1.45 s the box is
		// on m1 and local 22 is false.
		Assert.Null(Cell(0, 0));
		EngineHost.RunSeconds(1f);
		Assert.True(m1.transform.position == box.transform.position);
		Assert.False(LocalVariables.GetBooleanValue(22));

		LocalVariables.SetIntegerValue(18, 0);
		// Local 18 set to 0 sends the box to m0.
		box.RepositionOverTalker();
		EngineHost.RunSeconds(1f);
		Assert.True(m0.transform.position == box.transform.position);

		box.SendMessage("PositionOverPlayer");
		EngineHost.RunSeconds(0.5f);
		box.InitPosition();
		Vector3 at = box.transform.position;
		EngineHost.RunSeconds(0.5f);
		// InitPosition stops the move where it is, partway between y = 0 and y = 3, and clears
		// local 22.
		Assert.True(at == box.transform.position && at.y > 0 && at.y < 3);
		Assert.False(LocalVariables.GetBooleanValue(22));
		LocalVariables.SetIntegerValue(18, 1);
		box.SendMessage("RepositionScreen");
		// With local 18 set to 1, RepositionScreen jumps to m1 at once.
		Assert.True(m1.transform.position == box.transform.position);
	}

	[Fact]
	public void AsciiTableScrollsFlipsAndCloses()
	{
		Asset("ASCIITableClose");
		Asset("ASCIIFlipPage");
		var canvas = Make<ASCIITableCanvas>("ASCIITableCloseup");
		canvas.openSound = Make<Sound>("Open");
		canvas.closeSound = Make<Sound>("Close");
		canvas.pageFlipSounds = new[] { Make<Sound>("Flip") };
		var up = new MenuElement("Scroll Up");
		var down = new MenuElement("Scroll Down") { isVisible = false };
		// The down button starts hidden, so its visibility after scrolling shows the scroller
		// updated it.
		PlayerMenus.menus.Add(new Menu("ASCIITable", up, down));
		var sc = Make<RectTransform>("ASCIITAbleSprite").gameObject.AddComponent<ASCIITableScroller>();
		sc.scrollSpeed = 2f; sc.imageHeight = 3;
		sc.transform.localPosition = new Vector3(0, 1, 0);
		EngineHost.Step();
		Assert.True(canvas.openSound.GetComponent<AudioSource>().isPlaying);

		for (int i = 0; i < 5; i++) sc.ScrollDown();
		// Five ScrollDowns move only three steps of scrollSpeed 2 pixels, since imageHeight is 3:
		// y = 1 + 3·2·PIXEL_SIZE.
		Assert.Equal(1f + 3 * 2 * PixelTools.PIXEL_SIZE, sc.transform.localPosition.y, 5);
		Assert.True(down.isVisible);
		sc.ScrollUp();
		// One ScrollUp takes back a single step.
		Assert.Equal(1f + 2 * 2 * PixelTools.PIXEL_SIZE, sc.transform.localPosition.y, 5);

		sc.Flip();
		Assert.True(canvas.pageFlipSounds[0].GetComponent<AudioSource>().isPlaying);
		Assert.Contains("ASCIIFlipPage", EngineHost.Log);
		canvas.SetScrollUpButtonState(false);
		Assert.False(up.isVisible);

		canvas.CloseASCIITAble();
		// Closing returns the scroller to its start y of 1, plays the close sound and runs
		// ASCIITableClose.
		Assert.Equal(1f, sc.transform.localPosition.y, 5);
		Assert.True(canvas.closeSound.GetComponent<AudioSource>().isPlaying);
		Assert.Contains("ASCIITableClose", EngineHost.Log);
	}
}
