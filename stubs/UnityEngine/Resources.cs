// Stand-in for Unity's Resources (UnityEngine): prefabs built by builders the host registers, TextAssets read from files under Root.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static void RegisterPrefab(string path, Func<GameObject> builder) { builders[path] = builder; prefabs.Remove(path); }

		public static Object Load(string path)
		{
			if (builders.TryGetValue(path, out var build))
			{
				if (!prefabs.TryGetValue(path, out var p) || p == null) prefabs[path] = p = Engine.Build(build, true);
				return p;
			}
			var full = Path.Combine(Root, path);
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			var file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full));
			if (file == null) return null;
			if (new[] { ".png", ".jpg", ".jpeg" }.Contains(Path.GetExtension(file).ToLowerInvariant()))
			{
				var t = new Texture2D(2, 2) { name = Path.GetFileName(full) };
				t.LoadImage(File.ReadAllBytes(file));
				return t;
			}
			return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(full) };
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			var o = Load(path);
			if (o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
			return systemTypeInstance.IsAssignableFrom(typeof(Texture2D)) && systemTypeInstance != typeof(Object) ? new Texture2D(2, 2) { name = Path.GetFileName(path) } : null;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}
}
