// Stand-in for the Unity player loop (UnityEngine): frames, lifecycle, coroutines, invokes, destroy, scene loads and placeholders; the host drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal const double Frame = 1.0 / 30.0;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> building;
		internal static bool buildingAsset;
		internal static readonly List<WWW> requests = new List<WWW>();
		internal static readonly HashSet<KeyCode> fedKeys = new HashSet<KeyCode>(), downKeys = new HashSet<KeyCode>();
		internal static double now, real;
		internal static int frame;
		internal static string pendingScene;
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static bool QuitRequested { get; private set; }

		sealed class Routine
		{
			public MonoBehaviour owner; public string name; public Coroutine handle = new Coroutine();
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public double until; public int readyFrame; public WWW www; public Coroutine waitFor; public bool endOfFrame;
		}
		sealed class Invocation { public MonoBehaviour owner; public string name; public double time; public float rate; }

		// ---- frames ----
		public static void Step()
		{
			requests.RemoveAll(w => w.Finish());
			frame++;
			now += Frame * Time.timeScale;
			real += Frame;
			downKeys.Clear();
			downKeys.UnionWith(fedKeys);
			fedKeys.Clear();
			RunStarts();
			foreach (var g in objects.ToArray())
				if (Live(g) && g.activeInHierarchy)
					foreach (var c in g.components.ToArray())
						if (c is MonoBehaviour m && m.started && m.enabled && !m.destroyed && g.activeInHierarchy) Call(m, "Update");
			foreach (var i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || now + 1e-6 < i.time) continue;
				if (i.rate > 0) i.time += i.rate; else invokes.Remove(i);
				if (!i.owner) { invokes.Remove(i); continue; }
				Call(i.owner, i.name);
			}
			foreach (var r in routines.ToArray())
				if (routines.Contains(r) && !r.endOfFrame && frame >= r.readyFrame && now + 1e-6 >= r.until
					&& (r.www == null || r.www.isDone) && (r.waitFor == null || r.waitFor.done)) Resume(r);
			EndOfFrame();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / Frame - 1e-4); n > 0; n--) Step();
		}

		public static void Settle()
		{
			for (int n = 0, quiet = 0; n < 600 && quiet < 60; n++)
			{
				Step();
				bool busy = requests.Any(w => w.InGrace);
				quiet = busy ? 0 : quiet + 1;
			}
		}

		public static void PressKey(KeyCode k) => fedKeys.Add(k);

		// The game ends (Application.Quit, the host's quit or end of input): OnApplicationQuit on the live scripts, then
		// PlayerPrefs are saved, as Unity does before the player exits.
		public static void Quit()
		{
			if (QuitRequested) return;
			QuitRequested = true;
			foreach (var g in objects.ToArray())
				if (Live(g) && g.activeInHierarchy)
					foreach (var c in g.components.ToArray())
						if (c is MonoBehaviour m && m.awoken && !m.destroyed) Call(m, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void Reset()
		{
			foreach (var g in objects.Concat(Resources.prefabs.Values)) Kill(g);
			objects.Clear();
			startQueue.Clear(); destroyQueue.Clear(); routines.Clear(); invokes.Clear(); requests.Clear();
			fedKeys.Clear(); downKeys.Clear();
			Resources.prefabs.Clear();
			SceneManager.Clear();
			building = null; pendingScene = null;
			now = real = 0; frame = 0;
			Time.timeScale = 1f;
			QuitRequested = false;
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			foreach (var c in g.components) c.destroyed = true;
		}

		public static void EndOfFrame()
		{
			foreach (var r in routines.ToArray())
				if (r.endOfFrame && routines.Contains(r)) Resume(r);
			DestroyQueued();
			if (pendingScene != null)
			{
				var name = pendingScene;
				pendingScene = null;
				foreach (var g in objects.Where(g => g.tr.parentT == null && !g.persistent).ToArray()) DestroyNow(g);
				SceneManager.Build(name);
				DestroyQueued();
			}
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in batch) DestroyNow(o);
			}
		}

		// ---- objects and lifecycle ----
		internal static bool Live(GameObject g) => g.inScene && !g.pendingBuild && !g.suspended && !g.destroyed;

		internal static void Created(GameObject g)
		{
			if (building != null) { building.Add(g); g.pendingBuild = true; g.inScene = !buildingAsset; }
			else g.inScene = true;
			if (g.inScene) objects.Add(g);
		}

		internal static GameObject Build(Func<GameObject> builder, bool asset)
		{
			var outer = building; var outerAsset = buildingAsset;
			var list = building = new List<GameObject>();
			buildingAsset = asset;
			GameObject root;
			try
			{
				root = builder();
				foreach (var g in list.Where(g => g.tr.parentT == null || !list.Contains(g.tr.parentT.go)).ToArray()) FillPlaceholders(g);
			}
			finally { building = outer; buildingAsset = outerAsset; }
			foreach (var g in list) g.pendingBuild = false;
			if (!asset)
				foreach (var g in list)
					if (Live(g) && g.activeInHierarchy)
						foreach (var c in g.components.ToArray()) if (g.activeInHierarchy) Enable(c);
			return root;
		}

		internal static void Enable(Component c)
		{
			if (!(c is MonoBehaviour m) || m.destroyed) return;
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.enabled && !m.onEnabled && !m.destroyed && m.go.activeInHierarchy) { m.onEnabled = true; Call(m, "OnEnable"); }
			if (m.onEnabled && !m.started && !m.startQueued) { m.startQueued = true; startQueue.Add(m); }
		}

		static void Disable(Component c)
		{
			if (c is MonoBehaviour m && m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				var m = startQueue[0];
				startQueue.RemoveAt(0);
				m.startQueued = false;
				if (!m.started && !m.destroyed && m.onEnabled && m.go.activeInHierarchy)
				{
					m.started = true;
					if (Call(m, "Start") is IEnumerator e) StartRoutine(m, e, null);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go == null || !Live(b.go) || !b.go.activeInHierarchy) return;
			if (b.enabled) Enable(b); else Disable(b);
		}

		internal static void ChangeHierarchy(GameObject g, Action change)
		{
			var before = g.Subtree(false).ToDictionary(x => x, x => x.activeInHierarchy);
			change();
			foreach (var x in g.Subtree(false).ToArray())
			{
				bool on = x.activeInHierarchy;
				if (on == before[x] || !Live(x)) continue;
				if (on) { foreach (var c in x.components.ToArray()) if (x.activeInHierarchy) Enable(c); }
				else
				{
					foreach (var c in x.components.ToArray()) Disable(c);
					Stop(r => r.owner.go == x);
				}
			}
		}

		internal static void Destroy(Object o)
		{
			if (o is null || o.destroyed || destroyQueue.Contains(o)) return;
			if (o is GameObject || o is Component) destroyQueue.Add(o); else o.destroyed = true;
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is Component c)
			{
				if (c is Transform) { DestroyNow(c.go); return; }
				Disable(c);
				if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
				Forget(c);
				c.go.components.Remove(c);
				return;
			}
			var g = (GameObject)o;
			foreach (var x in g.Subtree(false).ToArray())
			{
				bool live = Live(x);
				foreach (var k in x.components.ToArray())
				{
					if (live) { Disable(k); if (k is MonoBehaviour m && m.awoken) Call(m, "OnDestroy"); }
					Forget(k);
				}
				x.destroyed = true;
				objects.Remove(x);
			}
			g.tr.parentT?.children.Remove(g.tr);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			Stop(r => r.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		internal static void DontDestroyOnLoad(Object o)
		{
			var g = o as GameObject ?? (o as Component)?.go;
			if (g == null) return;
			while (g.tr.parentT != null) g = g.tr.parentT.go;
			g.persistent = true;
		}

		public static IEnumerable<GameObject> Roots => objects.Where(g => g.tr.parentT == null && Live(g));

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			var parts = name.Trim('/').Split('/');
			foreach (var root in Roots)
				foreach (var g in root.Subtree(true))
				{
					if (g.name != parts[^1]) continue;
					var t = g.tr;
					int i = parts.Length - 1;
					while (i > 0 && (t = t.parentT) != null && t.go.name == parts[i - 1]) i--;
					if (i == 0 && (!rooted || t.parentT == null)) return g;
				}
			return null;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(original is GameObject) && !(original is Component)) { var o = original.Copy(); o.destroyed = false; return o; }
			var srcRoot = original as GameObject ?? ((Component)original).go;
			var map = new Dictionary<Object, Object>();
			var made = new List<GameObject>();
			var root = CloneTree(srcRoot, null, map, made);
			root.name = srcRoot.name + "(Clone)";
			if (position.HasValue) root.tr.localPosition = position.Value;
			foreach (var g in made)
				foreach (var c in g.components)
					if (!(c is Transform)) Remap(c, map);
			foreach (var g in made) g.suspended = false;
			if (Live(root) && root.activeInHierarchy)
				foreach (var g in made)
					if (g.activeInHierarchy) foreach (var c in g.components.ToArray()) if (g.activeInHierarchy) Enable(c);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			var g = new GameObject(src.name) { active = src.active, layer = src.layer, suspended = true };
			made.Add(g);
			map[src] = g;
			map[src.tr] = g.tr;
			g.tr.localPosition = src.tr.localPosition;
			g.tr.localEulerAngles = src.tr.localEulerAngles;
			g.tr.localScale = src.tr.localScale;
			if (parent != null) { g.tr.parentT = parent; parent.children.Add(g.tr); }
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var k = (Component)c.Copy();
				k.go = g;
				if (k is MonoBehaviour m) { m.awoken = m.started = m.onEnabled = m.startQueued = false; }
				if (k is Renderer r && r.mat != null) r.mat = (Material)r.mat.Copy();
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var ch in src.tr.children) CloneTree(ch.go, g.tr, map, made);
			return g;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(c);
					if (v == null || f.IsInitOnly) continue;
					if (v is Delegate) f.SetValue(c, null);
					else if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
					else if (v is Array a)
					{
						var b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object e && map.TryGetValue(e, out var ne)) b.SetValue(ne, i);
						f.SetValue(c, b);
					}
					else if (v is IList l && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						var b = (IList)Activator.CreateInstance(f.FieldType);
						foreach (var e in l) b.Add(e is Object eo && map.TryGetValue(eo, out var ne) ? ne : e);
						f.SetValue(c, b);
					}
				}
		}

		// ---- placeholders ----
		public static void FillPlaceholders(GameObject root)
		{
			foreach (var g in root.Subtree(false).ToArray()) Fill(g, 0);
		}

		static void Fill(GameObject g, int depth)
		{
			foreach (var c in g.components.ToArray())
				for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
						var ft = f.FieldType;
						if (ft.IsArray && Blankable(ft.GetElementType()) && f.GetValue(c) is Array a)
						{
							for (int i = 0; i < a.Length; i++)
								if (a.GetValue(i) == null) a.SetValue(Blank(ft.GetElementType(), f.Name + "[" + i + "]", g, depth), i);
						}
						else if (Blankable(ft) && f.GetValue(c) == null) f.SetValue(c, Blank(ft, f.Name, g, depth));
					}
		}

		static bool Blankable(Type t) => t == typeof(GameObject) || t == typeof(Texture) || t == typeof(Texture2D) || t == typeof(Material)
			|| (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Component).Assembly && !t.IsAbstract
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour));

		static object Blank(Type t, string name, GameObject parent, int depth)
		{
			if (t == typeof(Material)) return new Material { name = name };
			if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
			var g = new GameObject(name);
			g.tr.parent = parent.tr;
			g.tr.localPosition = Vector3.zero;
			object v = g;
			if (t == typeof(Transform)) v = g.tr;
			else if (t != typeof(GameObject)) v = g.AddComponent(t);
			if (!typeof(Renderer).IsAssignableFrom(t)) g.AddComponent<Renderer>();
			if (depth < 1) Fill(g, depth + 1);
			return v;
		}

		// ---- reflection calls ----
		internal static MethodInfo Method(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
			return methods[(type, name, args)] = m;
		}

		internal static object Call(object target, string name)
		{
			var m = Method(target.GetType(), name, 0);
			return m == null ? null : Invoke(target, m, null);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Console.WriteLine(e.Message); }
			return null;
		}

		internal static void Report(Exception e) =>
			Console.WriteLine(string.Join("\n", e.ToString().Split('\n').Where(l => !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_")).Select(l => l.TrimEnd())));

		internal static void SendMessage(GameObject g, string name, object value, bool hasValue)
		{
			bool received = false;
			if (g.activeInHierarchy)
				foreach (var c in g.components.ToArray())
				{
					if (c.destroyed) continue;
					var m1 = Method(c.GetType(), name, 1);
					var m0 = Method(c.GetType(), name, 0);
					var m = hasValue && m1 != null || m0 == null ? m1 : m0;
					if (m == null) continue;
					received = true;
					if (Invoke(c, m, m == m1 ? new[] { value } : null) is IEnumerator e && c is MonoBehaviour mb) StartRoutine(mb, e, null);
				}
			if (!received) Console.WriteLine("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (!owner.go.activeInHierarchy || owner.destroyed)
			{
				Console.WriteLine("Coroutine couldn't be started because the game object '" + owner.go.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = owner, name = name };
			r.stack.Push(e);
			routines.Add(r);
			Resume(r);
			return r.handle;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, string name, object value, bool hasValue)
		{
			var m = hasValue ? Method(owner.GetType(), name, 1) ?? Method(owner.GetType(), name, 0) : Method(owner.GetType(), name, 0) ?? Method(owner.GetType(), name, 1);
			if (m == null || !owner.go.activeInHierarchy) { Console.WriteLine("Coroutine '" + name + "' couldn't be started!"); return null; }
			var e = Invoke(owner, m, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			return StartRoutine(owner, e, name);
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			Stop(r => r.owner == owner && r.name == name);
		}

		static void Stop(Predicate<Routine> which)
		{
			foreach (var r in routines.Where(r => which(r)).ToArray()) { routines.Remove(r); r.handle.done = true; }
		}

		static void Resume(Routine r)
		{
			r.www = null; r.waitFor = null; r.endOfFrame = false; r.until = 0;
			while (r.stack.Count > 0)
			{
				var top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); r.stack.Clear(); break; }
				if (!routines.Contains(r)) return;
				if (!more) { r.stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.readyFrame = frame + 1;
				if (y is WaitForSeconds w) r.until = now + w.seconds;
				else if (y is WWW www) r.www = www;
				else if (y is Coroutine co) r.waitFor = co;
				else if (y is WaitForEndOfFrame) r.endOfFrame = true;
				return;
			}
			routines.Remove(r);
			r.handle.done = true;
		}

		// ---- invokes ----
		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			if (Method(owner.GetType(), name, 0) == null) { Console.WriteLine("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
			invokes.Add(new Invocation { owner = owner, name = name, time = now + time, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string name) => invokes.RemoveAll(i => i.owner == owner && (name == null || i.name == name));
		internal static bool IsInvoking(MonoBehaviour owner, string name) => invokes.Any(i => i.owner == owner && i.name == name);
	}
}
