/*
 * Tests the boot-scene platform connector, the input-method and language actions, achievement
 * routing, several small utility components and the music and crowd audio scripts. Each test
 * builds its scene by hand with Make, advances frames through EngineHost, and then checks globals,
 * PlayerPrefs, the log or component state. Run puts actions into a fresh ActionListAsset and
 * interacts it, so the actions execute as part of a list. Set writes a field by reflection,
 * including non-public fields. Boot assembles a connector whose store children start inactive and
 * leaves the choice of marketplace to the caller.
 */
using System.Linq;
using System.Reflection;
using AC;
using Galaxy.Api;
using Steamworks;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlatformTests : EngineTest
{
	/// <summary>
	/// The input-method tests assert straight after Run with no Step in between, so the list has
	/// done its work by the time Interact returns.
	/// </summary>
	static void Run(params Action[] actions)
	{
		ActionListAsset list = ScriptableObject.CreateInstance<ActionListAsset>();
		list.actions.AddRange(actions);
		list.Interact();
	}

	static void Set(object target, string field, object value)
	{
		// Searches both public and non-public instance fields; for a misspelled name GetField
		// returns null, and the SetValue call then throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static SettingsManager Settings { get { return KickStarter.settingsManager; } }

	// The boot scene, as example/ builds it.
	static PlatformConnector Boot(PlatformConnector.MarketPlace market)
	{
		// Registered under this Resources path before the connector exists, so the asset can be
		// found there from the first Step on.
		ActionListAsset restore = ScriptableObject.CreateInstance<ActionListAsset>();
		restore.actions.Add(new ActionRestoreInputMethod());
		Resources.Register("InputRestore/Input_RestorePreferredMethod", restore);
		var connector = Make<PlatformConnector>("PlatformConnector");
		// Both store children start inactive; the tests expect boot to activate only the one
		// matching marketPlace, and neither for None.
		var steam = Make<SteamStatsAndAchievements>("SteamAchievementManager", connector.gameObject).gameObject;
		steam.SetActive(false);
		var gog = Make<StatsAndAchievements>("GOGConnector", connector.gameObject).gameObject;
		gog.SetActive(false);
		// Stays active because AchievementsGoToTheChosenStore finds it by name and sends it
		// ResetAchievements.
		Make<AchievementsDelegateGOG>("GOGAchievementManager", connector.gameObject);
		Make<AudioSource>("MusicEngine");
		// These fields are assigned before any Step, so the first frame's setup already sees the
		// chosen store and both child objects.
		connector.marketPlace = market;
		connector.steamConnector = steam;
		connector.gogConnector = gog;
		return connector;
	}

	[Fact]
	public void BootSetsUpAndLoadsLogoSplashOnce()
	{
		// The saved overrides are written before Boot, so the first frame reads them as if they
		// came from an earlier run.
		PlayerPrefs.SetString("inputMethodOverride", "joystick");
		PlayerPrefs.SetString("movementMethodOverride", "direct");
		// Starts at 200x100. Booting Steam moves the width to 1920, while the WindowsPlayer boot
		// with no marketplace keeps 200.
		Screen.width = 200; Screen.height = 100;
		var pc = Boot(PlatformConnector.MarketPlace.Steam);
		EngineHost.Step();

		Assert.True(pc.steamConnector.activeSelf);
		Assert.False(pc.gogConnector.activeSelf);
		// With no saved prefs, both volumes come out at 1.
		Assert.Equal(1f, Options.optionsData.musicVolume);
		Assert.Equal(1f, Options.optionsData.sfxVolume);
		Assert.Equal(12.29585f, PlayerPrefs.GetFloat("subtitles_speed"));
		// screenTimeFactor is the saved subtitle speed divided by 100: 12.29585 gives 0.1229585
		// here, and a saved 50 gives 0.5 in the next test.
		Assert.Equal(0.1229585f, KickStarter.speechManager.screenTimeFactor, 5);
		// The saved "joystick" maps to KeyboardOrController and "direct" to MovementMethod.Direct.
		Assert.Equal(InputMethod.KeyboardOrController, Settings.inputMethod);
		Assert.Equal(MovementMethod.Direct, Settings.movementMethod);
		Assert.Equal(1920, Screen.width);
		// Right after the first frame the scene is still Boot; it has become LogoSplash within one
		// second.
		Assert.Equal("Boot", SceneManager.GetActiveScene().name);
		EngineHost.RunSeconds(1f);
		Assert.Equal("LogoSplash", SceneManager.GetActiveScene().name);
		EngineHost.RunSeconds(2f);
		// Unity overloads != for destroyed objects, so this shows the connector survived both
		// scene loads.
		Assert.True(pc != null);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		// Single fails on a second copy, so the marketplace line is written once even though two
		// scenes were loaded.
		Assert.Single(EngineHost.Log, l => l == "Current marketplace: Steam");
	}

	[Fact]
	public void BootKeepsSavedSettingsAndCanBePrevented()
	{
		PlayerPrefs.SetFloat("subtitles_speed", 50f);
		Options.SetMusicVolume(0.3f);
		Application.platform = RuntimePlatform.WindowsPlayer;
		Screen.width = 200; Screen.height = 100;
		var pc = Boot(PlatformConnector.MarketPlace.None);
		// Set before any frame runs, so the game never leaves Boot, even after the two seconds
		// that were enough in the first test.
		pc.PreventGameStart = true;
		EngineHost.RunSeconds(2f);

		Assert.False(pc.steamConnector.activeSelf || pc.gogConnector.activeSelf);
		Assert.Equal(0.5f, KickStarter.speechManager.screenTimeFactor);
		Assert.Equal(0.3f, Options.GetMusicVolume());
		Assert.Equal(200, Screen.width);
		Assert.Equal("Boot", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ChangeInputMethodToJoystickIsSavedForTheNextRun()
	{
		Run(new ActionChangeInputMethod { inputMethod = "joystick" });

		Assert.Equal(InputMethod.KeyboardOrController, Settings.inputMethod);
		// Reset starts a new run but keeps the PlayerPrefs file, since only the EngineTest
		// constructor deletes it; both values must therefore have been saved.
		EngineHost.Reset();
		Assert.Equal("joystick", PlayerPrefs.GetString("inputMethodOverride"));
		// Choosing "joystick" also saves "direct" as the movement method.
		Assert.Equal("direct", PlayerPrefs.GetString("movementMethodOverride"));
	}

	[Fact]
	public void RestoreInputMethodReadsWhatChangeSaved()
	{
		// With nothing saved, the restore falls back to MouseAndKeyboard and PointAndClick.
		Run(new ActionRestoreInputMethod());
		Assert.Equal(InputMethod.MouseAndKeyboard, Settings.inputMethod);
		Assert.Equal(MovementMethod.PointAndClick, Settings.movementMethod);

		Run(new ActionChangeInputMethod { inputMethod = "mouse" });
		EngineHost.Reset();
		// Set to another value first, so the next assertion can only pass if the restore writes
		// inputMethod.
		Settings.inputMethod = InputMethod.KeyboardOrController;
		Run(new ActionRestoreInputMethod());
		Assert.Equal(InputMethod.MouseAndKeyboard, Settings.inputMethod);
		// A saved "mouse" restores as MouseAndKeyboard with StraightToCursor.
		Assert.Equal(MovementMethod.StraightToCursor, Settings.movementMethod);

		Settings.movementMethod = MovementMethod.Direct;
		// Both actions run in one list, in order: "touch" is saved and the movement override is
		// cleared to "", so the restore leaves the Direct set just above unchanged.
		Run(new ActionChangeInputMethod { inputMethod = "touch" }, new ActionRestoreInputMethod());
		Assert.Equal("", PlayerPrefs.GetString("movementMethodOverride"));
		Assert.Equal("touch", PlayerPrefs.GetString("inputMethodOverride"));
		Assert.Equal(InputMethod.MouseAndKeyboard, Settings.inputMethod);
		Assert.Equal(MovementMethod.Direct, Settings.movementMethod);
	}

	[Fact]
	public void SwitchLanguage()
	{
		// State 2 selects language 3.
		Run(new ActionSwitchLanguage { newLangState = 2 });
		Assert.Equal(3, Options.GetLanguage());
	}

	[Fact]
	public void AchievementsGoToTheChosenStore()
	{
		var am = Make<AchievementsManager>("Achievements");
		// Both stores are cleared first, so the later false checks start from a known state.
		GalaxyInstance.Stats().ResetStatsAndAchievements();
		SteamUserStats.ClearAchievement("JOINED_BLADE");
		bool gogHas = false, steamHas; uint t = 0;

		// No connector exists yet, so the unlock is refused with this log line.
		am.SendMessage("UnlockAchievement", 7);
		Assert.Contains("[Achievements Manager] Cannot find Platform connector", EngineHost.Log);

		var pc = Boot(PlatformConnector.MarketPlace.GOG);
		EngineHost.RunSeconds(1.1f);
		Assert.Equal("LogoSplash", SceneManager.GetActiveScene().name);
		// A new manager is made after the scene has changed to LogoSplash.
		am = Make<AchievementsManager>("Achievements");
		am.SendMessage("UnlockAchievement", 7);
		// Ids 7 and 33 unlock JOINED_BLADE and END_GAME.
		am.SendMessage("UnlockAchievement", 33);
		GalaxyInstance.Stats().GetAchievement("JOINED_BLADE", ref gogHas, ref t);
		Assert.True(gogHas);
		GalaxyInstance.Stats().GetAchievement("END_GAME", ref gogHas, ref t);
		Assert.True(gogHas);
		SteamUserStats.GetAchievement("JOINED_BLADE", out steamHas);
		Assert.False(steamHas);

		// Resetting through the GOG manager clears the GOG store only.
		GameObject.Find("GOGAchievementManager").SendMessage("ResetAchievements");
		GalaxyInstance.Stats().GetAchievement("JOINED_BLADE", ref gogHas, ref t);
		Assert.False(gogHas);

		// Changing the marketplace at runtime sends the next unlock to Steam, so the store is
		// chosen again on each unlock.
		pc.marketPlace = PlatformConnector.MarketPlace.Steam;
		pc.steamConnector.SetActive(true);
		am.SendMessage("UnlockAchievement", 7);
		SteamUserStats.GetAchievement("JOINED_BLADE", out steamHas);
		Assert.True(steamHas);
		GalaxyInstance.Stats().GetAchievement("JOINED_BLADE", ref gogHas, ref t);
		Assert.False(gogHas);
	}

	[Fact]
	public void QuitOpenUrlPersistAndDisable()
	{
		// Inactive, so this one does not request a quit during the first Step; the active
		// ExitToDesktop made later does.
		Make<ExitToDesktop>("Exit").gameObject.SetActive(false);
		var url = Make<URLButton>("Url");
		url.URL = "https://example.org";
		var button = Make<Button>("Btn");
		button.onClick.AddListener(url.OpenURL);
		Make<DontDestroy>("Keep");
		var off = Make<DisableOnEditor>("Editor");
		EngineHost.Step();

		button.onClick.Invoke();
		Assert.Equal(new[] { "https://example.org" }, Application.OpenedURLs);
		// DisableOnEditor switched its own object off during the first Step.
		Assert.False(off.gameObject.activeSelf);
		SceneManager.LoadScene("Next");
		Assert.NotNull(GameObject.Find("Keep"));
		// After the load, the DontDestroy object is still present while the plain URL object is
		// gone.
		Assert.Null(GameObject.Find("Url"));

		var exit = Make<ExitToDesktop>("Exit2");
		EngineHost.Step();
		Assert.True(EngineHost.QuitRequested);
		// Once a quit is requested, further Steps no longer advance frameCount.
		int frame = Time.frameCount;
		EngineHost.Step();
		Assert.Equal(frame, Time.frameCount);
	}

	[Fact]
	public void FpsCounterRefreshesOncePerRate()
	{
		var fps = Make<FPSCounter>("Fps");
		var text = Label("FpsText");
		Set(fps, "_fpsText", text);
		// One 0.02 s frame gives 1 / 0.02 = 50.
		EngineHost.Step(0.02f);
		Assert.Equal("ZPS: 50", text.text);
		// 0.02 + 0.9 s is still under a second, so the text is not refreshed.
		EngineHost.RunSeconds(0.9f, 0.04f);
		Assert.Equal("ZPS: 50", text.text);
		// The extra 0.16 s pushes the total past a second, and the refresh shows 1 / 0.04 = 25.
		EngineHost.RunSeconds(0.16f, 0.04f);
		Assert.Equal("ZPS: 25", text.text);
	}

	static AudioSource MusicEngine()
	{
		var source = Make<AudioSource>("MusicEngine");
		// Gives the source a mixer, so the volume code has a mixer on which to read and write
		// "musicVolume".
		source.outputAudioMixerGroup = new AudioMixerGroup { audioMixer = new AudioMixer() };
		return source;
	}

	[Fact]
	public void ClubMusicManagerMessages()
	{
		var me = MusicEngine();
		var club = Make<ClubMusicManager>("Club");
		var lp = club.gameObject.AddComponent<AudioLowPassFilter>();
		var hp = club.gameObject.AddComponent<AudioHighPassFilter>();
		// The filters on the club object are the values that get copied onto MusicEngine.
		lp.cutoffFrequency = 800f; lp.lowpassResonanceQ = 2f;
		hp.cutoffFrequency = 300f; hp.highpassResonanceQ = 3f;
		var go = club.gameObject;
		EngineHost.Step();

		go.SendMessage("RandomizeStartOfConcert");
		go.SendMessage("RandomizeCrowdNoise");
		Assert.InRange(GlobalVariables.GetIntegerValue(120), 0, 6923919);
		Assert.True(GlobalVariables.GetBooleanValue(121));
		Assert.InRange(GlobalVariables.GetIntegerValue(125), 0, 1099999);
		Assert.True(GlobalVariables.GetBooleanValue(126));
		// Fifty samples test the tighter upper bound of the main-hall version against global 125.
		for (int i = 0; i < 50; i++)
		{
			go.SendMessage("RandomizeCrowdNoiseMainHall");
			Assert.InRange(GlobalVariables.GetIntegerValue(125), 0, 1039999);
		}

		Options.SetMusicVolume(0.7f);
		// The current music volume, 0.7, is kept in global 127 before the volume drops to 0, and
		// ResetVolume puts it back.
		go.SendMessage("SetVolumeToZero");
		Assert.Equal(0.7f, GlobalVariables.GetFloatValue(127));
		Assert.Equal(0f, KickStarter.music.volume);
		go.SendMessage("ResetVolume");
		Assert.Equal(0.7f, KickStarter.music.volume);

		go.SendMessage("ApplyEqInstant");
		var mlp = me.GetComponent<AudioLowPassFilter>();
		var mhp = me.GetComponent<AudioHighPassFilter>();
		Assert.Equal(new[] { 800f, 2f, 300f, 3f }, new[] { mlp.cutoffFrequency, mlp.lowpassResonanceQ, mhp.cutoffFrequency, mhp.highpassResonanceQ });
		// Globals 128 to 131 hold low-pass cutoff, low-pass Q, high-pass cutoff and high-pass Q,
		// in that order.
		Assert.Equal(new[] { 800f, 2f, 300f, 3f }, new[] { 128, 129, 130, 131 }.Select(i => GlobalVariables.GetFloatValue(i)));

		go.SendMessage("RemoveEqFilters");
		// Removing the filters takes effect only after a frame.
		EngineHost.Step();
		Assert.Null(me.GetComponent<AudioLowPassFilter>());
		Assert.Null(me.GetComponent<AudioHighPassFilter>());

		lp.cutoffFrequency = 1000f;
		go.SendMessage("ApplyEq");
		mlp = me.GetComponent<AudioLowPassFilter>();
		EngineHost.RunSeconds(0.5f);
		// After half a second the low-pass cutoff is still above the new 1000 target, so ApplyEq
		// fades rather than copies.
		Assert.InRange(mlp.cutoffFrequency, 1001f, 4000f);
		EngineHost.RunSeconds(5f);
		Assert.Equal(1000f, mlp.cutoffFrequency, 0);
		// The high-pass source was not changed, so its cutoff stays at 300.
		Assert.Equal(300f, me.GetComponent<AudioHighPassFilter>().cutoffFrequency, 0);
	}

	[Fact]
	public void MusicPitchDownAndRestore()
	{
		var me = MusicEngine();
		var pd = Make<MusicPitchDown>("Pitch");
		pd.time = 2f;
		EngineHost.Step();
		pd.PitchDown();
		EngineHost.RunSeconds(0.25f);
		// A quarter of a second in, the pitch has fallen into 0.4 to 0.55; by 0.75 s it is near
		// -0.1.
		Assert.InRange(me.pitch, 0.4f, 0.55f);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(-0.1f, me.pitch, 1);
		pd.SendMessage("RestorePitch");
		// RestorePitch sets 1 at once, with no fade.
		Assert.Equal(1f, me.pitch);
	}

	[Fact]
	public void VolumeLowerSetsMixerAndKeepsInitial()
	{
		var me = MusicEngine();
		Options.SetMusicVolume(0.8f);
		var vl = Make<VolumeLower>("Vol");
		vl.volumeDecreasePercentage = 50f;
		EngineHost.Step();
		float db;
		me.outputAudioMixerGroup.audioMixer.GetFloat("musicVolume", out db);
		Assert.Equal(0.8f, GlobalVariables.GetFloatValue(319));
		// Lowering by 50% turns 0.8 into 0.4, written to the mixer in decibels as 20·log10(0.4),
		// about -7.96 dB; global 319 keeps 0.8 and global 320 keeps the decibel value.
		Assert.Equal(20f * Mathf.Log10(0.4f), db, 4);
		Assert.Equal(db, GlobalVariables.GetFloatValue(320));
		KickStarter.music.SetVolume(0.2f);
		vl.VolumeUp();
		// VolumeUp goes back to the saved 0.8, not to the 0.2 set just before.
		Assert.Equal(0.8f, KickStarter.music.volume);

		Object.Destroy(vl.gameObject);
		EngineHost.Step();
		Options.SetMusicVolume(0.5f);
		GlobalVariables.SetFloatValue(320, -1f);
		var keep = Make<VolumeLower>("Vol2");
		keep.mantainLoweredVolume = true;
		keep.volumeDecreasePercentage = 50f;
		// With mantainLoweredVolume set, the globals written earlier are kept: 319 stays 0.8
		// rather than the new 0.5, and 320 keeps the -1 placed in it.
		EngineHost.RunFrames(2);
		Assert.Equal(0.8f, GlobalVariables.GetFloatValue(319));
		Assert.Equal(-1f, GlobalVariables.GetFloatValue(320));
	}

	[Fact]
	public void DestroyCrowdSound()
	{
		// Found by this exact name, then stopped and destroyed within one Step.
		var crowd = Make<AudioSource>("Crowd_AngrySFX");
		crowd.Play();
		Make<DestroyCrowdSoundFX>("D");
		EngineHost.Step();
		Assert.False(crowd.isPlaying);
		Assert.Null(GameObject.Find("Crowd_AngrySFX"));
	}
}
