using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The online boot jobs against the server stand-in (in-process, on a free loopback port).
public class ServerTests : BootTest
{
	User ann;

	void LoggedIn(int serverPoints = 2000, bool synced = false)
	{
		Start(server: true, boot: false);
		lock (Server.Gate) Server.Users.Add(ann = new User { Id = 101, Email = "ann@example.com", Password = "pw", Name = "Ann", Points = serverPoints, PointsSet = true });
		LogInAs(ann);
		if (synced) PlayerPrefs.SetInt("isPtSynced", 1);
	}

	[Theory]
	[InlineData(68, true)]
	[InlineData(67, false)]
	public void J03_NewerVersionShowsTheUpdatePopup(int version, bool shown)
	{
		LoggedIn();
		// the operator's copy of the content file, with that version, named by the setting
		string file = Path.Combine(DataDir, "content.xml");
		var content = XElement.Load(Server.ContentFile);
		content.SetAttributeValue("version", version);
		Directory.CreateDirectory(DataDir);
		content.Save(file);
		Environment.SetEnvironmentVariable("GAME_SERVER_CONTENT", file);
		try { Server.Load(); }
		finally { Environment.SetEnvironmentVariable("GAME_SERVER_CONTENT", null); }
		Restart();
		ToLanding();
		Assert.Equal(version, CONTROLLER.updatedVersion);
		Assert.Equal(shown, GameObject.Find("UpdateApp") != null);
		if (!shown) return;
		Assert.Equal("* Faster matches\n\n* Sponsor boards in every ground\n\n", Text("UpdateApp/UpdatesTxt"));   // content.xml's
		Assert.Contains("OpenURL: " + Server.Url + "apps/cricket", Printed(() => Do("tap UpdateApp/UpdateBtn")));
		Assert.Null(GameObject.Find("UpdateApp"));
	}

	// A failed sync keeps earned/spent for the next try, which sends them and shows the balance the server returns.
	[Fact]
	public void J06_PointsSyncSendsEarnedAndSpentAndShowsTheServerBalance()
	{
		LoggedIn(1000, synced: true);
		PlayerPrefs.SetInt("PowerUpPoints", 900);
		PlayerPrefs.SetString("localpts", "700|200");
		Server.Stop();
		Restart();
		ToLanding();
		Assert.Equal("1200|200", PlayerPrefs.GetString("localpts"));
		Assert.Equal(1000, ann.Points);
		Server.Start();
		Restart();
		ToLanding();
		Assert.Equal(2000, ann.Points);
		Assert.Equal("2,000", Text("GUIContainer/00_GameModeNew/PointsTxt"));
		Assert.Equal("0|0", PlayerPrefs.GetString("localpts", "0|0"));
	}

	// The boot's replies reach their parsers and land: version, balance, the challenges waiting for the player.
	[Fact]
	public void J07_BootRepliesAreParsed()
	{
		LoggedIn();
		lock (Server.Gate)
		{
			Server.Users.Add(new User { Id = 102, Email = "bob@example.com", Password = "pw", Name = "Bob" });
			Server.Challenges.Add(new Challenge { Id = 900, From = 102, To = 101, Mode = "WCC", Type = "batting", Runs = 45, Overs = 0, Sent = System.DateTime.UtcNow });
		}
		Restart();
		ToLanding();
		Assert.Null(GameObject.Find("ErrorPopup"));
		Assert.Equal(67, CONTROLLER.updatedVersion);
		Assert.Equal(2000, CONTROLLER.PowerUpPoints);
		Assert.Equal("Bob", Assert.Single(CONTROLLER.ChallengeYourTurnList).ChallengerName);
	}

	// The logout runs UnRegisterUserDevice as a coroutine, so the device is removed.
	[Fact]
	public void J11_DeviceIsRegisteredAtLoginAndRemovedAtLogout()
	{
		LoggedIn();
		Restart();
		ToLanding();
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Assert.Single(ann.Devices));
		Do("tap GUIContainer/00_GameModeNew/LoginBtn");
		Assert.Empty(ann.Devices);
	}
}
