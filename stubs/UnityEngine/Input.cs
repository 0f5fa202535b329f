// Part of the plain stand-in for the Unity engine: Input, Touch and KeyCode (the state is set through the Engine input calls).
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePos; } }

		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }

		public static float GetAxis(string axisName) { float v; return Engine.axes.TryGetValue(axisName, out v) ? v : 0f; }

		public static bool GetKeyDown(KeyCode key) { return Engine.keysNow.Contains(key); }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}
}
