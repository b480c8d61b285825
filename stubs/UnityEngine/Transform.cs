// Stand-in for Unity's Transform (UnityEngine): parent/children and plain local position, rotation and scale (world = parent world + local).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 eulerAngles
		{
			get => parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles;
			set => localEulerAngles = parentT == null ? value : value - parentT.eulerAngles;
		}
		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT == null ? value : value - parentT.position;
		}
		public Transform parent
		{
			get => parentT;
			set
			{
				if (value == parentT) return;
				for (var p = value; p != null; p = p.parentT) if (p == this) return;
				var world = position;
				Engine.ChangeHierarchy(go, () =>
				{
					parentT?.children.Remove(this);
					parentT = value;
					value?.children.Add(this);
				});
				position = world;
			}
		}

		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.go.name == part)) == null) return null;
			return t;
		}

		public void Rotate(Vector3 eulers) => localEulerAngles = localEulerAngles + eulers;
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
