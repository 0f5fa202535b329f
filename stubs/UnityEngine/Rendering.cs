// Part of the plain stand-in for the Unity engine: Camera (plain orthographic projection), renderers, materials, textures, meshes, text assets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		/// <summary>
		/// Both values are fixed in this stub, while in Unity they can be set.
		/// </summary>
		public float farClipPlane { get; } = 1000f;
		public Rect rect { get; } = new Rect(0, 0, 1, 1);
		public float aspect { get { return (float)pixelWidth / Math.Max(1, pixelHeight); } }
		public int pixelWidth { get { return (int)(Engine.ScreenWidth * rect.width); } }
		public int pixelHeight { get { return (int)(Engine.ScreenHeight * rect.height); } }
		public Rect pixelRect { get { return new Rect(rect.x * Engine.ScreenWidth, rect.y * Engine.ScreenHeight, pixelWidth, pixelHeight); } }

		static bool Usable(Camera c) { return !c.destroyed && c.en && c.go != null && !c.go.destroyed && c.go.activeInHierarchy; }
		/// <summary>
		/// Where no live camera carries the MainCamera tag, this stub falls back to other cameras,
		/// while Unity returns null.
		/// </summary>
		public static Camera main
		{
			get
			{
				var live = Engine.cameras.Where(Usable).ToList();
				return live.FirstOrDefault(c => c.go.tag == "MainCamera") ?? live.FirstOrDefault() ?? Engine.cameras.FirstOrDefault(c => !c.destroyed);
			}
		}

		// camera space: x right, y up, z forward, from the camera's position and rotation (scale ignored)
		Vector3 ToCamera(Vector3 world) { var t = transform; return Quaternion.Inverse(t.rotation) * (world - t.position); }
		Vector3 FromCamera(Vector3 local) { var t = transform; return t.position + t.rotation * local; }

		/// <summary>
		/// This projection is always orthographic, with orthographicSize as half the view height,
		/// while a Unity camera is perspective by default.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var d = ToCamera(position);
			float hh = orthographicSize, hw = hh * aspect;
			return new Vector3((d.x / hw + 1f) * 0.5f, (d.y / hh + 1f) * 0.5f, d.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = orthographicSize, hw = hh * aspect;
			return FromCamera(new Vector3((position.x * 2f - 1f) * hw, (position.y * 2f - 1f) * hh, position.z));
		}
		public Vector3 ViewportToScreenPoint(Vector3 p) { var r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Ray ViewportPointToRay(Vector3 position)
		{
			var p = position; p.z = nearClipPlane;
			return new Ray(ViewportToWorldPoint(p), transform.rotation * Vector3.forward);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}

	public class Renderer : Component
	{
		internal Material[] mats = new Material[0];
		[NonSerialized] internal bool instanced;
		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		void Instance()
		{
			if (instanced) return;
			instanced = true;
			if (mats.Length == 0) mats = new[] { new Material((Shader)null) { name = "Default-Material" } };
			mats = mats.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
		}
		public Material material
		{
			get { Instance(); return mats[0]; }
			set { sharedMaterial = value; instanced = true; }
		}
		public Material[] materials
		{
			get { Instance(); return (Material[])mats.Clone(); }
		}
		internal virtual Mesh BoundsMesh { get { var mf = go.GetComponent<MeshFilter>(); return mf != null ? mf.sharedMesh : null; } }
		public Bounds bounds
		{
			get
			{
				var m = BoundsMesh;
				var lb = m != null && m.vertexCount > 0 ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
				var t = transform;
				var b = new Bounds(t.TransformPoint(lb.center), Vector3.zero);
				Vector3 mn = lb.min, mx = lb.max;
				for (int i = 0; i < 8; i++)
					b.Encapsulate(t.TransformPoint(new Vector3((i & 1) == 0 ? mn.x : mx.x, (i & 2) == 0 ? mn.y : mx.y, (i & 4) == 0 ? mn.z : mx.z)));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		/// <summary>
		/// With no mesh, bounds here is always the transformed unit cube, unlike Unity, which uses
		/// the skinned mesh.
		/// </summary>
		internal override Mesh BoundsMesh { get { return null; } }
	}

	public class SpriteRenderer : Renderer
	{
		internal Sprite spr;
		public Sprite sprite { get { return spr; } set { spr = value; } }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
		internal Shader() { }
		/// <summary>
		/// An unknown name gives a new shader of that name in this stub, where Unity returns null.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (name == null) return null;
			if (!known.TryGetValue(name, out s) || !s) known[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		internal Dictionary<string, object> props = new Dictionary<string, object>();
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			if (source == null) return;
			objName = source.objName;
			shader = source.shader;
			props = new Dictionary<string, object>(source.props);
			renderQueue = source.renderQueue;
		}
		internal override Object CloneAsset() { return new Material(this) { name = objName + "(Clone)" }; }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color GetColor(string name) { object v; return props.TryGetValue(name, out v) ? (Color)v : Color.white; }
		public void SetColor(string name, Color value) { props[name] = value; }
		public Texture GetTexture(string name) { object v; return props.TryGetValue(name, out v) ? (Texture)v : null; }
		public void SetTexture(string name, Texture value) { props[name] = value; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		internal byte[] image;
		internal Texture2D() { }
		public Texture2D(int width, int height) { }
		/// <summary>
		/// Non-null data is stored without decoding and counts as success, while Unity decodes it
		/// and returns false on data it cannot read.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null) return false;
			image = (byte[])data.Clone();
			return true;
		}
		public byte[] EncodeToJPG() { return EncodeToJPG(75); }
		public byte[] EncodeToJPG(int quality) { return image != null ? (byte[])image.Clone() : new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0x4A, 0x46, 0x49, 0x46, 0x00, 0x01, 0x01, 0x00, 0x00, 0x01, 0x00, 0x01, 0x00, 0x00, 0xFF, 0xD9 }; }
	}

	public class Sprite : Object
	{
		internal Sprite() { }
	}

	public class Mesh : Object
	{
		internal Vector3[] verts = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public int vertexCount { get { return verts.Length; } }
		public Bounds bounds
		{
			get
			{
				if (verts.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
				var b = new Bounds(verts[0], Vector3.zero);
				foreach (var v in verts) b.Encapsulate(v);
				return b;
			}
		}
	}

	public class MeshFilter : Component
	{
		internal Mesh m;
		public Mesh sharedMesh { get { return m; } }
		/// <summary>
		/// This returns the shared mesh itself, while Unity's mesh getter first replaces it with a
		/// copy.
		/// </summary>
		public Mesh mesh { get { if (m == null) m = new Mesh { name = go.name }; return m; } set { m = value; } }
	}

	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public TextAsset() { }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
	}
}
