// Stand-in for Adventure Creator's KickStarter and its managers (AC namespace): static access to the managers
// (plain objects made on first use) and to the scene objects (found in the scene, else made); the host can set
// any of them, and KickStarter.Reset() starts a new run of the game.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	/// <summary>
	/// KickStarter is a static class here and needs no scene object, unlike Adventure Creator,
	/// where KickStarter is a component on the game engine object.
	/// </summary>
	public static class KickStarter
	{
		static SettingsManager settingsManagerRef;
		static SpeechManager speechManagerRef;
		static RuntimeLanguages runtimeLanguagesRef;
		static RuntimeInventory runtimeInventoryRef;
		static StateHandler stateHandlerRef;
		static PlayerInteraction playerInteractionRef;
		static SceneChanger sceneChangerRef;
		static LevelStorage levelStorageRef;
		static Player playerRef;
		static PlayerInput playerInputRef;
		static MainCamera mainCameraRef;
		static Music musicRef;
		static SceneSettings sceneSettingsRef;

		static KickStarter() { sceneChangerRef = new SceneChanger(); }

		/// <summary>
		/// In this stub the getter makes a plain new manager on first use, unlike Adventure
		/// Creator, whose managers are ScriptableObject assets taken from its References asset.
		/// </summary>
		public static SettingsManager settingsManager { get { return settingsManagerRef ?? (settingsManagerRef = new SettingsManager()); } set { settingsManagerRef = value; } }
		public static SpeechManager speechManager { get { return speechManagerRef ?? (speechManagerRef = new SpeechManager()); } set { speechManagerRef = value; } }
		public static RuntimeLanguages runtimeLanguages { get { return runtimeLanguagesRef ?? (runtimeLanguagesRef = new RuntimeLanguages()); } set { runtimeLanguagesRef = value; } }
		public static RuntimeInventory runtimeInventory { get { return runtimeInventoryRef ?? (runtimeInventoryRef = new RuntimeInventory()); } set { runtimeInventoryRef = value; } }
		public static StateHandler stateHandler { get { return stateHandlerRef ?? (stateHandlerRef = new StateHandler()); } set { stateHandlerRef = value; } }
		public static PlayerInteraction playerInteraction { get { return playerInteractionRef ?? (playerInteractionRef = new PlayerInteraction()); } set { playerInteractionRef = value; } }
		public static SceneChanger sceneChanger { get { return sceneChangerRef ?? (sceneChangerRef = new SceneChanger()); } set { sceneChangerRef = value; } }
		public static LevelStorage levelStorage { get { return levelStorageRef ?? (levelStorageRef = new LevelStorage()); } set { levelStorageRef = value; } }

		public static Player player { get { return SceneObject(ref playerRef, "Player", false); } set { playerRef = value; } }
		public static PlayerInput playerInput { get { return SceneObject(ref playerInputRef, "PlayerInput", true); } set { playerInputRef = value; } }
		public static MainCamera mainCamera { get { return SceneObject(ref mainCameraRef, "MainCamera", false); } set { mainCameraRef = value; } }
		public static SceneSettings sceneSettings { get { return SceneObject(ref sceneSettingsRef, "SceneSettings", false); } set { sceneSettingsRef = value; } }
		public static Music music
		{
			get
			{
				if (musicRef == null) musicRef = Object.FindObjectOfType<Music>();
				if (musicRef == null) SceneObject(ref musicRef, "Music", true).SetVolume(Options.GetMusicVolume());
				return musicRef;
			}
			set { musicRef = value; }
		}

		static T SceneObject<T>(ref T cached, string name, bool persistent) where T : Component
		{
			if (cached == null) cached = Object.FindObjectOfType<T>();
			if (cached == null)
			{
				cached = new GameObject(name).AddComponent<T>();
				if (persistent) Object.DontDestroyOnLoad(cached.gameObject);
			}
			return cached;
		}

		/// <summary>Forgets every manager, scene object, variable, menu, option and stored level, as a new run of the game.</summary>
		public static void Reset()
		{
			settingsManagerRef = null; speechManagerRef = null; runtimeLanguagesRef = null; runtimeInventoryRef = null;
			stateHandlerRef = null; playerInteractionRef = null; levelStorageRef = null;
			playerRef = null; playerInputRef = null; mainCameraRef = null; musicRef = null; sceneSettingsRef = null;
			GlobalVariables.Clear();
			LocalVariables.Clear();
			Options.Unload();
			PlayerMenus.menus.Clear();
			ActionRunner.Reset();
			EventManager.Clear();
			sceneChangerRef = new SceneChanger();
		}
	}

	public enum InputMethod { MouseAndKeyboard, KeyboardOrController }
	public enum MovementMethod { PointAndClick, Direct, StraightToCursor }

	public class SettingsManager
	{
		public InputMethod inputMethod = InputMethod.MouseAndKeyboard;
		public MovementMethod movementMethod = MovementMethod.PointAndClick;
		public bool forceAspectRatio;
		public float wantedAspectRatio = 16f / 9f;
	}

	public class SpeechManager
	{
		public float screenTimeFactor = 0.1f;
	}

	public enum GameState { Normal, Cutscene, DialogOptions, Paused }

	public class StateHandler
	{
		public GameState gameState = GameState.Normal;

		public bool IsPaused() { return gameState == GameState.Paused; }

		/// <summary>Gameplay: the normal state, with no action list still running.</summary>
		public bool IsInGameplay() { return gameState == GameState.Normal && !ActionRunner.AnyRunning; }
	}

	public class PlayerInteraction
	{
		public Hotspot hotspotMovingTo;

		public void StopMovingToHotspot() { hotspotMovingTo = null; }
	}

	[System.Serializable]
	public class InvItem
	{
		public int id;

		public InvItem(int id) { this.id = id; }
	}

	public class RuntimeInventory
	{
		public List<InvItem> localItems = new List<InvItem>();

		public void Add(int id)
		{
			if (localItems.Exists(item => item.id == id)) return;
			localItems.Add(new InvItem(id));
		}

		/// <summary>Replaces localItems by a new list without the item, so a caller walking the old list is not broken.</summary>
		public void Remove(int id)
		{
			localItems = localItems.FindAll(item => item.id != id);
		}
	}
}
