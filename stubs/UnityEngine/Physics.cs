// Part of the plain stand-in for the Unity engine: colliders as oriented boxes, Rigidbody (state only), Physics.Raycast, GeometryUtility.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool on = true, trigger;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger { get { return trigger; } set { trigger = value; } }
		public Rigidbody attachedRigidbody { get { return go.GetComponentInParent<Rigidbody>(); } }

		// the box in the object's local space
		internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

		internal void WorldBox(out Vector3 center, out Vector3[] halfAxes)
		{
			Vector3 c, s;
			LocalBox(out c, out s);
			var t = transform;
			center = t.TransformPoint(c);
			halfAxes = new[] { t.TransformVector(new Vector3(s.x * 0.5f, 0, 0)), t.TransformVector(new Vector3(0, s.y * 0.5f, 0)), t.TransformVector(new Vector3(0, 0, s.z * 0.5f)) };
		}

		internal bool Hit(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Vector3 c, s;
			LocalBox(out c, out s);
			var t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin) - c, d = t.InverseTransformVector(ray.direction);
			double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				double h = Math.Abs(s[i]) * 0.5, oi = o[i], di = d[i];
				if (Math.Abs(di) < 1e-12) { if (Math.Abs(oi) > h) return false; continue; }
				double t1 = (-h - oi) / di, t2 = (h - oi) / di;
				if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin < 0 || tmin > maxDistance) return false;
			hit.point = ray.GetPoint((float)tmin);
			hit.distance = (float)tmin;
			hit.collider = this;
			return true;
		}

		// separating-axis test of the two oriented boxes; boxes that only touch do not overlap
		internal static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca, cb; Vector3[] ea, eb;
			a.WorldBox(out ca, out ea);
			b.WorldBox(out cb, out eb);
			Vector3[] da = Dirs(a, ea), db = Dirs(b, eb);
			var axes = new List<Vector3>(15);
			axes.AddRange(da); axes.AddRange(db);
			foreach (var x in da) foreach (var y in db) axes.Add(Vector3.Cross(x, y));
			var d = cb - ca;
			foreach (var ax in axes)
			{
				if (ax.sqrMagnitude < 1e-10f) continue;
				var l = ax.normalized;
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++) { ra += Math.Abs(Vector3.Dot(ea[i], l)); rb += Math.Abs(Vector3.Dot(eb[i], l)); }
				if (Math.Abs(Vector3.Dot(d, l)) >= ra + rb - 1e-4f) return false;
			}
			return true;
		}

		static Vector3[] Dirs(Collider c, Vector3[] e)
		{
			var r = c.transform.rotation;
			var basis = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
			return Enumerable.Range(0, 3).Select(i => e[i].sqrMagnitude > 1e-12f ? e[i].normalized : basis[i]).ToArray();
		}
	}

	public class BoxCollider : Collider
	{
		internal Vector3 boxCenter, boxSize = Vector3.one;
		public Vector3 center { get { return boxCenter; } set { boxCenter = value; } }
		public Vector3 size { get { return boxSize; } set { boxSize = value; } }
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = boxCenter; s = boxSize; }
		internal override void OnAttach()
		{
			var mf = go.GetComponent<MeshFilter>();
			var m = mf != null ? mf.sharedMesh : null;
			if (m != null && m.vertexCount > 0) { var b = m.bounds; boxCenter = b.center; boxSize = b.size; }
		}
	}
	public class MeshCollider : Collider
	{
		internal Mesh mesh;
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
		public bool convex { get; set; }
		/// <summary>
		/// Rays and overlaps meet only the mesh's bounding box, and convex is stored but ignored,
		/// whereas Unity's MeshCollider tests against the mesh's own triangles.
		/// </summary>
		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			var m = mesh;
			if (m == null) { var mf = go.GetComponent<MeshFilter>(); if (mf != null) m = mf.sharedMesh; }
			if (m != null && m.vertexCount > 0) { var b = m.bounds; c = b.center; s = b.size; }
			else base.LocalBox(out c, out s);
		}
	}

	/// <summary>
	/// Nothing moves this body; useGravity and isKinematic are only stored, whereas in Unity a
	/// non-kinematic body with gravity falls on every physics step.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		static IEnumerable<Collider> Live()
		{
			return Engine.colliders.ToArray().Where(c => !c.destroyed && c.on && c.go != null && !c.go.destroyed && c.go.activeInHierarchy);
		}

		/// <summary>
		/// The layer mask is ignored, so a live collider on any layer can be hit, and hits come
		/// sorted nearest first; Unity's RaycastAll filters by layer and gives no set order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Live()) { RaycastHit h; if (c.Hit(ray, maxDistance, out h)) hits.Add(h); }
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var all = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = all.Length > 0 ? all[0] : default(RaycastHit);
			return all.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit h;
			return Raycast(new Ray(origin, direction), out h, maxDistance, layerMask);
		}
	}

	public static class GeometryUtility
	{
		// the six planes (left, right, bottom, top, near, far) of the camera's orthographic view box, normals pointing in
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			var t = camera.transform;
			Vector3 p = t.position, r = t.rotation * Vector3.right, u = t.rotation * Vector3.up, f = t.rotation * Vector3.forward;
			float hh = camera.orthographicSize, hw = hh * camera.aspect;
			return new[]
			{
				new Plane(r, p - r * hw), new Plane(-r, p + r * hw),
				new Plane(u, p - u * hh), new Plane(-u, p + u * hh),
				new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane)
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 c = bounds.center, e = bounds.extents;
			foreach (var pl in planes)
			{
				var n = pl.normal;
				var far = c + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
				if (pl.GetDistanceToPoint(far) < 0f) return false;
			}
			return true;
		}
	}
}
