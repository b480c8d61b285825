// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement) and UnityAction (UnityEngine.Events): scenes are built by builders the host registers.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal Scene(string name) { this.name = name; }
		public string name { get; }
	}

	public class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string active = "";

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static void Register(string sceneName, Action builder) => builders[sceneName] = builder;
		internal static bool IsRegistered(string sceneName) => sceneName != null && builders.ContainsKey(sceneName);
		public static Scene GetActiveScene() => new Scene(active);

		public static void LoadScene(string sceneName)
		{
			if (IsRegistered(sceneName)) Engine.pendingScene = sceneName;
			else Console.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
		}

		internal static void Build(string sceneName)
		{
			active = sceneName;
			Engine.Build(() => { builders[sceneName](); return null; }, false);
			var handlers = sceneLoaded;
			if (handlers == null) return;
			foreach (UnityAction<Scene, LoadSceneMode> h in handlers.GetInvocationList())
				try { h(new Scene(sceneName), LoadSceneMode.Single); } catch (Exception e) { Engine.Report(e); }
		}

		internal static void Clear() { sceneLoaded = null; active = ""; }
	}
}
