// Part of the plain stand-in for the Unity engine: the host-facing Engine (scene and prefab tables, frame loop, input)
// and the runtime behind the Unity API (lifecycle, messages, coroutines, invokes, Instantiate, Destroy, serialized-field fill, triggers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		public static readonly HashSet<string> NoFill = new HashSet<string>();
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>
		/// Each Frame advances Time.now by this fixed step times Time.timeScale and Time.real by
		/// the step alone, whereas Unity measures both from the wall clock, so time here depends
		/// only on how many frames the host runs.
		/// </summary>
		public static float FrameTime = 1f / 30f;
		public static int ScreenWidth = 1280, ScreenHeight = 720;
		public static Action<string> Log = Console.WriteLine;
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested;

		internal static RuntimePlatform platform = RuntimePlatform.Android;
		internal static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData"), dataPath = AppContext.BaseDirectory;
		internal static string levelName = "";
		internal static bool buildingTemplate;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingOp;

		sealed class Invocation { public MonoBehaviour mb; public string name; public double at; public float rate; public bool dead; }
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly List<Action> posted = new List<Action>();
		static readonly List<List<Component>> builds = new List<List<Component>>();
		static readonly Dictionary<GameObject, int> fillDepth = new Dictionary<GameObject, int>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// ---------------------------------------------------------------- host API
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed).ToArray(); } }

		public static void Reset(string persistentDataPath, string dataPath = null, RuntimePlatform platform = RuntimePlatform.Android)
		{
			builds.Clear();
			buildingTemplate = false;
			fillDepth.Clear();
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.tr.parentT == null) DestroyGameObject(g);
			foreach (var g in templates.Values) MarkDestroyed(g);
			foreach (var o in assets.Values) if ((object)o != null) { if (o is Component c) MarkDestroyed(c.go); else o.destroyed = true; }
			templates.Clear(); assets.Clear();
			objects.Clear(); behaviours.Clear(); colliders.Clear(); cameras.Clear();
			coroutines.Clear(); invokes.Clear(); doomed.Clear(); loads.Clear(); touching.Clear();
			lock (posted) posted.Clear();
			pendingLevel = null; pendingOp = null; levelName = "";
			Time.now = Time.real = Time.levelStart = 0; Time.frames = 0; Time.timeScale = 1f;
			mousePos = lastMousePos = Vector3.zero; mouseHeld = downPending = upPending = false; downFrame = upFrame = -1; mouseTarget = null;
			fingers[0] = new Finger(); fingers[1] = new Finger(); scrollPending = 0;
			keysNow.Clear(); keysPending.Clear(); touches = new Touch[0]; axes.Clear(); GUI.presses.Clear();
			QuitRequested = false;
			Engine.persistentDataPath = persistentDataPath ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
			Engine.dataPath = dataPath ?? AppContext.BaseDirectory;
			Engine.platform = platform;
			PlayerPrefs.Reload();
			Errors.Clear();
		}

		public static void LoadScene(string name)
		{
			pendingLevel = null;
			pendingOp = null;
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.tr.parentT == null && !g.dontDestroy) DestroyGameObject(g);
			Compact();
			levelName = name;
			Time.levelStart = Time.now;
			Action build;
			if (name == null || !Scenes.TryGetValue(name, out build)) { Fail("LoadScene: no scene named '" + name + "' in Engine.Scenes"); return; }
			Build(build, false, "scene " + name);
			FlushDestroys();
		}

		public static void Frame()
		{
			LoadPendingLevel(); // a host's input lands between frames, as in the Update of the frame before
			Time.frames++;
			Time.now += FrameTime * Time.timeScale;
			Time.real += FrameTime;
			BeginInput();
			FlushDestroys();
			RunPosted();
			RunStarts();
			MouseMessages();
			Broadcast("Update");
			RunLoads();
			RunCoroutines();
			RunInvokes();
			Broadcast("LateUpdate");
			// Triggers are checked once per frame, after LateUpdate, while Unity sends trigger
			// messages from its physics step, which comes before Update.
			RunTriggers();
			Broadcast("OnGUI");
			GUI.presses.Clear();
			FlushDestroys();
			Compact();
			LoadPendingLevel();
		}

		static void LoadPendingLevel()
		{
			if (pendingLevel == null) return;
			string level = pendingLevel; var op = pendingOp;
			pendingLevel = null; pendingOp = null;
			LoadScene(level);
			if (op != null) { op.prog = 1f; op.done = true; }
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Post(Action a) { lock (posted) posted.Add(a); }

		// input, as a player
		internal static Vector3 mousePos;
		internal static bool mouseHeld;
		internal static int downFrame = -1, upFrame = -1;
		internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
		internal static Touch[] touches = new Touch[0];
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keysPending = new HashSet<KeyCode>();
		static bool downPending, upPending;
		static GameObject mouseTarget;

		// a finger on the screen: the mouse held down is the first (as on a phone, where the first touch drives the mouse);
		// a second can be put down for a pinch
		class Finger { public Vector2 pos, last; public bool down, up, held, ending; }
		static readonly Finger[] fingers = { new Finger(), new Finger() };
		static Vector3 lastMousePos;
		static float scrollPending;

		public static void MouseDown(Vector2 screenPos) { mousePos = screenPos; downPending = true; }
		public static void MouseMove(Vector2 screenPos) { mousePos = screenPos; }
		public static void MouseUp() { upPending = true; }
		public static void SecondFingerDown(Vector2 screenPos) { fingers[1].pos = screenPos; fingers[1].down = true; }
		public static void SecondFingerMove(Vector2 screenPos) { fingers[1].pos = screenPos; }
		public static void SecondFingerUp() { fingers[1].up = true; }
		// the mouse wheel turned by DELTA (the "Mouse ScrollWheel" axis in the next frame)
		public static void Scroll(float delta) { scrollPending += delta; }
		public static void KeyDown(KeyCode key) { keysPending.Add(key); }
		// presses the Nth OnGUI button labelled TEXT in the next frame
		public static void PressGUIButton(string text, int n = 1) { GUI.presses.Add(new KeyValuePair<string, int>(text, n)); }

		static void BeginInput()
		{
			keysNow = new HashSet<KeyCode>(keysPending);
			keysPending.Clear();
			if (downPending) { downPending = false; mouseHeld = true; downFrame = Time.frames; fingers[0].down = true; }
			else if (upPending) { upPending = false; mouseHeld = false; upFrame = Time.frames; fingers[0].up = true; }
			fingers[0].pos = mousePos;
			// the mouse axes: the pointer's movement in this frame, at the input manager's sensitivity of 0.1
			axes["Mouse X"] = (mousePos.x - lastMousePos.x) * 0.1f;
			axes["Mouse Y"] = (mousePos.y - lastMousePos.y) * 0.1f;
			lastMousePos = mousePos;
			axes["Mouse ScrollWheel"] = scrollPending;
			scrollPending = 0;
			// the touches: a finger that went down this frame has begun, one lifted ends, one held has moved or not
			List<Touch> now = new List<Touch>();
			foreach (Finger f in fingers)
			{
				TouchPhase phase;
				if (f.down) { f.down = f.ending = false; f.held = true; f.last = f.pos; phase = TouchPhase.Began; }
				else if (f.ending) { f.ending = f.held = false; continue; }
				else if (!f.held) continue;
				else if (f.up) { f.up = false; f.ending = true; phase = TouchPhase.Ended; }
				else phase = f.pos.x == f.last.x && f.pos.y == f.last.y ? TouchPhase.Stationary : TouchPhase.Moved;
				now.Add(new Touch { position = f.pos, deltaPosition = f.pos - f.last, phase = phase });
				f.last = f.pos;
			}
			touches = now.ToArray();
		}

		/// <summary>
		/// Only OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton are sent, to the object
		/// hit by a ray from Camera.main; Unity also sends OnMouseEnter, OnMouseOver and
		/// OnMouseExit, which never arrive here.
		/// </summary>
		static void MouseMessages()
		{
			RaycastHit hit;
			if (downFrame == Time.frames)
			{
				mouseTarget = MouseRay(out hit) ? hit.collider.gameObject : null;
				if (mouseTarget != null) SendMessage(mouseTarget, "OnMouseDown", null, false, SendMessageOptions.DontRequireReceiver);
			}
			else if (mouseHeld && mouseTarget != null) SendMessage(mouseTarget, "OnMouseDrag", null, false, SendMessageOptions.DontRequireReceiver);
			if (upFrame == Time.frames && mouseTarget != null)
			{
				var t = mouseTarget;
				mouseTarget = null;
				SendMessage(t, "OnMouseUp", null, false, SendMessageOptions.DontRequireReceiver);
				if (t != null && MouseRay(out hit) && hit.collider.gameObject == t) SendMessage(t, "OnMouseUpAsButton", null, false, SendMessageOptions.DontRequireReceiver);
			}
		}

		static bool MouseRay(out RaycastHit hit)
		{
			hit = default(RaycastHit);
			var cam = Camera.main;
			return cam != null && Physics.Raycast(cam.ScreenPointToRay(mousePos), out hit);
		}

		// ---------------------------------------------------------------- errors
		internal static void Report(Exception e, string where)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Fail("Exception in " + where + ": " + e);
		}
		internal static void Fail(string message)
		{
			Errors.Add(message);
			Log?.Invoke(message);
		}

		// ---------------------------------------------------------------- objects and components
		internal static void Register(GameObject g) { if (!g.template) objects.Add(g); }

		internal static void Attach(GameObject g, Component c)
		{
			c.go = g;
			g.comps.Add(c);
			if (builds.Count > 0) builds[builds.Count - 1].Add(c);
			if (!g.template)
			{
				if (c is MonoBehaviour mb) behaviours.Add(mb);
				else if (c is Collider col) colliders.Add(col);
				else if (c is Camera cam) cameras.Add(cam);
			}
			c.OnAttach();
		}

		static Type Concrete(Type t)
		{
			// AddComponent with the abstract Collider or Renderer type adds a BoxCollider or a
			// MeshRenderer in this stub, where Unity refuses to add an abstract component type.
			if (t == typeof(Collider)) return typeof(BoxCollider);
			if (t == typeof(Renderer)) return typeof(MeshRenderer);
			return t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) ? null : t;
		}

		internal static Component AddComponent(GameObject g, Type t)
		{
			if (t == null || (object)g == null || g.destroyed) return null;
			if (t == typeof(Transform)) return g.tr;
			if (!typeof(Component).IsAssignableFrom(t) || Concrete(t) != t) { Debug.LogError("AddComponent: " + t + " is not a concrete component type"); return null; }
			Component c;
			try { c = (Component)Activator.CreateInstance(t, true); }
			catch (Exception e) { Report(e, "AddComponent<" + t.Name + ">"); return null; }
			Attach(g, c);
			if (c is MonoBehaviour mb && builds.Count == 0) Activate(mb);
			return c;
		}

		// ---------------------------------------------------------------- lifecycle
		static bool Dead(MonoBehaviour mb) { return (object)mb == null || mb.destroyed || mb.go == null || mb.go.destroyed; }

		static void Activate(MonoBehaviour mb)
		{
			if (Dead(mb) || mb.go.template || mb.go.dying || !mb.go.activeInHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Message(mb, "Awake");
				if (Dead(mb) || !mb.go.activeInHierarchy) return;
			}
			if (mb.en && !mb.onEnabled) { mb.onEnabled = true; Message(mb, "OnEnable"); }
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (mb.onEnabled) { mb.onEnabled = false; Message(mb, "OnDisable"); }
		}

		static void ActivateTree(GameObject g)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb) Activate(mb);
			foreach (var ch in g.tr.children.ToArray()) ActivateTree(ch.go);
		}

		static void DeactivateTree(GameObject g)
		{
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour mb) { Deactivate(mb); StopCoroutines(mb, x => true); }
			foreach (var ch in g.tr.children.ToArray()) DeactivateTree(ch.go);
		}

		internal static void SetActive(GameObject g, bool value)
		{
			if (g.active == value) return;
			bool before = g.activeInHierarchy;
			g.active = value;
			if (g.template || builds.Count > 0 || before == g.activeInHierarchy) return;
			if (value) ActivateTree(g); else DeactivateTree(g);
		}

		internal static void ParentChanged(GameObject g, bool wasActive)
		{
			if (g.template || builds.Count > 0) return;
			bool now = g.activeInHierarchy;
			if (now == wasActive) return;
			if (now) ActivateTree(g); else DeactivateTree(g);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || Dead(mb) || mb.go.template || builds.Count > 0 || !mb.awoken) return;
			if (mb.en) Activate(mb); else Deactivate(mb);
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (var mb in behaviours.ToArray())
				{
					if (mb.started || !mb.awoken || !mb.en || Dead(mb) || !mb.go.activeInHierarchy) continue;
					mb.started = true;
					any = true;
					Message(mb, "Start");
				}
				if (!any) break;
			}
		}

		static void Broadcast(string method)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.started && mb.en && !Dead(mb) && mb.go.activeInHierarchy) Message(mb, method);
		}

		static void Build(Action build, bool template, string what)
		{
			bool old = buildingTemplate;
			buildingTemplate = template;
			var list = new List<Component>();
			builds.Add(list);
			try { build(); }
			catch (Exception e) { Report(e, "building " + what); }
			FillAll(list);
			builds.RemoveAt(builds.Count - 1);
			buildingTemplate = old;
			if (template) return;
			if (builds.Count > 0) { builds[builds.Count - 1].AddRange(list); return; }
			fillDepth.Clear();
			foreach (var c in list.ToArray()) if (c is MonoBehaviour mb) Activate(mb);
		}

		internal static GameObject Template(string path)
		{
			GameObject g;
			if (templates.TryGetValue(path, out g) && !g.destroyed) return g;
			Func<GameObject> f;
			g = null;
			if (Prefabs.TryGetValue(path, out f)) Build(() => g = f(), true, "prefab " + path);
			else Build(() => g = new GameObject(path.Substring(path.LastIndexOf('/') + 1)), true, "placeholder " + path);
			if (g != null) templates[path] = g;
			return g;
		}

		// ---------------------------------------------------------------- destroy
		internal static void ScheduleDestroy(Object o, float t) { doomed.Add(new KeyValuePair<Object, double>(o, Time.now + t)); }

		static void FlushDestroys()
		{
			for (int guard = 0; guard < 100 && doomed.Count > 0; guard++)
			{
				var due = doomed.Where(kv => kv.Value <= Time.now + 1e-9).ToList();
				if (due.Count == 0) return;
				doomed.RemoveAll(kv => kv.Value <= Time.now + 1e-9);
				foreach (var kv in due) DestroyNow(kv.Key);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			if (o is GameObject g) DestroyGameObject(g);
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c) DestroyComponent(c);
			else o.destroyed = true;
		}

		static void Subtree(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (var ch in g.tr.children) Subtree(ch.go, into);
		}

		static void DestroyGameObject(GameObject g)
		{
			if (g.dying || g.destroyed) return;
			var all = new List<GameObject>();
			Subtree(g, all);
			foreach (var x in all) x.dying = true;
			foreach (var x in all) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour mb) Deactivate(mb);
			foreach (var x in all)
				foreach (var c in x.comps.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) { mb.awoken = false; Message(mb, "OnDestroy"); }
			g.tr.parentT?.children.Remove(g.tr);
			g.tr.parentT = null;
			foreach (var x in all) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Deactivate(mb);
				if (mb.awoken) { mb.awoken = false; Message(mb, "OnDestroy"); }
			}
			c.destroyed = true;
			c.go?.comps.Remove(c);
		}

		static void MarkDestroyed(GameObject g)
		{
			if ((object)g == null) return;
			var all = new List<GameObject>();
			Subtree(g, all);
			foreach (var x in all) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
		}

		static void Compact()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			cameras.RemoveAll(c => c.destroyed);
		}

		// ---------------------------------------------------------------- messages (found by name, any access level)
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (methodCache.TryGetValue((type, name), out found)) return found;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
					var sig = m.GetParameters().Select(p => p.ParameterType).ToArray();
					if (!list.Any(x => x.GetParameters().Select(p => p.ParameterType).SequenceEqual(sig))) list.Add(m);
				}
			return methodCache[(type, name)] = list.ToArray();
		}

		static MethodInfo Pick(MethodInfo[] ms, object arg, bool hasArg, out object[] args)
		{
			args = null;
			if (hasArg)
				foreach (var m in ms)
				{
					var ps = m.GetParameters();
					if (ps.Length != 1) continue;
					var pt = ps[0].ParameterType;
					if (arg == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(arg)) { args = new[] { arg }; return m; }
				}
			foreach (var m in ms) if (m.GetParameters().Length == 0) return m;
			if (!hasArg)
				foreach (var m in ms)
				{
					var pt = m.GetParameters()[0].ParameterType;
					args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
					return m;
				}
			return null;
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object[] args, bool startEnumerator = true)
		{
			object r;
			try { r = m.Invoke(mb, args); }
			catch (Exception e) { Report(e, mb.GetType().Name + "." + m.Name); return null; }
			if (startEnumerator && r is IEnumerator en) StartCoroutine(mb, en, m.Name);
			return r;
		}

		static void Message(MonoBehaviour mb, string name)
		{
			var ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return;
			object[] args;
			var m = Pick(ms, null, false, out args);
			if (m != null) Call(mb, m, args);
		}

		internal static bool SendMessage(GameObject g, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if ((object)g == null || g.destroyed || !g.activeInHierarchy) return false;
			bool any = false;
			foreach (var c in g.comps.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				object[] args;
				var m = Pick(Methods(mb.GetType(), name), arg, hasArg, out args);
				if (m == null) continue;
				any = true;
				Call(mb, m, args);
			}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (Dead(mb) || !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb?.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, methodName = name, lastFrame = Time.frames };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, string method, object arg, bool hasArg)
		{
			object[] args;
			var m = Pick(Methods(mb.GetType(), method), arg, hasArg, out args);
			if (m == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
			return StartCoroutine(mb, Call(mb, m, args, false) as IEnumerator, method);
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines) if (ReferenceEquals(c.owner, mb) && which(c)) c.done = true;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e, "coroutine " + c.owner.GetType().Name + "." + (c.methodName ?? top.GetType().Name)); c.done = true; return; }
				if (c.done) return;
				if (Dead(c.owner)) { c.done = true; return; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				if (y is WaitForSeconds w) c.resumeAt = Time.now + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			var y = c.wait;
			if (y == null) return true;
			if (y is WaitForSeconds) return Time.now >= c.resumeAt - 1e-6;
			if (y is Coroutine k) return k.done;
			if (y is AsyncOperation a) return a.isDone;
			if (y is WWW w) { w.Wait(); return w.isDone; }
			// Any other yielded object that is not an IEnumerator resumes in the next frame, so
			// yield instructions that Unity times on their own, such as WaitForEndOfFrame or
			// WaitForFixedUpdate, are not told apart here.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (Dead(c.owner)) { c.done = true; continue; }
				if (c.lastFrame >= Time.frames || !Ready(c)) continue;
				c.lastFrame = Time.frames;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---------------------------------------------------------------- invokes
		internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate)
		{
			invokes.Add(new Invocation { mb = mb, name = name, at = Time.now + delay, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (var i in invokes) if (ReferenceEquals(i.mb, mb) && (name == null || i.name == name)) i.dead = true;
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				for (int n = 0; n < 100 && !i.dead && Time.now >= i.at - 1e-6; n++)
				{
					if (Dead(i.mb)) { i.dead = true; break; }
					if (i.rate < 0) i.dead = true;
					else i.at = i.rate > 0 ? i.at + i.rate : Time.now + 1e-9;
					object[] args;
					var m = Pick(Methods(i.mb.GetType(), i.name).Where(x => x.GetParameters().Length == 0).ToArray(), null, false, out args);
					if (m == null) { Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called."); i.dead = true; break; }
					Call(i.mb, m, args);
					if (i.rate == 0) break;
				}
			}
			invokes.RemoveAll(i => i.dead);
		}

		// ---------------------------------------------------------------- posted actions and async operations
		static void RunPosted()
		{
			Action[] list;
			lock (posted) { list = posted.ToArray(); posted.Clear(); }
			foreach (var a in list)
			{
				try { a(); }
				catch (Exception e) { Report(e, "posted action"); }
			}
		}

		static void RunLoads()
		{
			foreach (var op in loads.ToArray())
			{
				if (op is ResourceRequest) { op.prog = 1f; op.done = true; loads.Remove(op); continue; }
				// A scene load takes three frames here whatever the scene, its progress going 0.3,
				// 0.6 and then 0.9, and the level switches at the next frame boundary once
				// activation is allowed; a ResourceRequest completes the first time loads are run,
				// while Unity's timing follows the real loading work.
				if (op.steps < 3) { op.steps++; op.prog = op.steps >= 3 ? 0.9f : op.steps * 0.3f; }
				if (op.steps >= 3 && op.allowSceneActivation && pendingLevel == null)
				{
					pendingLevel = op.level;
					pendingOp = op;
					loads.Remove(op);
				}
			}
		}

		// ---------------------------------------------------------------- triggers
		static bool Live(Collider c) { return !c.destroyed && c.enabled && c.go != null && !c.go.destroyed && c.go.activeInHierarchy; }

		/// <summary>
		/// Only OnTriggerEnter and OnTriggerExit are produced, from pairs in which at least one
		/// collider is a trigger; unlike Unity there is no OnTriggerStay and no collision message
		/// for two non-trigger colliders.
		/// </summary>
		static void RunTriggers()
		{
			var live = colliders.Where(Live).ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in live)
			{
				if (!a.isTrigger) continue;
				var ra = a.attachedRigidbody;
				foreach (var b in live)
				{
					if (ReferenceEquals(a, b) || (b.isTrigger && b.GetInstanceID() < a.GetInstanceID())) continue;
					var rb = b.attachedRigidbody;
					if ((object)ra == null && (object)rb == null) continue;
					if ((object)ra != null && ReferenceEquals(ra, rb)) continue;
					if (!Collider.Overlap(a, b)) continue;
					now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			}
			var entered = now.Where(p => !touching.Contains(p)).ToList();
			var left = touching.Where(p => !now.Contains(p) && Live(p.Item1) && Live(p.Item2)).ToList();
			touching = now;
			foreach (var p in entered) { TriggerMessage(p.Item1, p.Item2, "OnTriggerEnter"); TriggerMessage(p.Item2, p.Item1, "OnTriggerEnter"); }
			foreach (var p in left) { TriggerMessage(p.Item1, p.Item2, "OnTriggerExit"); TriggerMessage(p.Item2, p.Item1, "OnTriggerExit"); }
		}

		static void TriggerMessage(Collider self, Collider other, string message)
		{
			if (self.destroyed) return;
			var g = self.go;
			SendMessage(g, message, other, true, SendMessageOptions.DontRequireReceiver);
			var rb = self.attachedRigidbody;
			if (rb != null && rb.go != g) SendMessage(rb.go, message, other, true, SendMessageOptions.DontRequireReceiver);
		}

		// ---------------------------------------------------------------- serialized fields: which, fill, copy
		static readonly Assembly engineAssembly = typeof(Engine).Assembly;
		static bool Ours(Type t) { return t.Assembly == engineAssembly || t.Assembly.GetName().Name == "Plugins"; }
		static bool IsGameType(Type t) { return !Ours(t); }
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool IsCollection(Type t) { return t.IsArray || IsList(t); }

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && !IsCollection(t.GetElementType()) && IsSerializable(t.GetElementType());
			if (IsList(t)) { var e = t.GetGenericArguments()[0]; return !IsCollection(e) && IsSerializable(e); }
			if (t.Assembly == engineAssembly) return t.IsValueType;
			if (t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System")) return false;
			if (t.IsGenericType || t.IsAbstract || t.IsInterface) return false;
			return t.IsSerializable;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static bool Infrastructure(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		static IEnumerable<FieldInfo> DeclaredFields(Type type)
		{
			for (var t = type; t != null && !Infrastructure(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static readonly Dictionary<Type, FieldInfo[]> fillFields = new Dictionary<Type, FieldInfo[]>(), copyFields = new Dictionary<Type, FieldInfo[]>(), plainFields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] FillFields(Type t)
		{
			FieldInfo[] r;
			if (!fillFields.TryGetValue(t, out r))
				fillFields[t] = r = DeclaredFields(t).Where(f => Serialized(f) && !f.IsDefined(typeof(HideInInspector), false) && IsSerializable(f.FieldType)).ToArray();
			return r;
		}

		static FieldInfo[] CopyFields(Type t)
		{
			FieldInfo[] r;
			if (!copyFields.TryGetValue(t, out r))
				copyFields[t] = r = DeclaredFields(t).Where(f => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
					&& (Ours(f.DeclaringType) || Serialized(f)) && IsSerializable(f.FieldType)).ToArray();
			return r;
		}

		static FieldInfo[] PlainFields(Type type)
		{
			FieldInfo[] r;
			if (!plainFields.TryGetValue(type, out r))
			{
				var list = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => Serialized(f) && IsSerializable(f.FieldType)));
				plainFields[type] = r = list.ToArray();
			}
			return r;
		}

		static object NewPlain(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		static void FillAll(List<Component> list)
		{
			for (int i = 0; i < list.Count; i++)
			{
				try { FillOne(list[i]); }
				catch (Exception e) { Report(e, "filling " + list[i].GetType().Name); }
			}
		}

		static void FillOne(Component c)
		{
			if (c.destroyed || c is Transform || c.go == null) return;
			int depth;
			fillDepth.TryGetValue(c.go, out depth);
			var type = c.GetType();
			foreach (var f in FillFields(type))
			{
				if (NoFill.Contains(f.DeclaringType.Name + "." + f.Name) || NoFill.Contains(type.Name + "." + f.Name)) continue;
				// Every serialized field still null after a build gets a value: strings get "",
				// arrays and lists get empty ones, and plain classes get new objects. A
				// UnityEngine.Object reference gets a new child GameObject, an existing component
				// of a game type, or a new component on a new child, down to six levels; in Unity
				// an unassigned object reference stays null.
				if (f.GetValue(c) != null) continue;
				var ft = f.FieldType;
				object v = null;
				if (ft == typeof(string)) v = "";
				else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
				else if (IsList(ft)) v = Activator.CreateInstance(ft);
				else if (typeof(Object).IsAssignableFrom(ft)) v = FillObject(c, f.Name, ft, depth);
				else if (!ft.IsValueType) v = NewPlain(ft);
				if (v != null) f.SetValue(c, v);
			}
		}

		static Object FillObject(Component owner, string name, Type ft, int depth)
		{
			if (ft == typeof(GameObject)) return depth < 6 ? NewChild(owner, name, depth) : null;
			if (typeof(Component).IsAssignableFrom(ft))
			{
				var ct = Concrete(ft);
				if (ct == null) return null;
				if (IsGameType(ct))
				{
					var found = owner.go.tr.root.go.GetComponentInChildren(ct, true);
					if (found == null) foreach (var g in objects) if (!g.destroyed && (found = g.GetComponent(ct)) != null) break;
					if (found != null) return found;
				}
				if (depth >= 6) return null;
				var child = NewChild(owner, name, depth);
				return ct == typeof(Transform) ? child.tr : AddComponent(child, ct);
			}
			if (ft.IsAbstract || ft == typeof(Object)) return null;
			try
			{
				var o = (Object)Activator.CreateInstance(ft, true);
				o.name = name;
				return o;
			}
			catch (Exception) { return null; }
		}

		static GameObject NewChild(Component owner, string name, int depth)
		{
			var g = new GameObject(name);
			g.tr.SetParent(owner.go.tr, false);
			fillDepth[g] = depth + 1;
			return g;
		}

		// Instantiate: mode 0 original's world pose, 1 given pose, 2 given pose under parent, 3 local pose under parent, 4 world pose under parent
		internal static Object Instantiate(Object original, int mode, Transform parent, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.go;
			if (src == null) return original.CloneAsset();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var g = CopyTree(src, map);
			g.objName = src.objName + "(Clone)";
			foreach (var kv in map.ToArray())
				if (kv.Key is Component sc && !(sc is Transform)) CopyFieldValues(sc, (Component)kv.Value, map);
			Transform t = g.tr, st = src.tr;
			switch (mode)
			{
				case 0: t.lp = st.position; t.lr = st.rotation; break;
				case 1: t.lp = position; t.lr = rotation; break;
				case 2: t.SetParent(parent, false); t.position = position; t.rotation = rotation; break;
				case 3: t.SetParent(parent, false); break;
				default: t.lp = st.position; t.lr = st.rotation; t.SetParent(parent, true); break;
			}
			if (!g.template && builds.Count == 0) ActivateTree(g);
			Object result;
			return original is Component ? (map.TryGetValue(original, out result) ? result : null) : g;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.objName);
			g.active = src.active;
			g.tag = src.tag;
			g.layer = src.layer;
			map[src] = g;
			map[src.tr] = g.tr;
			g.tr.lp = src.tr.lp; g.tr.lr = src.tr.lr; g.tr.ls = src.tr.ls;
			foreach (var c in src.comps.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				Component n;
				try { n = (Component)Activator.CreateInstance(c.GetType(), true); }
				catch (Exception e) { Report(e, "Instantiate " + c.GetType().Name); continue; }
				Attach(g, n);
				map[c] = n;
			}
			foreach (var ch in src.tr.children.ToArray())
			{
				var cg = CopyTree(ch.go, map);
				cg.tr.parentT = g.tr;
				g.tr.children.Add(cg.tr);
			}
			return g;
		}

		static void CopyFieldValues(Component src, Component dst, Dictionary<Object, Object> map)
		{
			foreach (var f in CopyFields(src.GetType()))
			{
				try { f.SetValue(dst, CopyValue(f.GetValue(src), map, 0)); }
				catch (Exception e) { Report(e, "Instantiate copying " + f.DeclaringType.Name + "." + f.Name); }
			}
			if (src is Behaviour b) ((Behaviour)dst).en = b.en;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			var t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (IsList(t))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v) nl.Add(CopyValue(x, map, depth + 1));
				return nl;
			}
			if (depth > 7) return null;
			var n = NewPlain(t);
			foreach (var f in PlainFields(t)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
			return n;
		}

		// ---------------------------------------------------------------- resources
		internal static string FindResourceFile(string path)
		{
			var full = Path.Combine(ResourcesPath, path.Replace('/', Path.DirectorySeparatorChar));
			if (File.Exists(full + ".txt")) return full + ".txt";
			var dir = Path.GetDirectoryName(full);
			var name = Path.GetFileName(full);
			if (Directory.Exists(dir))
			{
				var files = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).ToList();
				var hit = files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name)
					?? files.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
				if (hit != null) return hit;
			}
			return File.Exists(full) ? full : null;
		}

		internal static Object Load(string path, Type type)
		{
			if (path == null) return null;
			type = type ?? typeof(Object);
			bool wantsObject = type == typeof(Object) || type == typeof(GameObject);
			bool isComponent = typeof(Component).IsAssignableFrom(type);
			if (Prefabs.ContainsKey(path) && (wantsObject || isComponent))
			{
				var g = Template(path);
				return g == null ? null : wantsObject ? (Object)g : g.GetComponent(type);
			}
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				var file = FindResourceFile(path);
				if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
			}
			// Unlike Resources.Load in Unity, which gives null when nothing is at the path, a path
			// with no registered prefab and no file gives a placeholder GameObject named after its
			// last segment here, and a component or other concrete type gives a new instance kept
			// per path and type.
			if (wantsObject) return Template(path);
			string key = path + "|" + type.FullName, last = path.Substring(path.LastIndexOf('/') + 1);
			Object cached;
			if (assets.TryGetValue(key, out cached) && cached) return cached;
			Object result = null;
			if (isComponent)
			{
				if (Concrete(type) == null) return null;
				GameObject g = null;
				Build(() => { g = new GameObject(last); g.AddComponent(type); }, true, "placeholder " + path);
				result = g.GetComponent(type);
			}
			else if (!type.IsAbstract)
			{
				try { result = (Object)Activator.CreateInstance(type, true); result.name = last; }
				catch (Exception) { return null; }
			}
			if (result != null) assets[key] = result;
			return result;
		}
	}
}
