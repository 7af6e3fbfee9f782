// Stand-in for Unity's engine services: Time, Input, Event, PlayerPrefs (kept in a file on Save), Resources
// (assets the host registers by path), JsonUtility (public fields), Debug (prints), Application, Screen and
// SceneManager, plus the inspector attributes that the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
		}
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt; unscaledTime += dt; realtimeSinceStartup += dt;
			deltaTime = dt * timeScale; time += deltaTime;
			frameCount++;
		}
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2 }

	/// <summary>The host sets axes, keys and buttons; a key or button pressed this frame is "down" for one frame.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

		internal static void Reset() { axes.Clear(); held.Clear(); down.Clear(); up.Clear(); }
		internal static void EndFrame() { down.Clear(); up.Clear(); }

		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void Press(string name) { held.Add(name); down.Add(name); }
		public static void Release(string name) { if (held.Remove(name)) up.Add(name); }
		static string KeyName(KeyCode key) { return key >= KeyCode.Mouse0 ? "mouse " + (key - KeyCode.Mouse0) : key.ToString().ToLowerInvariant(); }
		public static void Press(KeyCode key) { Press(KeyName(key)); Event.Queue(key); }
		public static void Release(KeyCode key) { Release(KeyName(key)); }

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(KeyName(key)); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
	}

	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }

	public class Event
	{
		static readonly Queue<Event> queued = new Queue<Event>();
		public static Event current;
		public EventType type = EventType.Repaint;
		public KeyCode keyCode;
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }

		internal static void Queue(KeyCode key) { queued.Enqueue(key >= KeyCode.Mouse0 ? new Event { type = EventType.MouseDown } : new Event { type = EventType.KeyDown, keyCode = key }); }
		internal static Event Next()
		{
			return queued.Count > 0 ? queued.Dequeue() : new Event();
		}
	}

	/// <summary>Preferences held in memory and written to a file by Save, so that a new run reads them.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		/// <summary>
		/// Unlike Unity, which keeps preferences in a store of its own on each platform, values
		/// here are loaded lazily from this JSON file under the temp folder and written back only
		/// by Save; Unload drops the cache so that the next access reads the file again.
		/// </summary>
		public static string FilePath = Path.Combine(Path.GetTempPath(), "unity-stand-in-playerprefs.json");

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}
		internal static void Unload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			float f; return Values.ContainsKey(key) && float.TryParse(Values[key], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}
	}

	/// <summary>Assets that the host registers under a path ("Folder/Name"), as a Resources folder holds them.</summary>
	public static class Resources
	{
		internal static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		public static void Register(string path, Object asset)
		{
			EngineHost.MakeTemplate(asset);
			if (string.IsNullOrEmpty(asset.name)) asset.name = path.Substring(path.LastIndexOf('/') + 1);
			assets.Add(new KeyValuePair<string, Object>(path, asset));
		}
		public static Object Load(string path) { return assets.Where(a => a.Key == path).Select(a => a.Value).FirstOrDefault(); }
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string folder = path.TrimEnd('/') + "/";
			return assets.Where(a => a.Key == path || a.Key.StartsWith(folder)).Select(a => a.Value).OfType<T>().ToArray();
		}
	}

	/// <summary>Public fields and [SerializeField] fields to and from JSON, as the engine's serializer does.</summary>
	public static class JsonUtility
	{
		/// <summary>
		/// With IncludeFields the serializer writes public fields and public properties but skips
		/// private fields even when they carry [SerializeField]; Unity's JsonUtility ignores
		/// properties and includes those private fields.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions(options) { WriteIndented = prettyPrint });
		}
		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			return JsonSerializer.Deserialize(json, type, options);
		}
	}

	public static class Debug
	{
		static void Write(string level, object message)
		{
			string line = level + Convert.ToString(message, System.Globalization.CultureInfo.InvariantCulture);
			EngineHost.Log.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	/// <summary>Immediate-mode buttons: one answers true in the frame after the host clicks its text.</summary>
	public static class GUILayout
	{
		internal static readonly HashSet<string> clicks = new HashSet<string>();
		public static void Click(string text) { clicks.Add(text); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static bool Button(string text, params GUILayoutOption[] options) { return clicks.Remove(text); }
	}
	public sealed class GUILayoutOption { }

	public enum RuntimePlatform { WindowsPlayer = 2, OSXPlayer = 1, LinuxPlayer = 13, WindowsEditor = 7, LinuxEditor = 16, Switch = 32 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Always true here; in Unity this is false while the editor is not in play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static readonly List<string> OpenedURLs = new List<string>();
		internal static void Reset() { platform = RuntimePlatform.LinuxPlayer; OpenedURLs.Clear(); }
		public static void Quit() { Debug.Log("Application.Quit"); EngineHost.QuitRequested = true; }
		public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("Opening URL: " + url); }
	}

	public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
	public struct Resolution
	{
		public int width, height;
		public override string ToString() { return width + " x " + height; }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;
		public static Resolution[] resolutions = { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
		internal static void Reset()
		{
			width = 1920; height = 1080; fullScreenMode = FullScreenMode.FullScreenWindow;
			resolutions = new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
		}
		/// <summary>
		/// Takes effect at once here, whereas Unity applies a resolution change only after the
		/// current frame finishes.
		/// </summary>
		public static void SetResolution(int w, int h, FullScreenMode mode) { width = w; height = h; fullScreenMode = mode; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		/// <summary>
		/// Only the one-type constructor exists here, so m_Type1 and m_Type2 stay null; Unity also
		/// has constructors taking two or three types.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal string sceneName;
		internal int index;
		public string name { get { return sceneName; } }
		public int buildIndex { get { return index; } }
		public static bool operator ==(Scene a, Scene b) { return a.sceneName == b.sceneName && a.index == b.index; }
		public static bool operator !=(Scene a, Scene b) { return !(a == b); }
		public override bool Equals(object o) { return o is Scene s && s == this; }
		public override int GetHashCode() { return (sceneName ?? "").GetHashCode(); }
	}

	public static class SceneManager
	{
		static Scene active = new Scene { sceneName = "Boot", index = 0 };
		static int loads;
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		internal static void Reset() { active = new Scene { sceneName = "Boot", index = 0 }; loads = 0; sceneLoaded = null; }

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		/// <summary>
		/// The mode is ignored, so every load replaces the scene and sceneLoaded always reports
		/// Single. Outside a host frame the load happens at once, and inside one only pendingScene
		/// is set, whereas Unity always completes a LoadScene call in the next frame.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			EngineHost.pendingScene = sceneName;
			if (!EngineHost.InFrame) DoLoad();
		}
		internal static void DoLoad()
		{
			string sceneName = EngineHost.pendingScene;
			EngineHost.pendingScene = null;
			// buildIndex counts loads from 1 rather than reading the Build Settings list as Unity
			// does, so the same scene loaded twice gets two indices.
			active = new Scene { sceneName = sceneName, index = ++loads };
			EngineHost.LoadScene(sceneName);
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
		}
	}
}
