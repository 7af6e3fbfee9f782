// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): graphics that keep
// their text, colour and sprite, buttons whose onClick the host or the scripts invoke, layout values, mesh
// effects over a plain vertex list, and the current selection with its OnSelect/OnDeselect calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
		/// <summary>
		/// Reads EventSystem.current and ignores the system passed to the constructor, whereas
		/// Unity's event data reads the system it was created with.
		/// </summary>
		public GameObject selectedObject { get { return EventSystem.current?.currentSelectedGameObject; } }
	}
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		GameObject selected;
		public bool alreadySelecting { get; private set; }
		public GameObject currentSelectedGameObject { get { return selected; } }

		void OnEnable() { if (current == null) current = this; }
		void OnDisable() { if (current == this) current = null; }

		public void SetSelectedGameObject(GameObject selection) { SetSelectedGameObject(selection, new BaseEventData(this)); }
		public void SetSelectedGameObject(GameObject selection, BaseEventData pointer)
		{
			// A nested call made while selecting returns silently here; Unity logs an error for
			// it.
			if (alreadySelecting || selection == selected) return;
			alreadySelecting = true;
			if (selected != null) foreach (IDeselectHandler h in selected.GetComponents<IDeselectHandler>()) if (((Behaviour)h).isActiveAndEnabled) h.OnDeselect(pointer);
			selected = selection;
			if (selected != null) foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>()) if (((Behaviour)h).isActiveAndEnabled) h.OnSelect(pointer);
			alreadySelecting = false;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		static Material defaultUI;
		public Color color = Color.white;
		Material ownMaterial;
		public Material material { get { return ownMaterial != null ? ownMaterial : defaultMaterial; } set { ownMaterial = value; } }
		public virtual Material defaultMaterial { get { return defaultUI ?? (defaultUI = new Material(Shader.Find("UI/Default"))); } }
	}

	public class MaskableGraphic : Graphic { }

	/// <summary>A plain text label: its preferred size is half the font size per character and a line per row.</summary>
	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public float lineSpacing = 1f;
		string[] Lines() { return (text ?? "").Split('\n'); }
		public float preferredWidth { get { return Lines().Max(l => l.Length) * fontSize * 0.5f; } }
		public float preferredHeight { get { return Lines().Length * fontSize * lineSpacing; } }
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class Selectable : UIBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public bool interactable = true;
		public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
		/// <summary>
		/// These handlers do nothing and interactable is never checked; Unity's Selectable uses
		/// them to switch between its normal, highlighted and selected looks.
		/// </summary>
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class LayoutGroup : UIBehaviour { }
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	/// <summary>The vertices of a graphic as a triangle list.</summary>
	public class VertexHelper
	{
		readonly List<UIVertex> vertices = new List<UIVertex>();
		public void Clear() { vertices.Clear(); }
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(vertices); }
		public void AddUIVertexTriangleStream(List<UIVertex> verts) { vertices.AddRange(verts); }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}
}
