// Stand-in for Unity's Component, Behaviour and the plain engine components (UnityEngine): Renderer, Collider, BoxCollider, Camera, AudioSource.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.tr;
		public override string name { get => go?.name; set { if (go != null) go.name = value; } }
		public Component GetComponent(string type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get => on;
			set { if (on != value) { on = value; Engine.EnabledChanged(this); } }
		}
	}

	public class Renderer : Component
	{
		internal Material mat;
		public bool enabled { get; set; } = true;
		public bool isVisible => enabled && go != null && go.activeInHierarchy;
		public Material material { get => mat ??= new Material(); set => mat = value; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class AudioSource : Behaviour { }

	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}
}
