// Part of the plain stand-in for the Unity engine: Time, Application, Screen, Debug, Resources, PlayerPrefs, GUI, Handheld, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, real, levelStart;
		internal static int frames;
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.platform; } }
		public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor; } }
		public static string dataPath { get { return Engine.dataPath; } }
		public static string persistentDataPath { get { return Engine.persistentDataPath; } }
		public static string loadedLevelName { get { return Engine.levelName; } }

		public static void LoadLevel(string name) { Engine.pendingLevel = name; Engine.pendingOp = null; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { level = name };
			Engine.loads.Add(op);
			return op;
		}
		/// <summary>
		/// This only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
	}

	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { Engine.Log?.Invoke(Text(message)); }
		public static void LogError(object message) { Engine.Log?.Invoke("[Error] " + Text(message)); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Engine.Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance) { return Engine.Load(path, systemTypeInstance); }
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var r = new ResourceRequest { loaded = Engine.Load(path, type) };
			Engine.loads.Add(r);
			return r;
		}
		/// <summary>
		/// Nothing is unloaded and the operation is done at once, whereas Unity frees unreferenced
		/// assets asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true, prog = 1f }; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string PrefsFile { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reload()
		{
			data = new Dictionary<string, object>();
			try
			{
				if (!File.Exists(PrefsFile)) return;
				using (var doc = JsonDocument.Parse(File.ReadAllText(PrefsFile)))
					foreach (var p in doc.RootElement.EnumerateObject())
					{
						var v = p.Value.EnumerateObject().First();
						if (v.Name == "int") data[p.Name] = v.Value.GetInt32();
						else if (v.Name == "float") data[p.Name] = (float)v.Value.GetDouble();
						else data[p.Name] = v.Value.GetString();
					}
			}
			catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + PrefsFile + ": " + e.Message); }
		}

		static Dictionary<string, object> Data { get { if (data == null) Reload(); return data; } }

		static void Write()
		{
			using (var ms = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
				{
					w.WriteStartObject();
					foreach (var kv in Data)
					{
						w.WriteStartObject(kv.Key);
						if (kv.Value is int i) w.WriteNumber("int", i);
						else if (kv.Value is float f) w.WriteNumber("float", (double)f);
						else w.WriteString("string", (string)kv.Value);
						w.WriteEndObject();
					}
					w.WriteEndObject();
				}
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllBytes(PrefsFile, ms.ToArray());
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Data.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Data.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		/// <summary>
		/// Each SetInt and SetString rewrites PlayerPrefs.json at once, whereas Unity keeps changes
		/// in memory until Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value) { Data[key] = value; Write(); }
		public static void SetString(string key, string value) { Data[key] = value ?? ""; Write(); }
		public static void DeleteAll() { Data.Clear(); Write(); }
		public static void Save() { Write(); }
	}

	public static class GUI
	{
		// the buttons pressed in this frame: label and which of the buttons so labelled (1 the first)
		internal static readonly List<KeyValuePair<string, int>> presses = new List<KeyValuePair<string, int>>();
		/// <summary>
		/// The position is ignored and nothing is drawn; with a queued ("OK", 2), the first OK
		/// button asked gets false and the second gets true, whereas Unity reports real clicks.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			int i = presses.FindIndex(p => p.Key == text);
			if (i < 0) return false;
			if (presses[i].Value > 1) { presses[i] = new KeyValuePair<string, int>(text, presses[i].Value - 1); return false; }
			presses.RemoveAt(i);
			return true;
		}
		public static void Label(Rect position, string text) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public class AndroidJavaObject
	{
		/// <summary>
		/// The class name and arguments are ignored and no Java is reached; GetStatic gives empty
		/// bridge objects or default values, whereas Unity calls into Java.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { }
		static T Blank<T>()
		{
			if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass("");
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("");
			return default(T);
		}
		public T GetStatic<T>(string fieldName) { return Blank<T>(); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
