// Part of the plain stand-in for the Unity engine: Object (identity, fake null, Instantiate/Destroy), attributes and small enums.
using System;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		[NonSerialized] internal string objName;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] int id = System.Threading.Interlocked.Increment(ref nextId);

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return objName; }
		internal virtual void SetName(string value) { objName = value; }
		public int GetInstanceID() { return id; }
		public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other)
		{
			if (other is Object o) return this == o;
			return other == null && destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null, bn = (object)b == null;
			if (an && bn) return true;
			if (bn) return a.destroyed;
			if (an) return b.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		// a copy of a plain asset (material, texture ...); game objects and components are copied by Engine.Instantiate
		internal virtual Object CloneAsset()
		{
			var o = (Object)MemberwiseClone();
			o.destroyed = false;
			o.id = System.Threading.Interlocked.Increment(ref nextId);
			o.objName = objName + "(Clone)";
			return o;
		}

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, 0, null, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) Engine.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			var g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.dontDestroy = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	/// <summary>
	/// Unity's TouchPhase also has Canceled (4), which this stub lacks.
	/// </summary>
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3 }
}
