// Stand-in for Unity's GameObject (UnityEngine): named object in a hierarchy holding components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool active = true, inScene, pendingBuild, suspended, persistent;

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform { go = this };
			components.Add(tr);
			Engine.Created(this);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
		public int layer { get; set; }

		public static GameObject Find(string name) => Engine.Find(name);

		public void SetActive(bool value)
		{
			if (active != value) Engine.ChangeHierarchy(this, () => active = value);
		}

		IEnumerable<Component> Live => components.Where(c => !c.destroyed);
		internal IEnumerable<GameObject> Subtree(bool activeOnly)
		{
			if (activeOnly && !activeInHierarchy) yield break;
			yield return this;
			foreach (var c in tr.children.ToArray())
				foreach (var g in c.go.Subtree(activeOnly)) yield return g;
		}

		public Component GetComponent(string type) =>
			Live.FirstOrDefault(c => c.GetType().Name == type) ?? Live.FirstOrDefault(c => TypeNames(c.GetType()).Contains(type));
		static IEnumerable<string> TypeNames(Type t) { for (; t != null; t = t.BaseType) yield return t.Name; }
		public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => Live.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => Subtree(true).SelectMany(g => g.Live.OfType<T>()).FirstOrDefault();
		public T[] GetComponents<T>() => Live.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>() => Subtree(true).SelectMany(g => g.Live.OfType<T>()).ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (Engine.Live(this) && activeInHierarchy) Engine.Enable(c);
			return c;
		}

		public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false);
		public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true);
	}
}
