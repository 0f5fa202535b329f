// The start: plays Unity's part. Settings: --data DIR (persistentDataPath and dataPath), --server URL (HttpCommand's
// address). Loads the first scene, then reads typed commands on standard input until EOF, running a frame after each:
//   tap NAME | call NAME METHOD [ARG...] | wait SECONDS | frames N | show | scene
//   mouse down X Y | mouse move X Y | mouse up | key KEY (e.g. escape) | gui TEXT | # comment
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(Path.GetTempPath(), "kjyx-data");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--server") Tables.ServerAddress = args[i + 1];
			else if (args[i] == "--wechat-user") WXApi.User = args[i + 1];	// the WeChat account on this device
		}
		Directory.CreateDirectory(data);
		Tables.Register();
		Engine.Reset(data, data);
		Engine.LoadScene(Tables.FirstScene);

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
			case "call": return Call(Find(w[1], false), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
			case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); return "";
			case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); return "";
			case "scene": return "scene " + Application.loadedLevelName;
			case "show": return Show();
			case "key": Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); return "";
			case "gui": Engine.PressGUIButton(rest); return "";
			case "mouse":
				if (w[1] == "up") Engine.MouseUp();
				else
				{
					Vector2 p = new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
					if (w[1] == "down") Engine.MouseDown(p); else Engine.MouseMove(p);
				}
				return "";
		}
		return "! unknown command " + w[0];
	}

	// The object of that name (or its "(Clone)"), an active one first; with activeOnly, only an active one.
	public static GameObject Find(string name, bool activeOnly = true)
	{
		GameObject[] named = Engine.Objects.Where(o => o.name == name || o.name == name + "(Clone)").ToArray();
		return named.FirstOrDefault(o => o.activeInHierarchy) ?? (activeOnly ? null : named.FirstOrDefault());
	}

	// A public method on a component of GO, ARG given as the string/int/float/bool the method takes (no ARG and a
	// public field of that name: the field's value).
	public static string Call(GameObject go, string method, string arg)
	{
		if (go == null) return "! no object of that name";
		string[] words = arg == null ? new string[0] : arg.Split(' ');
		foreach (Component c in go.GetComponents<Component>())
		{
			// as many arguments as words, else the whole rest as one argument
			MethodInfo m = null; int given = words.Length;
			foreach (int n in new[] { words.Length, Math.Min(words.Length, 1) })
			{
				m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= n
					&& x.GetParameters().Skip(n).All(p => p.IsOptional));
				if (m != null) { given = n; break; }
			}
			if (given == 1 && words.Length > 1) words = new[] { arg };
			FieldInfo field = given == 0 ? c.GetType().GetField(method) : null;	// a public field: its value
			object value = field == null ? null : field.GetValue(c);
			if (m == null && field != null) return value is Array a ? string.Join(",", a.Cast<object>()) : Convert.ToString(value, CultureInfo.InvariantCulture);
			if (m == null) continue;
			object[] args = m.GetParameters().Select((p, i) => i < given
				? Convert.ChangeType(words[i], p.ParameterType, CultureInfo.InvariantCulture) : Type.Missing).ToArray();
			object result = m.Invoke(c, args);
			return result == null ? "called " + method : result.ToString();
		}
		return "! no method " + method + " on " + go.name;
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
