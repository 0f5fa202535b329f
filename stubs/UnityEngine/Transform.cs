// Part of the plain stand-in for the Unity engine: Transform (parent chain, local and world position/rotation/scale).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] internal Vector3 lp;
		[NonSerialized] internal Quaternion lr = Quaternion.identity;
		[NonSerialized] internal Vector3 ls = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// lossyScale here multiplies the parent's lossy scale by the local scale axis by axis and
		/// ignores rotation. Under a rotated parent with non-uniform scale it therefore differs
		/// from Unity, which derives lossy scale from the world rotation-and-scale matrix.
		/// </summary>
		public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				var next = t.children.Find(c => c.go.objName == part);
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public bool IsChildOf(Transform parent)
		{
			for (var t = this; t != null; t = t.parentT) if (t == parent) return true;
			return false;
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentT) return;
			if (parent != null && parent.IsChildOf(this)) { Debug.LogError("SetParent: cannot parent " + name + " under its own child"); return; }
			bool wasActive = go.activeInHierarchy;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			parentT?.children.Remove(this);
			parentT = parent;
			parent?.children.Add(this);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
				ls = parent == null ? s : Div(s, parent.lossyScale);
			}
			Engine.ParentChanged(go, wasActive);
		}

		static float SafeDiv(float a, float b) { return b == 0f ? 0f : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(SafeDiv(a.x, b.x), SafeDiv(a.y, b.y), SafeDiv(a.z, b.z)); }

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = parentT == null ? p : parentT.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (v - lp), ls);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 TransformVector(Vector3 v)
		{
			var r = lr * Vector3.Scale(ls, v);
			return parentT == null ? r : parentT.TransformVector(r);
		}
		public Vector3 InverseTransformVector(Vector3 v)
		{
			var r = parentT == null ? v : parentT.InverseTransformVector(v);
			return Div(Quaternion.Inverse(lr) * r, ls);
		}

		public void Translate(Vector3 translation) { position += TransformDirection(translation); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
