// Shared harness: each test starts the game as the host does, from a fresh PlayerPrefs folder, the static state as
// it was at the first start, and a freshly loaded Preloader scene; an optional in-process server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static readonly int port = FreePort();
	static List<(FieldInfo, object)> initial;
	protected GameServer.Server Server;
	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	// Starts the game (with the server stand-in first when asked). Call once at the top of a test.
	protected void Start(bool server = false, bool boot = true)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		if (server && Server == null)
		{
			Server = new GameServer.Server("http://127.0.0.1:" + port + "/");
			Server.Start();
		}
		Engine.Reset();
		PlayerPrefs.Reload();
		RestoreStatics();
		if (boot) GameHost.Boot();
	}

	// Starts the game again on the same PlayerPrefs folder, as a second start of the app.
	protected void Restart()
	{
		PlayerPrefs.Save();
		Start(Server != null);
	}

	protected string Do(string command) => GameHost.Execute(command);

	protected string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	// The login as a finished email login saves it, read at the next boot.
	protected static void LogInAs(GameServer.User u)
	{
		CONTROLLER.ChallengeMyUid = u.Id.ToString();
		CONTROLLER.ChallengeLoginData = new ChallengeLoginInfo { LoginMode = "Email", UserName = u.Name, Email = u.Email };
		SavePlayerPrefs.SetChallengeLoginMode();
	}

	// Email sign-up from the landing page's LOGIN button: the address is checked, then name and password are sent.
	protected void SignUp(string email, string name, string password)
	{
		const string L = "GUIContainer/22_ChallengeLogin/";
		Do("tap GUIContainer/00_GameModeNew/LoginBtn");
		Do("type " + L + "EmailText " + email);
		Do("tap " + L + "LoginBtn");
		Do("wait 1");
		Do("type " + L + "NameText " + name);
		Do("type " + L + "PasswordText " + password);
		Do("tap " + L + "RegisterBtn");
		Do("wait 2");
	}

	// Email login from the landing page's LOGIN button: the address, then the password.
	protected void LogInByEmail(string email, string password)
	{
		const string L = "GUIContainer/22_ChallengeLogin/";
		Do("tap GUIContainer/00_GameModeNew/LoginBtn");
		Do("type " + L + "EmailText " + email);
		Do("tap " + L + "LoginBtn");
		Do("type " + L + "PasswordText " + password);
		Do("tap " + L + "LoginBtn");
		Do("wait 2");
	}

	// Welcome (first start only), permission screen, the daily-bonus alert when due, then the menu scene.
	protected void ToLanding(string answer = "alert OK", int wait = 3)
	{
		Do("tap LoadPlayerPrefs/welcomScreen/closeButton");
		Do("tap LoadPlayerPrefs/marshMallowPermission/continue");
		if (Prime31.EtceteraAndroidManager.OpenAlert != null) Do(answer);
		Do("wait " + wait);
	}

	// Quick play → toss (bat) → squad from the mode menu; the match loads with wait.
	protected void QuickPlay(bool wait = true)
	{
		Do("tap GUIContainer/01_MainMenu/MenuBtns[0]");
		TossAndSquad(wait);
	}

	// From the quick-play page: toss (bat) → squad; the match loads with wait.
	protected void TossAndSquad(bool wait = true)
	{
		Do("tap GUIContainer/02_QuickPlay/MenuBtns[1]");
		Do("tap GUIContainer/03_Toss/MenuBtns[1]");
		Do("tap GUIContainer/04_Squad/MenuBtns[1]");
		if (!wait) return;
		Do("wait 3");
		Assert.Equal("Ground", Scene);
	}

	// Plays the Ground's match on with the given ball (the innings' first cards continued) until no ball can be
	// played; returns what the game then shows.
	protected string PlayOut(string ball = "W")
	{
		while (true)
		{
			if (Do("ball " + ball) == "ball " + ball) continue;
			Do("tap ShowPowerUpPage/ContinueBtn");
			Do("wait 1");
			Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
			if (Do("ball " + ball) != "ball " + ball) return Do("show");
		}
	}

	protected static string Text(string path) => GameObject.Find(path).GetComponent<SpriteText>().Text;

	// Opens the Hall of Fame or of Shame ("Fame", "Shame") from its landing-page tile; returns the path of its trophies,
	// whose countTxt[i] shows a counter, "" for a reached milestone, "-" when locked.
	protected string Hall(string which)
	{
		Do("tap GUIContainer/00_GameModeNew/scrollList/0" + (which == "Fame" ? 4 : 5) + "_" + which + "New/clickMore");
		Do("wait 1.5");
		return "GUIContainer/30_Achievements/" + which + "/";
	}

	// What the action prints to the console.
	protected static string Printed(Action a)
	{
		var log = new StringWriter();
		var console = Console.Out;
		Console.SetOut(log);
		try { a(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	static IEnumerable<Type> StateTypes()
	{
		foreach (var a in new[] { typeof(CONTROLLER).Assembly, typeof(GameObject).Assembly })
			foreach (var t in a.GetTypes())
				if (!t.ContainsGenericParameters && !t.IsDefined(typeof(CompilerGeneratedAttribute)) && !(t.Namespace ?? "").StartsWith("UnityEngine"))
					yield return t;
	}

	// The statics as the type initializers left them, copied deep so that no test sees another's changes.
	static void RestoreStatics()
	{
		if (initial == null)
		{
			initial = new List<(FieldInfo, object)>();
			foreach (var t in StateTypes())
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (var f in t.GetFields(Statics))
					if (!f.IsLiteral && !f.IsInitOnly) initial.Add((f, Copy(f.GetValue(null))));
			}
		}
		foreach (var (f, v) in initial) f.SetValue(null, Copy(v));
		CONTROLLER.STORE = Environment.GetEnvironmentVariable("GAME_STORE") ?? "android";   // settings read at start
		var since = typeof(CONTROLLER).GetMethod("SinceStamp", Statics);
		CONTROLLER.PointsAwardTimeDiff = (long)since.Invoke(null, new object[] { "pointsinaday" });
		CONTROLLER.UpdateWizardTimeDiff = (long)since.Invoke(null, new object[] { "newupdate" });
	}

	static object Copy(object v)
	{
		if (v == null || v is string || v is Delegate || v is Type || v is UnityEngine.Object || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
		if (v is Array a)
		{
			var c = (Array)a.Clone();
			if (a.Rank == 1) for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i)), i);
			return c;
		}
		var o = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
		for (var t = v.GetType(); t != null; t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.FieldType.IsPrimitive) f.SetValue(o, Copy(f.GetValue(o)));
		return o;
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int p = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return p;
	}

	public virtual void Dispose()
	{
		Server?.Stop();
		Engine.Reset();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
