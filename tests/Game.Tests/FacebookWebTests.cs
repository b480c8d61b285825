// Facebook-canvas build (J64, J68): GAME_STORE=facebook; the host's page hands the session URL to the game.
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class FacebookWebTests : GameTest
{
	readonly ITestOutputHelper o;
	public FacebookWebTests(ITestOutputHelper o) { this.o = o; }

	// The host started with GAME_STORE=facebook. CONTROLLER reads the setting when the app starts; the harness
	// restores the statics of the process's first start, so the store is read again here.
	void Facebook(string fbId = "100000000000001")
	{
		_ = CONTROLLER.STORE;
		Environment.SetEnvironmentVariable("GAME_STORE", "facebook");
		Start(server: true, boot: false);
		CONTROLLER.STORE = Environment.GetEnvironmentVariable("GAME_STORE");
		lock (Server.Gate) Server.Users.Add(new User { Id = 7, FbId = fbId, Name = "Ann" });
		GameHost.Boot();
	}

	public new void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_STORE", null);
		base.Dispose();
	}

	[Fact]
	public void Scratch()
	{
		Facebook();
		o.WriteLine(CONTROLLER.STORE + " " + CONTROLLER.PHPBaseURL + " " + CONTROLLER.facebookUserID);
		o.WriteLine(Do("wait 3"));
		o.WriteLine(Do("show"));
		o.WriteLine(CONTROLLER.PHPData);
	}
}
