// Facebook-canvas build (J64, J68): the host runs with GAME_STORE=facebook; its page hands the game the session URL
// (FB_USER_ID, FB_CANVAS_PARAMS) and the server stand-in answers the canvas actions.
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class FacebookWebTests : GameTest, IDisposable
{
	const string Ann = "100000000000001";   // the host's default FB_USER_ID

	void Facebook(string canvas, Action<Server> setup)
	{
		Environment.SetEnvironmentVariable("GAME_STORE", "facebook");
		Environment.SetEnvironmentVariable("FB_CANVAS_PARAMS", canvas);
		Start(server: true, boot: false);
		lock (Server.Gate) setup(Server);
		GameHost.Boot();
		Do("wait 3");
	}

	// Controls page, points page, toss (bat), squad: into the match.
	void ToMatch()
	{
		Do("tap 13_Controls/ContinueBtn");
		Do("tap GUIContainer/EarnPoints/ContinueBtn");
		Do("tap GUIContainer/03_Toss/MenuBtns[1]");
		Do("tap GUIContainer/04_Squad/MenuBtns[1]");
		Do("wait 3");
		Assert.Equal("Ground", Scene);
	}

	public override void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_STORE", null);
		Environment.SetEnvironmentVariable("FB_CANVAS_PARAMS", null);
		base.Dispose();
	}

	[Fact]
	public void J64_SessionLoadsTheSavedTournamentAndPowerUpsAndSavesPurchases()
	{
		var ann = new User { Id = 7, FbId = Ann, Name = "Ann" };
		ann.Canvas["tournamentPlay"] = "0|1";
		ann.Canvas["tournamentStage"] = "0|3|W$L$W";
		ann.Canvas["pointsTable"] = string.Join("|", Enumerable.Repeat("0$0$0$0$0$0", 10));
		ann.Canvas["BowlingPowerUps"] = "0|0|0|0|3";
		Facebook("matchid=9&gametype=3&gamemode=3&token=t", s => s.Users.Add(ann));
		Assert.Equal("FCL", CONTROLLER.gameMode);
		Assert.Equal((1, 0, 3, "W&L&W"), (CONTROLLER.PlayModeSelected, CONTROLLER.TournamentStage, CONTROLLER.GroupMatchID, CONTROLLER.storedLeagueResult));
		Assert.True(CONTROLLER.isFreeVersion);

		// the page reports points bought on the web
		GameObject.Find("PHPIntegrator").SendMessage("InappStatus", "20000");
		Assert.Contains("DisplayText  \"Purchase successfully done.\"", Do("show PopupHolder"));
		Do("tap PopupHolder/OkButton");

		ToMatch();
		Assert.Contains("PuchasedBowlingPowerUp[4]  \"3\"", Do("show ShowPowerUpPage"));
		Do("tap ShowPowerUpPage/ContinueBtn");
		Do("wait 1");
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("tap GUIContainer/ChoosePowerupPage2(Clone)/PowerBtns[8]");
		Do("tap PowerupPopup/PurchaseBtn");
		lock (Server.Gate)
		{
			Assert.Equal("1|0|0|0|3", ann.Canvas["BowlingPowerUps"]);
			Assert.Equal("15000", ann.Canvas["currencyPoints"]);
		}
	}

	// A web WCC tournament's group match: the server keeps the new stage, and the next session continues from it.
	[Fact]
	public void J64_TournamentResultIsKeptForTheNextSession()
	{
		var ann = new User { Id = 7, FbId = Ann, Name = "Ann" };
		ann.Canvas["tournamentPlay"] = "0|0";
		ann.Canvas["tournamentStage"] = "0|1|2|A$B$";
		Facebook("matchid=9&gametype=1&gamemode=3&token=t", s => s.Users.Add(ann));
		ToMatch();
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("ball 6");
		Assert.Contains("18_PointsEarned/ResultTxt  \"AMBERLAND won by 6 runs\"", PlayOut());
		lock (Server.Gate) Assert.Equal("0|2|3|A$B$AMBERLAND won by 6 runs$", ann.Canvas["tournamentStage"]);
		Restart();
		Do("wait 3");
		Assert.Equal((1, 0, 2, 3), (CONTROLLER.PlayModeSelected, CONTROLLER.TournamentStage, CONTROLLER.previousWinCount, CONTROLLER.GroupMatchID));
	}

	[Fact]
	public void UnknownSessionLogsOut()
	{
		Facebook("matchid=1&gametype=1&gamemode=1&token=t", s => { });
		Assert.Contains("ErrorTxt  \"SESSION EXPIRED. PLEASE LOG IN TO CONTINUE\"", Do("show ErrorPopup"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void J68_ProfilePicturesAndNamesOverThePlayers()
	{
		Facebook("matchid=1&gametype=1&gamemode=1&token=t", s =>
		{
			s.Users.Add(new User { Id = 7, FbId = Ann, Name = "Ann" });
			s.SetImage("7.png", AdsTests.Png(40, 40));
		});
		ToMatch();
		string shown = Do("show FielderProfileHolder");
		Assert.Contains("Batsman/ProfileName  \"Ann\"", shown);
		Assert.Contains("Runner/ProfileName  \"Player 2\"", shown);
		Assert.Contains("FBWicketKeeper/ProfileName  \"Player 5\"", shown);
		Assert.Equal(40, GameObject.Find("Batsman/ProfileImage").GetComponent<Renderer>().material.mainTexture.width);
		// the next batsman's tag after a wicket
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("ball W");
		shown = Do("show FielderProfileHolder");
		Assert.Contains("Batsman/ProfileName  \"Player 3\"", shown);
		Assert.DoesNotContain("\"Ann\"", shown);
		// the player's side fields in the second innings: the keeper's and the fielders' tags name it
		for (int i = 0; i < 9; i++) Do("ball W");
		shown = Do("show FielderProfileHolder");
		Assert.Contains("Fielder1/ProfileName  \"Ann\"", shown);
		Assert.Contains("Batsman/ProfileName  \"Player 1\"", shown);
	}
}
