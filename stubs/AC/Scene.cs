// Stand-in for Adventure Creator's scene parts (AC namespace): the main camera and game cameras, scene
// settings, conversations and their Remember component, the level storage that keeps each scene's saved data,
// the scene changer (previous scene) and the after-scene-change event.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AC
{
	public class _Camera : MonoBehaviour { }

	public class GameCamera2D : _Camera { }

	public class MainCamera : MonoBehaviour
	{
		public _Camera attachedCamera;

		public void SetGameCamera(_Camera newGameCamera) { attachedCamera = newGameCamera; }

		/// <summary>Puts the main camera where the attached game camera is.</summary>
		public void SnapToAttached()
		{
			if (attachedCamera == null) return;
			transform.position = attachedCamera.transform.position;
			transform.rotation = attachedCamera.transform.rotation;
		}

		/// <summary>The part of rect inside the screen area of the wanted aspect ratio, if the settings force one.</summary>
		public Rect LimitMenuToAspect(Rect rect)
		{
			SettingsManager settings = KickStarter.settingsManager;
			if (!settings.forceAspectRatio) return rect;
			float w = Screen.width, h = Screen.height, aspect = settings.wantedAspectRatio;
			Rect area = w / h > aspect
				? new Rect((w - h * aspect) / 2f, 0f, h * aspect, h)
				: new Rect(0f, (h - w / aspect) / 2f, w, w / aspect);
			float xMin = Mathf.Max(rect.xMin, area.xMin), yMin = Mathf.Max(rect.yMin, area.yMin);
			float xMax = Mathf.Max(xMin, Mathf.Min(rect.xMax, area.xMax)), yMax = Mathf.Max(yMin, Mathf.Min(rect.yMax, area.yMax));
			return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
		}
	}

	public class SceneSettings : MonoBehaviour
	{
		/// <summary>Turns on the menus that appear during gameplay.</summary>
		public void InitInGameMenus()
		{
			foreach (Menu menu in PlayerMenus.menus)
				if (menu.appearType == AppearType.DuringGameplay) menu.TurnOn();
		}
	}

	[System.Serializable]
	public class ButtonDialog
	{
		public int ID;
		public bool isOn = true;
		public bool isLocked;
		public bool hasBeenChosen;
	}

	public class Conversation : MonoBehaviour
	{
		public List<ButtonDialog> options = new List<ButtonDialog>();
	}

	/// <summary>A component whose data is kept per scene: stored when it goes away with its scene, given back when the scene loads again.</summary>
	public abstract class Remember : MonoBehaviour
	{
		public int constantID;

		public abstract string SaveData();
		public abstract void LoadData(string stringData);

		protected virtual void OnDestroy()
		{
			if (constantID != 0) KickStarter.levelStorage.Store(this);
		}
	}

	[System.Serializable]
	public class ConversationData
	{
		public List<ButtonDialog> options = new List<ButtonDialog>();
	}

	/// <summary>Saves the state (on, locked, chosen) of the Conversation's options on the same object.</summary>
	public class RememberConversation : Remember
	{
		public override string SaveData()
		{
			return JsonUtility.ToJson(new ConversationData { options = GetComponent<Conversation>().options });
		}

		public override void LoadData(string stringData)
		{
			Conversation conversation = GetComponent<Conversation>();
			foreach (ButtonDialog saved in JsonUtility.FromJson<ConversationData>(stringData).options)
			{
				ButtonDialog option = conversation.options.Find(o => o.ID == saved.ID);
				if (option == null) continue;
				option.isOn = saved.isOn;
				option.isLocked = saved.isLocked;
				option.hasBeenChosen = saved.hasBeenChosen;
			}
		}
	}

	[System.Serializable]
	public class ScriptData
	{
		public int objectID;
		public string data;

		public ScriptData(int objectID, string data) { this.objectID = objectID; this.data = data; }
	}

	[System.Serializable]
	public class SingleLevelData
	{
		public string sceneName;
		public int sceneNumber;
		public List<ScriptData> allScriptData = new List<ScriptData>();
	}

	/// <summary>Each scene's saved data (one entry per scene name, numbered as the scene's last load).</summary>
	public class LevelStorage
	{
		public List<SingleLevelData> allLevelData = new List<SingleLevelData>();

		SingleLevelData Find(Scene scene) { return allLevelData.Find(l => l.sceneName == scene.name); }

		internal void Store(Remember remember)
		{
			Scene scene = remember.gameObject.scene;
			SingleLevelData level = Find(scene);
			if (level == null) allLevelData.Add(level = new SingleLevelData { sceneName = scene.name });
			level.sceneNumber = scene.buildIndex;
			level.allScriptData.RemoveAll(d => d.objectID == remember.constantID);
			level.allScriptData.Add(new ScriptData(remember.constantID, remember.SaveData()));
		}

		internal void ReturnCurrentLevelData()
		{
			Scene scene = SceneManager.GetActiveScene();
			SingleLevelData level = Find(scene);
			if (level == null) return;
			foreach (Remember remember in Object.FindObjectsOfType<Remember>())
			{
				ScriptData saved = level.allScriptData.Find(d => d.objectID == remember.constantID);
				if (saved != null && remember.gameObject.scene == scene) remember.LoadData(saved.data);
			}
		}
	}

	public class SceneInfo
	{
		public string name;
		public int number;

		public SceneInfo(Scene scene) { name = scene.name; number = scene.buildIndex; }
	}

	public enum LoadingGame { No, JustSwitchingPlayer }

	/// <summary>Follows scene loads: keeps the previous scene, gives the new scene its stored data and calls OnAfterChangeScene.</summary>
	public class SceneChanger
	{
		SceneInfo current = new SceneInfo(SceneManager.GetActiveScene());
		SceneInfo previous;

		public SceneChanger() { Hook(); }

		/// <summary>The scene active before the last load (the active one if none was loaded yet).</summary>
		public SceneInfo GetPreviousSceneInfo(bool forceBuildIndex = true) { return previous ?? current; }

		/// <summary>Follows SceneManager.sceneLoaded (again, if the engine was reset).</summary>
		internal void Hook()
		{
			SceneManager.sceneLoaded -= OnSceneLoaded;
			SceneManager.sceneLoaded += OnSceneLoaded;
		}

		static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			SceneChanger changer = KickStarter.sceneChanger;
			changer.previous = changer.current;
			changer.current = new SceneInfo(scene);
			KickStarter.levelStorage.ReturnCurrentLevelData();
			EventManager.Call_OnAfterChangeScene(LoadingGame.No);
		}
	}

	public delegate void Delegate_AfterSceneChange(LoadingGame loadingGame);

	public class EventManager
	{
		static Delegate_AfterSceneChange afterChangeScene;

		public static event Delegate_AfterSceneChange OnAfterChangeScene
		{
			add { KickStarter.sceneChanger.Hook(); afterChangeScene += value; }
			remove { afterChangeScene -= value; }
		}

		internal static void Call_OnAfterChangeScene(LoadingGame loadingGame)
		{
			if (afterChangeScene != null) afterChangeScene(loadingGame);
		}

		internal static void Clear() { afterChangeScene = null; }
	}
}
