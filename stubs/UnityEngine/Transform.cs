// Stand-in for Unity's Transform and RectTransform: the parent/child hierarchy with local and world
// position, rotation and scale computed from the parents' matrices.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentRef;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyFrom(Transform t)
		{
			localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
			parentRef = t.parentRef;
			children.AddRange(t.children);
			if (parentRef != null) parentRef.children[parentRef.children.IndexOf(t)] = this;
			foreach (Transform c in children) c.parentRef = this;
		}

		public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentRef != null) parentRef.children.Remove(this);
			else EngineHost.Unroot(gameObject);
			parentRef = newParent;
			if (newParent != null) newParent.children.Add(this);
			else EngineHost.Reroot(gameObject);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (wasActive != gameObject.activeInHierarchy) EngineHost.ActivationChanged(gameObject, !wasActive);
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return parentRef == null ? local : parentRef.localToWorldMatrix * local;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position
		{
			get { return parentRef == null ? localPosition : parentRef.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
			set { localPosition = parentRef == null ? value : parentRef.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return parentRef == null ? localRotation : parentRef.rotation * localRotation; }
			set { localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
		}
		public Vector3 lossyScale
		{
			get
			{
				if (parentRef == null) return localScale;
				Vector3 p = parentRef.lossyScale;
				// Scales are multiplied axis by axis and parent rotation plays no part; Unity
				// reads lossyScale from the world matrix, so the two differ once a rotated child
				// sits under a parent scaled unevenly.
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		/// <summary>
		/// Built from sizeDelta and pivot alone; in Unity, anchors set apart also add the parent's
		/// size between anchorMin and anchorMax to the width and height.
		/// </summary>
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
	}
}
