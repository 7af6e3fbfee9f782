// Stand-in for Unity's built-in components and assets that hold state for the scripts: renderers, sprites,
// materials and shaders, cameras, lights, animators, audio sources, filters and mixers, 2D physics bodies,
// colliders and joints, text meshes and fonts. They keep values; nothing is drawn, simulated or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Material sharedMaterial;
		/// <summary>
		/// Gives sharedMaterial itself, not the per-renderer copy Unity makes on first use, so a
		/// change reaches every renderer that shares it; a null one becomes a new Sprites/Default
		/// material.
		/// </summary>
		public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material(Shader.Find("Sprites/Default"))); } set { sharedMaterial = value; } }
		public int sortingOrder;
		public int sortingLayerID;
		internal MaterialPropertyBlock block;
		public void SetPropertyBlock(MaterialPropertyBlock properties) { block = properties; }
		public void GetPropertyBlock(MaterialPropertyBlock dest) { if (block != null) dest.CopyFrom(block); }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	/// <summary>A blank placeholder image with a name and a size in pixels.</summary>
	public class Sprite : Object
	{
		public Rect rect = new Rect(0, 0, 16, 16);
		public float pixelsPerUnit = 16f;
		public Vector2 pivot = new Vector2(8, 8);
		public Texture2D texture;
		public bool packed;
		public SpritePackingMode packingMode;
		public Rect textureRect { get { return rect; } }
		public Vector2 textureRectOffset { get { return Vector2.zero; } }
		/// <summary>
		/// Unity has no public Sprite constructor; here a name and a size make a sprite whose pivot
		/// sits at its centre.
		/// </summary>
		public Sprite(string name, float width = 16, float height = 16) { this.name = name; rect = new Rect(0, 0, width, height); pivot = new Vector2(width / 2, height / 2); }
	}

	public enum SpritePackingMode { Tight, Rectangle }

	public class Texture : Object
	{
		public int width, height;
	}
	public class Texture2D : Texture
	{
		public int mipmapCount = 1;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
	}

	/// <summary>Shaders are names: Find gives a shader of any name, as if the project held it.</summary>
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) { shader = source.shader; name = source.name; values = new Dictionary<string, object>(source.values); }
		internal override Object CloneObject() { return new Material(this); }
		public bool HasProperty(string name) { return values.ContainsKey(name); }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetInt(string name, int value) { values[name] = (float)value; }
		public void SetColor(string name, Color value) { values[name] = value; }
		public void SetVector(string name, Vector4 value) { values[name] = value; }
		public void SetMatrix(string name, Matrix4x4 value) { values[name] = value; }
		public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) && v is float f ? f : 0f; }
		public Vector4 GetVector(string name) { object v; return values.TryGetValue(name, out v) && v is Vector4 c ? c : Vector4.zero; }
		public void EnableKeyword(string keyword) { values["keyword:" + keyword] = true; }
		public void DisableKeyword(string keyword) { values.Remove("keyword:" + keyword); }
	}

	public sealed class MaterialPropertyBlock
	{
		readonly Material values = new Material((Shader)null);
		internal void CopyFrom(MaterialPropertyBlock other) { foreach (var p in other.values.values) values.values[p.Key] = p.Value; }
		public void SetFloat(string name, float value) { values.SetFloat(name, value); }
		public void SetVector(string name, Vector4 value) { values.SetVector(name, value); }
		public float GetFloat(string name) { return values.GetFloat(name); }
	}

	public static class Graphics
	{
		public static Material lastMaterial;
		/// <summary>
		/// Nothing is copied, unlike Unity's Blit; the overload with a material only keeps that
		/// material in lastMaterial.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { lastMaterial = mat; }
	}

	/// <summary>An orthographic camera: world, screen and viewport conversions from its position, size and rect.</summary>
	public class Camera : Behaviour
	{
		internal static Camera mainCamera;
		public static Camera main
		{
			get
			{
				if (mainCamera != null && mainCamera.isActiveAndEnabled) return mainCamera;
				return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
			}
		}
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public int pixelWidth { get { return Mathf.RoundToInt(Screen.width * rect.width); } }
		public int pixelHeight { get { return Mathf.RoundToInt(Screen.height * rect.height); } }
		public Rect pixelRect { get { return new Rect(Screen.width * rect.x, Screen.height * rect.y, pixelWidth, pixelHeight); } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		public Matrix4x4 worldToCameraMatrix
		{
			get { return Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
		}
		public Matrix4x4 projectionMatrix
		{
			get { return Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane); }
			// A set projection is ignored and the getter always builds the orthographic one,
			// unlike Unity, which uses the set matrix until it is reset.
			set { }
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(0.5f + local.x / (2f * orthographicSize * aspect), 0.5f + local.y / (2f * orthographicSize), local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var local = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	/// <summary>The length of each state's clip, by state name, as the host gives it.</summary>
	public class RuntimeAnimatorController : Object
	{
		public readonly Dictionary<string, float> stateLengths = new Dictionary<string, float>();
	}

	public struct AnimatorStateInfo
	{
		internal float m_Length;
		public float length { get { return m_Length; } }
	}

	/// <summary>Records the state it is told to play; answers that state's length from its controller.</summary>
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public string currentState;
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		/// <summary>
		/// The layer and normalizedTime are ignored; only the state name is kept.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float length = 0f;
			if (runtimeAnimatorController != null && currentState != null) runtimeAnimatorController.stateLengths.TryGetValue(currentState, out length);
			return new AnimatorStateInfo { m_Length = length };
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts 60 seconds unless the host sets length, where Unity's length is
		/// read-only and comes from the audio data.
		/// </summary>
		public float length = 60f;
	}

	/// <summary>Its time runs with the frames while it plays; nothing is heard.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		float position;
		bool playing;
		int lastFrame = -1;
		public bool isPlaying { get { Tick(); return playing; } }
		public float time { get { Tick(); return position; } set { Tick(); position = value; } }

		void Tick()
		{
			if (lastFrame < 0 || !playing) { lastFrame = Time.frameCount; return; }
			int frames = Time.frameCount - lastFrame;
			lastFrame = Time.frameCount;
			if (frames <= 0) return;
			position += Time.unscaledDeltaTime * frames * pitch;
			if (clip != null && position >= clip.length)
			{
				if (loop) position %= clip.length;
				else { position = 0f; playing = false; }
			}
		}
		public void Play() { Tick(); playing = true; }
		public void Stop() { Tick(); playing = false; position = 0f; }
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f;
		public float lowpassResonanceQ = 1f;
	}

	public class AudioHighPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f;
		public float highpassResonanceQ = 1f;
	}

	/// <summary>Its position is the transform's; nothing is simulated.</summary>
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		/// <summary>
		/// Moves the body at once, where Unity moves it during the next physics step.
		/// </summary>
		public void MovePosition(Vector2 p) { position = p; }
	}

	public class Collider2D : Behaviour
	{
	}
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D
	{
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}
	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor, connectedAnchor;
		public bool autoConfigureConnectedAnchor = true;
	}
	public class FixedJoint2D : AnchoredJoint2D { }
	public class DistanceJoint2D : AnchoredJoint2D { }
	public class SpringJoint2D : AnchoredJoint2D { }

	public class Font : Object
	{
	}

	public class TextMesh : Component
	{
		public int fontSize;
		public float characterSize = 1f;
	}
}

namespace UnityEngine.Rendering
{
	public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { public AudioMixer audioMixer; }

	/// <summary>Holds its exposed parameters by name.</summary>
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		/// <summary>
		/// Any name is taken and gives true; Unity gives false for a parameter that is not exposed.
		/// </summary>
		public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
	}
}
