// The start: plays Unity's part. Settings: --data DIR (persistentDataPath and dataPath), --server URL (HttpCommand's
// address), --wechat-user NAME, --no-wechat (a device without WeChat), --scene NAME (the scene it starts in). Loads
// that scene, then reads typed commands on standard input until EOF, running a frame after each. They do only what a
// player does, and read state:
//   tap NAME | read NAME MEMBER | wait SECONDS | frames N | show | scene | # comment
//   mouse down X Y [NAME] | mouse move X Y | mouse up | finger2 down X Y | finger2 move X Y | finger2 up
//   scroll DELTA | key KEY (e.g. escape) | gui TEXT [N]
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(Path.GetTempPath(), "kjyx-data"), scene = Tables.FirstScene;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--no-wechat") WXApi.Installed = false;
			else if (i + 1 == args.Length) break;
			else if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--server") Tables.ServerAddress = args[++i];
			else if (args[i] == "--wechat-user") WXApi.User = args[++i];	// the WeChat account on this device
			else if (args[i] == "--scene") scene = args[++i];				// as opening that scene in Unity
		}
		Directory.CreateDirectory(data);
		Tables.Register();
		Engine.Reset(data, data);
		Engine.LoadScene(scene);

		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			string rest = line.Trim().Substring(w[0].Length).Trim();
			try { string said = Do(w, rest); if (said != "") Console.WriteLine(said); }
			catch (Exception e) { Console.WriteLine("! " + (e.InnerException ?? e).Message); }
			Step();
		}
	}

	// One frame, and one more when it loaded a scene, so that the new scene has started (as a player first sees it).
	public static void Step()
	{
		Engine.Frame();
		if (Time.timeSinceLevelLoad == 0) Engine.Frame();
	}

	static string Do(string[] w, string rest)
	{
		switch (w[0])
		{
			case "tap": return UICamera.Tap(Find(rest)) ? "tapped " + rest : "! no tap on " + rest;
			case "read": return Read(Find(rest.Substring(0, rest.LastIndexOf(' ')), false), w[w.Length - 1]);
			case "wait": Engine.Run(Number(w[1])); return "";
			case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); return "";
			case "scene": return "scene " + Application.loadedLevelName;
			case "show": return Show();
			case "key": Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); return "";
			case "scroll": Engine.Scroll(Number(w[1])); return "";
			case "gui":	// the Nth button labelled TEXT (a last word that is a number, after the label)
				int n;
				if (w.Length > 2 && int.TryParse(w[w.Length - 1], out n)) Engine.PressGUIButton(rest.Substring(0, rest.LastIndexOf(' ')), n);
				else Engine.PressGUIButton(rest);
				return "";
			case "mouse":
			case "finger2":
				bool first = w[0] == "mouse";
				if (w[1] == "up") { if (first) Engine.MouseUp(); else Engine.SecondFingerUp(); return ""; }
				Vector2 p = new Vector2(Number(w[2]), Number(w[3]));
				if (w[1] == "move") { if (first) Engine.MouseMove(p); else Engine.SecondFingerMove(p); return ""; }
				if (!first) { Engine.SecondFingerDown(p); return ""; }
				Engine.MouseDown(p);
				// on a UI object (the UI is not laid out on the screen, so it is named): NGUI's press, drag and release
				string on = string.Join(" ", w.Skip(4));
				return on == "" || UICamera.Press(Find(on)) ? "" : "! no press on " + on;
		}
		return "! unknown command " + w[0];
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The object of that name (or its "(Clone)"), an active one first; with activeOnly, only an active one.
	public static GameObject Find(string name, bool activeOnly = true)
	{
		GameObject[] named = Engine.Objects.Where(o => o.name == name || o.name == name + "(Clone)").ToArray();
		return named.FirstOrDefault(o => o.activeInHierarchy) ?? (activeOnly ? null : named.FirstOrDefault());
	}

	// A public field or property MEMBER of GO or of a component on it, printed (a list as its items).
	public static string Read(GameObject go, string member)
	{
		if (go == null) return "! no object of that name";
		foreach (UnityEngine.Object c in new UnityEngine.Object[] { go }.Concat(go.GetComponents<Component>()))
		{
			FieldInfo field = c.GetType().GetField(member);
			PropertyInfo property = field == null ? c.GetType().GetProperty(member) : null;
			if (field == null && (property == null || property.GetIndexParameters().Length > 0)) continue;
			object value = field != null ? field.GetValue(c) : property.GetValue(c);
			return value is IEnumerable list && !(value is string) ? string.Join(",", list.Cast<object>())
				: Convert.ToString(value, CultureInfo.InvariantCulture);
		}
		return "! no field or property " + member + " on " + go.name;
	}

	static string Show()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			UIButton button = go.GetComponent<UIButton>();
			if (label != null) sb.Append("\n" + PathOf(go) + " label \"" + label.text + "\"");
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append("\n" + PathOf(go) + " sprite " + sprite.spriteName + (sprite.fillAmount < 1 ? " fill " + sprite.fillAmount.ToString("0.##") : ""));
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null) sb.Append("\n" + PathOf(go) + (toggle.value ? " toggle on" : " toggle off"));
			if (button != null) sb.Append("\n" + PathOf(go) + (button.isEnabled ? " button" : " button disabled"));
		}
		return sb.ToString();
	}

	static string PathOf(GameObject go)
	{
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}
}
