using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ChallengeTests : GameTest
{
	readonly ITestOutputHelper o;
	public ChallengeTests(ITestOutputHelper o) { this.o = o; }
	User A, B;

	void Begin()
	{
		Start(server: true, boot: false);
		lock (Server.Gate)
		{
			Server.Users.Add(A = new User { Id = 101, Email = "ann@example.com", Password = "pw", Name = "Ann", Verified = true });
			Server.Users.Add(B = new User { Id = 102, Email = "bob@example.com", Password = "pw", Name = "Bob", Verified = true });
		}
	}

	void LogIn(User u, bool restart)
	{
		CONTROLLER.ChallengeMyUid = u.Id.ToString();
		CONTROLLER.ChallengeLoginData = new ChallengeLoginInfo { LoginMode = "Email", UserName = u.Name, Email = u.Email };
		CONTROLLER.ChallengeMyPic = Server.Url + "img/" + u.Id + ".png";
		SavePlayerPrefs.SetChallengeLoginMode();
		if (restart) Restart(); else GameHost.Boot();
		o.WriteLine(Do("show"));
		o.WriteLine(Do("tap LoadPlayerPrefs/welcomScreen/closeButton"));
		o.WriteLine(Do("tap LoadPlayerPrefs/marshMallowPermission/continue"));
		o.WriteLine(Do("alert OK"));
		o.WriteLine(Do("wait 6"));
	}

	[Fact]
	public void Probe()
	{
		Start(server: true);
		o.WriteLine(Do("show"));
	}

	[Fact]
	public void Explore()
	{
		Begin();
		LogIn(A, false);
		o.WriteLine(Scene);
		o.WriteLine(Do("tap GUIContainer/00_GameModeNew/MenuBtns[0]"));
		o.WriteLine(Do("tap GUIContainer/01_MainMenu/MenuBtns[9]"));
		o.WriteLine(Do("show GUIContainer/23_ChallengeHome"));
		o.WriteLine(Do("tap GUIContainer/23_ChallengeHome/NewGameBtn"));
		o.WriteLine(Do("show GUIContainer/24_ChallengeScreen"));
	}
}
