// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject. Objects live in the scenes that EngineHost keeps; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		int instanceId = nextId++;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags { get; set; }

		internal virtual Object CloneObject() { var o = (Object)MemberwiseClone(); o.instanceId = nextId++; return o; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return instanceId; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj != null) EngineHost.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj != null) EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// The stub marks the root of any object passed in as persistent, even when the object
			// is a child, unlike Unity, which applies DontDestroyOnLoad only to root GameObjects
			// and only warns for a child.
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)EngineHost.Clone(original, parent, null, null, worldPositionStays);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)EngineHost.Clone(original, null, position, rotation);
		}
		public static Object Instantiate(Object original) { return EngineHost.Clone(original, null, null, null); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.AllSceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	[Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		internal bool isAsset;
		internal Scene sceneOf;
		bool selfActive = true;

		/// <summary>
		/// A plain field that stores any string, unlike Unity, where assigning a tag that is not
		/// defined in the project's tag list throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			AddComponentInternal(typeof(Transform), false);
			EngineHost.Register(this);
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool rectTransform)
		{
			this.name = name;
			AddComponentInternal(rectTransform ? typeof(RectTransform) : typeof(Transform), false);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Scene scene { get { return sceneOf; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !selfActive) return false;
				Transform p = transform.parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) EngineHost.ActivationChanged(this, !was);
		}

		public Component AddComponent(Type type)
		{
			return AddComponentInternal(type, true);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponentInternal(Type type, bool notify)
		{
			if (type == typeof(RectTransform) && components.Count > 0 && !(components[0] is RectTransform))
			{
				var rt = new RectTransform();
				rt.CopyFrom(transform);
				rt.gameObjectRef = this;
				components[0] = rt;
				return rt;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && GetComponent(t) == null) AddComponentInternal(t, notify);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = this;
			components.Add(c);
			if (notify) EngineHost.ComponentAdded(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && EngineHost.Invoke(mb, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				string first = path.Split('/')[0];
				// a leading '/' starts at a root; else the path starts at any object
				foreach (GameObject root in name.StartsWith("/") ? EngineHost.RootObjects() : EngineHost.AllSceneObjects())
					if (root.name == first && root.activeInHierarchy)
					{
						if (path == first) return root;
						Transform t = root.transform.Find(path.Substring(first.Length + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in EngineHost.AllSceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.AllSceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;
		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef?.transform; } }
		public override string name { get { return gameObjectRef != null ? gameObjectRef.name : base.name; } set { if (gameObjectRef != null) gameObjectRef.name = value; else base.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		internal Component CloneShallow() { return (Component)CloneObject(); }
		internal virtual void ResetClone(GameObject owner) { gameObjectRef = owner; }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				bool was = isActiveAndEnabled;
				isEnabled = value;
				if (was != isActiveAndEnabled) EngineHost.EnabledChanged(this, !was);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledNotified;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal override void ResetClone(GameObject owner)
		{
			base.ResetClone(owner);
			awoken = started = enabledNotified = false;
			coroutines = new List<Coroutine>();
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines) if (c.methodName == methodName) c.stopped = true;
		}
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.stopped = true; }

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			// The stub calls only Awake on the new instance, unlike Unity, which also calls
			// OnEnable when a ScriptableObject is created.
			EngineHost.Invoke(so, "Awake", null);
			return so;
		}
	}
}
