// The host: does Unity's part for the game's scripts. Registers the scenes (Preloader, MainMenu, Ground) and the
// Resources prefabs as builders (objects named as the scripts find them, each with its script; array lengths; no art),
// loads Preloader and runs one typed command at a time, settling frames after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class GameHost
{
	static bool registered;
	static Dictionary<string, GameObject> made;
	static readonly HashSet<string> warned = new HashSet<string>();
	static readonly Assembly[] assemblies = { typeof(LoadPlayerPrefs).Assembly, typeof(GameObject).Assembly };

	public static void Register()
	{
		if (registered) return;
		registered = true;
		Application.Page = Page;
		SceneManager.Register("Preloader", () => Build(Scenes.Preloader + Scenes.Services));
		SceneManager.Register("MainMenu", () => Build(Scenes.MainMenu + Scenes.Services));
		SceneManager.Register("Ground", () => Build(Scenes.Ground + Scenes.Services));
		foreach (var p in Prefabs.All)
		{
			string spec = p.Value;
			Resources.RegisterPrefab(p.Key, () => Build(spec));
		}
	}

	public static void Boot()
	{
		Register();
		SceneManager.LoadScene("Preloader");
		Engine.Settle();
	}

	// ---- builders: one line an object: "[!]path: Script Script; field=value ..." ('!' = starts inactive; the first
	// line is a prefab's root). pos=X,Y,Z or pos=hide places the object where the scene had it; f.g=v sets g on each
	// element of array f. Values: N (array length, or a number), N+Extra (elements built here, with extra components),
	// @path (that object or its component), res:P (TextAsset), pf:P (prefab), a|b (list of strings), else a string.
	static GameObject Build(string spec)
	{
		var outer = made;
		made = new Dictionary<string, GameObject>();
		var todo = new List<(GameObject, string)>();
		GameObject first = null;
		foreach (var raw in spec.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			int semi = line.IndexOf(';');
			string head = semi < 0 ? line : line.Substring(0, semi);
			int colon = head.IndexOf(':');
			string path = (colon < 0 ? head : head.Substring(0, colon)).Trim();
			bool inactive = path.StartsWith("!");
			var go = Make(path.TrimStart('!'));
			first ??= go;
			if (colon >= 0)
				foreach (var t in head.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
					if (Find(t) is Type type) go.AddComponent(type);
			if (inactive) go.SetActive(false);
			if (semi >= 0) todo.Add((go, line.Substring(semi + 1)));
		}
		foreach (var (go, fields) in todo)
			foreach (var f in fields.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = f.IndexOf('=');
				Assign(go, f.Substring(0, eq), f.Substring(eq + 1));
			}
		made = outer;
		return first;
	}

	static GameObject Make(string path)
	{
		if (made.TryGetValue(path, out var go)) return go;
		int slash = path.LastIndexOf('/');
		go = new GameObject(path.Substring(slash + 1));
		if (slash > 0) go.transform.parent = Make(path.Substring(0, slash)).transform;
		return made[path] = go;
	}

	static Type Find(string name)
	{
		foreach (var a in assemblies)
			if ((a.GetType(name) ?? a.GetType("UnityEngine." + name)) is Type t) return t;
		Warn("no type " + name);
		return null;
	}

	static void Warn(string msg)
	{
		if (warned.Add(msg)) Console.WriteLine("host: " + msg);
	}

	static void Assign(GameObject go, string name, string value)
	{
		if (name == "pos")
		{
			var n = value == "hide" ? null : value.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
			go.transform.localPosition = n == null ? CONTROLLER.HIDEPOS : new Vector3(n[0], n[1], n[2]);
			return;
		}
		int dot = name.IndexOf('.');
		if (dot > 0)
		{
			foreach (var e in (Array)Field(go, name.Substring(0, dot), out var arr).GetValue(arr))
			{
				var sub = e.GetType().GetField(name.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public);
				sub.SetValue(e, Value(go, sub, sub.FieldType, value));
			}
			return;
		}
		var field = Field(go, name, out var owner);
		if (field == null) { Warn("no field " + go.name + "." + name); return; }
		field.SetValue(owner, Value(go, field, field.FieldType, value));
	}

	static FieldInfo Field(GameObject go, string name, out object owner)
	{
		FieldInfo field = null;
		owner = null;
		foreach (var c in go.GetComponents<Component>())
			for (var t = c.GetType(); t != null && field == null; t = t.BaseType)
				if ((field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) != null) owner = c;
		return field;
	}

	static object Value(GameObject go, FieldInfo field, Type type, string v)
	{
		if (v.StartsWith("@")) return Ref(v.Substring(1), type);
		if (v.StartsWith("res:")) return Resources.Load(v.Substring(4));
		if (v.StartsWith("pf:")) return Resources.Load(v.Substring(3));
		if (type.IsArray && type.GetElementType() != typeof(string)) return Elements(go, field.Name, type.GetElementType(), v);
		if (type == typeof(List<string>)) return v.Split('|').ToList();
		if (type == typeof(string[])) return v.Split('|');
		return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
	}

	static object Ref(string path, Type type)
	{
		if (!made.TryGetValue(path, out var target)) { Warn("no object " + path); return null; }
		return type == typeof(GameObject) ? target : target.GetComponent(type);
	}

	// Arrays: blank engine/EZ GUI elements are left to the engine's placeholders; plain [Serializable] elements
	// (PointSystem, PlayOffDetails) get an instance each whose control fields are child objects; "N+Extra" builds them here.
	static Array Elements(GameObject go, string name, Type et, string v)
	{
		var parts = v.Split('+');
		var a = Array.CreateInstance(et, int.Parse(parts[0]));
		bool plain = !typeof(Component).IsAssignableFrom(et) && et != typeof(GameObject) && et.IsDefined(typeof(SerializableAttribute));
		if (parts.Length == 1 && !plain) return a;
		for (int i = 0; i < a.Length; i++)
		{
			var child = new GameObject(name + "[" + i + "]");
			child.transform.parent = go.transform;
			if (plain)
			{
				var e = Activator.CreateInstance(et);
				foreach (var f in et.GetFields().Where(f => typeof(Component).IsAssignableFrom(f.FieldType)))
				{
					var sub = new GameObject(f.Name);
					sub.transform.parent = child.transform;
					f.SetValue(e, sub.AddComponent(f.FieldType));
					sub.AddComponent<Renderer>();
				}
				a.SetValue(e, i);
				continue;
			}
			foreach (var t in parts.Skip(1).Where(t => t.Length > 0)) if (Find(t) is Type x) child.AddComponent(x);
			var el = et == typeof(GameObject) ? child : (object)(child.GetComponent(et) ?? child.AddComponent(et));
			if (child.GetComponent<Renderer>() == null) child.AddComponent<Renderer>();
			a.SetValue(el, i);
		}
		return a;
	}
}
