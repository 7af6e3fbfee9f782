// Stand-in for the Unity player loop: the host (a test or example/) builds objects and calls Step to run a
// frame. A frame runs, in the engine's order: Awake/OnEnable of new objects, Start, FixedUpdate, Update,
// coroutines, LateUpdate, OnWillRenderObject/OnRenderImage (nothing drawn), OnGUI (twice:
// for a Layout event, then for the next queued event or a Repaint), end-of-frame
// coroutines, deferred destroys and scene loads. Messages are found by name whatever their visibility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly List<Coroutine> running = new List<Coroutine>();
		internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		internal static string pendingScene;
		static float fixedAccumulator, fixedTime;

		public static bool InFrame { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static readonly List<string> Log = new List<string>();

		/// <summary>Drops every object, coroutine and in-memory setting, as a new run of the game.</summary>
		public static void Reset()
		{
			roots.Clear(); destroyQueue.Clear(); running.Clear(); sceneBuilders.Clear(); Log.Clear();
			pendingScene = null; fixedAccumulator = fixedTime = 0f; QuitRequested = false; InFrame = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.Unload(); Resources.assets.Clear();
			Screen.Reset(); Application.Reset(); SceneManager.Reset(); Random.InitState(0);
			EventSystems.EventSystem.current = null;
			Camera.mainCamera = null;
			GUILayout.clicks.Clear();
			Rewired.ReInput.players = new Rewired.ReInput.PlayerHelper();
			AC.KickStarter.Reset();
		}

		/// <summary>Registers what a scene holds, built when SceneManager loads it.</summary>
		public static void RegisterScene(string sceneName, Action build) { sceneBuilders[sceneName] = build; }

		/// <summary>Takes a template (a prefab) out of the scene: it is not found, updated or drawn.</summary>
		public static T MakeTemplate<T>(T obj) where T : Object
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) { roots.Remove(go); go.isAsset = true; }
			return obj;
		}

		public static void Step(float deltaTime = 1f / 60f)
		{
			if (QuitRequested) return;
			Flush();
			InFrame = true;
			try
			{
				Time.Advance(deltaTime);
				foreach (MonoBehaviour mb in Behaviours()) if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Invoke(mb, "Start", null); }
				fixedAccumulator += deltaTime;
				float frameTime = Time.time;
				// There is no cap on the catch-up: a deltaTime five times fixedDeltaTime runs five
				// FixedUpdates in this frame, however many that is, where Unity stops at
				// Time.maximumDeltaTime.
				while (fixedAccumulator >= Time.fixedDeltaTime)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime; // as the engine answers in FixedUpdate, on its fixed clock
					Time.time = fixedTime += Time.fixedDeltaTime;
					Broadcast("FixedUpdate");
					Time.deltaTime = deltaTime * Time.timeScale;
					Time.time = frameTime;
				}
				Broadcast("Update");
				ResumeCoroutines(false);
				Broadcast("LateUpdate");
				Broadcast("OnWillRenderObject");
				foreach (MonoBehaviour mb in Behaviours())
				{
					MethodInfo render = FindMethod(mb.GetType(), "OnRenderImage");
					if (render != null && mb.isActiveAndEnabled && mb.GetComponent<Camera>() != null)
						Call(render, mb, new object[] { new RenderTexture(Screen.width, Screen.height, 0), null });
				}
				Event.current = new Event { type = EventType.Layout };
				Broadcast("OnGUI");
				Event.current = Event.Next();
				Broadcast("OnGUI");
				Event.current = null;
				ResumeCoroutines(true);
				ProcessDestroys();
				Input.EndFrame();
			}
			finally { InFrame = false; }
			if (pendingScene != null) SceneManager.DoLoad();
		}

		public static void RunFrames(int frames, float deltaTime = 1f / 60f) { for (int i = 0; i < frames; i++) Step(deltaTime); }
		public static void RunSeconds(float seconds, float deltaTime = 1f / 60f)
		{
			int frames = Mathf.CeilToInt(seconds / deltaTime - 0.0001f);
			RunFrames(frames, deltaTime);
		}

		/// <summary>Awake and OnEnable for what was added or activated since the last frame.</summary>
		public static void Flush()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours()) any |= Wake(mb);
			}
		}

		static bool Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return false;
			bool did = false;
			if (!mb.awoken) { mb.awoken = true; Invoke(mb, "Awake", null); did = true; }
			if (mb.isActiveAndEnabled && !mb.enabledNotified) { mb.enabledNotified = true; Invoke(mb, "OnEnable", null); did = true; }
			return did;
		}

		static void Sleep(MonoBehaviour mb, bool stopCoroutines)
		{
			if (stopCoroutines) mb.StopAllCoroutines();
			if (mb.enabledNotified) { mb.enabledNotified = false; Invoke(mb, "OnDisable", null); }
		}

		internal static void Register(GameObject go) { go.sceneOf = SceneManager.GetActiveScene(); roots.Add(go); }
		internal static void Unroot(GameObject go) { roots.Remove(go); }
		internal static void Reroot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
		internal static IEnumerable<GameObject> RootObjects() { return roots.Where(r => !r.destroyed).ToList(); }
		internal static IEnumerable<GameObject> AllSceneObjects()
		{
			return RootObjects().SelectMany(r => r.transform.SelfAndDescendants()).Select(t => t.gameObject).ToList();
		}
		static List<MonoBehaviour> Behaviours()
		{
			return AllSceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void ComponentAdded(Component c)
		{
			// Outside a frame, Awake and OnEnable of the new component wait for the next Flush or
			// Step, where Unity runs Awake inside AddComponent.
			if (InFrame && c is MonoBehaviour mb) Wake(mb);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Transform t in go.transform.SelfAndDescendants().ToList())
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive) { if (InFrame) Wake(mb); }
					else if (!t.gameObject.activeInHierarchy) Sleep(mb, true);
				}
		}

		internal static void EnabledChanged(Behaviour b, bool nowActive)
		{
			if (!(b is MonoBehaviour mb)) return;
			if (nowActive) { if (InFrame || mb.awoken) Wake(mb); }
			else Sleep(mb, false);
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.isActiveAndEnabled || !mb.started && message != "OnGUI") continue;
				if (message == "OnWillRenderObject" && !(mb.GetComponent<Renderer>() is Renderer r && r.enabled)) continue; // sent for what renders
				MethodInfo m = FindMethod(mb.GetType(), message);
				if (m != null) Call(m, mb, null);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message by name, as SendMessage and the frame do; false when there is no such method.</summary>
		public static bool Invoke(object target, string method, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), method);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			Call(m, target, args);
			return true;
		}

		static void Call(MethodInfo m, object target, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args);
				// Any message that returns an enumerator is started as a coroutine, Update and
				// Awake included, which Unity does not run as coroutines.
				if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
		{
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			owner.coroutines.Add(c);
			running.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (c.stopped || c.owner.destroyed || !c.routine.MoveNext()) { Finish(c); return; }
			}
			catch (Exception e) { Debug.LogException(e); Finish(c); return; }
			object y = c.routine.Current;
			c.wait = y;
			c.frame = Time.frameCount;
			c.until = y is WaitForSeconds w ? Time.time + w.seconds : y is WaitForSecondsRealtime r ? Time.realtimeSinceStartup + r.seconds : 0f;
			if (y is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
		}

		static void Finish(Coroutine c) { c.done = true; running.Remove(c); c.owner.coroutines.Remove(c); }

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in running.ToList())
			{
				if (c.done) continue;
				if (c.stopped || c.owner.destroyed) { Finish(c); continue; }
				object w = c.wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= c.until - 0.00001f && c.frame < Time.frameCount;
				else if (w is WaitForSecondsRealtime) ready = Time.realtimeSinceStartup >= c.until - 0.00001f;
				else if (w is Coroutine inner) ready = inner.done;
				else if (w is CustomYieldInstruction custom) ready = !custom.keepWaiting;
				else ready = c.frame < Time.frameCount;
				if (ready) Advance(c);
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void ProcessDestroys()
		{
			foreach (var pair in destroyQueue.ToList())
				if (pair.Value <= Time.time + 0.00001f) { destroyQueue.Remove(pair); DestroyNow(pair.Key); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
					foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c);
				foreach (Transform t in go.transform.SelfAndDescendants().ToList()) t.gameObject.destroyed = true;
				if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
				roots.Remove(go);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Sleep(mb, true);
				if (mb.awoken) Invoke(mb, "OnDestroy", null);
			}
			if (!(c is Transform)) c.destroyed = true;
		}

		internal static void LoadScene(string sceneName)
		{
			foreach (GameObject go in RootObjects())
				if (!go.persistent) DestroyNow(go);
			foreach (var pair in destroyQueue.ToList()) if (pair.Key.destroyed) destroyQueue.Remove(pair);
			Action build;
			if (sceneBuilders.TryGetValue(sceneName, out build)) build();
			foreach (GameObject go in RootObjects()) if (!go.persistent) go.sceneOf = SceneManager.GetActiveScene();
			Flush();
		}

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays = false)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.CloneObject();
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			Transform t = copy.transform;
			if (parent != null)
			{
				t.parentRef = parent;
				parent.children.Add(t);
				if (worldPositionStays) t.position = source.transform.position;
			}
			else roots.Add(copy);
			copy.sceneOf = SceneManager.GetActiveScene();
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			// Outside a frame, the copy's Awake and OnEnable wait for the next Flush or Step,
			// where Unity calls them within Instantiate.
			if (InFrame) Flush();
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.transform is RectTransform);
			map[source] = copy;
			copy.tag = source.tag; copy.layer = source.layer;
			if (!source.activeSelf) copy.SetActive(false);
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
			if (st is RectTransform srt)
			{
				var crt = (RectTransform)ct;
				crt.sizeDelta = srt.sizeDelta; crt.pivot = srt.pivot; crt.anchorMin = srt.anchorMin; crt.anchorMax = srt.anchorMax;
			}
			map[st] = ct;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component componentCopy = c.CloneShallow();
				componentCopy.ResetClone(copy);
				copy.components.Add(componentCopy);
				map[c] = componentCopy;
			}
			foreach (Transform child in st.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parentRef = ct;
				ct.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType.Assembly == typeof(Object).Assembly && f.DeclaringType.Namespace == "UnityEngine" && f.IsAssembly) continue;
					object v = f.GetValue(c);
					Object o = v as Object;
					if (o != null) { Object m; if (map.TryGetValue(o, out m)) f.SetValue(c, m); }
					else if (v is Array a)
					{
						var arrayCopy = (Array)a.Clone();
						for (int i = 0; i < arrayCopy.Length; i++) if (arrayCopy.GetValue(i) is Object e && map.ContainsKey(e)) arrayCopy.SetValue(map[e], i);
						f.SetValue(c, arrayCopy);
					}
					else if (v is IList list && v.GetType().IsGenericType && !(v is IEnumerator))
					{
						var listCopy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) listCopy.Add(e is Object eo && map.ContainsKey(eo) ? map[eo] : e);
						f.SetValue(c, listCopy);
					}
					else if (v is IDictionary) f.SetValue(c, Activator.CreateInstance(v.GetType())); // not serialised: a new one, as its initialiser makes
				}
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool stopped, done;
		internal object wait;
		internal int frame;
		internal float until;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>
	/// Unity's takes its seconds in a constructor; this one has none, so seconds stays 0 and its
	/// wait is over as soon as the realtime clock is checked.
	/// </summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		internal readonly float seconds;
		public override bool keepWaiting { get { return false; } }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
