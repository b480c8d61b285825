using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class BootTests : GameTest
{
	readonly ITestOutputHelper o;
	public BootTests(ITestOutputHelper o) { this.o = o; }

	string D(string c) { var r = Do(c); o.WriteLine("> " + c + "\n" + r); return r; }

	[Fact]
	public void Explore()
	{
		var sw = new StringWriter();
		var old = Console.Out;
		Console.SetOut(sw);
		try
		{
			Start(server: true, boot: false);
			lock (Server.Gate) Server.Users.Add(new User { Id = 101, Email = "ann@example.com", Password = "pw", Name = "Ann", Verified = true, Points = 2000, PointsSet = true });
			PlayerPrefs.SetInt("LoginDone", 1);
			PlayerPrefs.SetString("LoginMode", "Email");
			PlayerPrefs.SetString("UserName", "Ann");
			PlayerPrefs.SetString("ChallengeMyUid", "101");
			PlayerPrefs.SetString("Email", "ann@example.com");
			Server.Version = 68;
			Restart();
			D("show");
			D("tap LoadPlayerPrefs/welcomScreen/closeButton");
			D("tap LoadPlayerPrefs/marshMallowPermission/continue");
			D("show");
			D("alert OK");
			D("wait 3");
			D("show");
			o.WriteLine(string.Join(",", Server.Users[0].Devices) + " pts " + Server.Users[0].Points);
			D("back");
			D("show");
		}
		finally { Console.SetOut(old); o.WriteLine("CONSOLE:\n" + sw); }
	}
}
