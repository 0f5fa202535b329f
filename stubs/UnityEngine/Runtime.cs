// Part of the plain stand-in for the Unity engine: Time, Application, Screen, Debug, Resources, PlayerPrefs, GUI, Handheld, SystemInfo, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, real, levelStart;
		internal static int frames;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float unscaledTime { get { return (float)real; } }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static float fixedTime { get { return (float)now; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get { return frames; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.platform; } }
		public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.LinuxEditor; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool isPlaying { get { return true; } }
		public static string dataPath { get { return Engine.dataPath; } }
		public static string persistentDataPath { get { return Engine.persistentDataPath; } }
		public static string temporaryCachePath { get { return Engine.persistentDataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(Engine.dataPath, "StreamingAssets"); } }
		public static string loadedLevelName { get { return Engine.levelName; } }
		public static int loadedLevel { get { return Engine.levelIndex; } }
		public static int levelCount { get { return Engine.Scenes.Count; } }
		public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "5.6.0f3"; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void LoadLevel(string name) { Engine.pendingLevel = name; Engine.pendingOp = null; }
		public static void LoadLevel(int index) { LoadLevel(Engine.Scenes.Keys.ElementAtOrDefault(index)); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { level = name };
			Engine.loads.Add(op);
			return op;
		}
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Engine.Scenes.Keys.ElementAtOrDefault(index)); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
		public static float dpi { get { return 160f; } }
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Engine.Log?.Invoke(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Log?.Invoke("[Warning] " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Log?.Invoke("[Error] " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { Engine.Report(exception, "Debug.LogException"); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Engine.Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance) { return Engine.Load(path, systemTypeInstance); }
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var r = new ResourceRequest { loaded = Engine.Load(path, type) };
			Engine.loads.Add(r);
			return r;
		}
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var found = new List<string>();
			string prefix = path.Trim('/');
			var dir = Path.Combine(Engine.ResourcesPath, prefix.Replace('/', Path.DirectorySeparatorChar));
			if (Directory.Exists(dir))
				foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
				{
					var rel = Path.GetRelativePath(Engine.ResourcesPath, f).Replace(Path.DirectorySeparatorChar, '/');
					found.Add(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
				}
			else if (Engine.FindResourceFile(prefix) != null) found.Add(prefix);
			found.AddRange(Engine.Prefabs.Keys.Where(k => prefix.Length == 0 || k == prefix || k.StartsWith(prefix + "/")));
			return found.Distinct().Select(p => Engine.Load(p, systemTypeInstance)).Where(o => o != null && systemTypeInstance.IsInstanceOfType(o)).ToArray();
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true, prog = 1f }; }
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reload()
		{
			data = new Dictionary<string, object>();
			try
			{
				if (!File.Exists(File_)) return;
				using (var doc = JsonDocument.Parse(File.ReadAllText(File_)))
					foreach (var p in doc.RootElement.EnumerateObject())
					{
						var v = p.Value.EnumerateObject().First();
						if (v.Name == "int") data[p.Name] = v.Value.GetInt32();
						else if (v.Name == "float") data[p.Name] = (float)v.Value.GetDouble();
						else data[p.Name] = v.Value.GetString();
					}
			}
			catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + File_ + ": " + e.Message); }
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
				File.WriteAllBytes(File_, ms.ToArray());
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Data.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Data.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Data.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Data[key] = value; Write(); }
		public static void SetFloat(string key, float value) { Data[key] = value; Write(); }
		public static void SetString(string key, string value) { Data[key] = value ?? ""; Write(); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Data.Remove(key)) Write(); }
		public static void DeleteAll() { Data.Clear(); Write(); }
		public static void Save() { Write(); }
	}

	public static class GUI
	{
		internal static readonly List<string> presses = new List<string>();
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static bool Button(Rect position, string text) { return presses.Remove(text); }
		public static bool Button(Rect position, Texture image) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
		public static string deviceModel { get { return "Stand-in"; } }
		public static string deviceName { get { return "Stand-in"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return 2048; } }
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		static T Blank<T>()
		{
			if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass("");
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("");
			return default(T);
		}
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Blank<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Blank<T>(); }
		public T Get<T>(string fieldName) { return Blank<T>(); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) { return Blank<T>(); }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
