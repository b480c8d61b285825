// Stand-in for Unity's Application, Debug, Time, Input, Screen and settings classes (UnityEngine).
using System;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class Application
	{
		public static bool isEditor => false;
		public static string dataPath => AppContext.BaseDirectory;
		public static string persistentDataPath
		{
			get
			{
				var dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string d && d != "" ? d : "data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool CanStreamedLevelBeLoaded(string levelName) => SceneManagement.SceneManager.IsRegistered(levelName);
		public static Action<string, object[]> Page;   // the web page's functions (the host's part)
		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.WriteLine("ExternalCall: " + functionName + "(" + string.Join(", ", args) + ")");
			Page?.Invoke(functionName, args);
		}
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
		public static void Quit() => Engine.Quit();
	}

	public interface ILogger { bool logEnabled { get; set; } }

	public class Debug
	{
		class Logger : ILogger { public bool logEnabled { get; set; } = true; }
		public static ILogger unityLogger { get; } = new Logger();
		public static void Log(object message) { if (unityLogger.logEnabled) Console.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { if (unityLogger.logEnabled) Console.WriteLine(message ?? "Null"); }
	}

	public static class Time
	{
		public static float deltaTime => (float)Engine.Frame * timeScale;
		public static float time => (float)Engine.now;
		public static float realtimeSinceStartup => (float)Engine.real;
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public sealed class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.downKeys.Contains(key);
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public sealed class Screen
	{
		public static bool fullScreen { get; set; } = true;
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static Resolution[] resolutions => new[] { new Resolution { width = 1280, height = 720 } };
		public static int sleepTimeout { get; set; }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
	}

	public sealed class SleepTimeout { public const int NeverSleep = -1; }

	public sealed class SystemInfo
	{
		public static int systemMemorySize = 4096;   // the device's RAM in MB
		// a stable id for this machine (Unity: a hash of the device's ids)
		public static string deviceUniqueIdentifier => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
	}

	public sealed class QualitySettings
	{
		public static int antiAliasing { get; set; }
		public static int shadowCascades { get; set; }
		public static float shadowDistance { get; set; }
		public static int vSyncCount { get; set; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}
}
