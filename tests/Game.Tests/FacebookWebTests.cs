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

	// Controls page, points page (then a tournament's stage page and what it takes), toss (bat), squad: into the match.
	void ToMatch(params string[] taps)
	{
		Do("tap 13_Controls/ContinueBtn");
		Do("tap GUIContainer/EarnPoints/ContinueBtn");
		foreach (string tap in taps) Do("tap GUIContainer/" + tap);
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

		ToMatch("16_WPLLeague/MenuBtns[1]", "17_WPLLeagueRound/TeamABtn");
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

	// A web WCC tournament's group match 1, won against Bluemoor: the server keeps the new stage, and the next session's
	// Continue goes on to the league page, whose Play sets match 2, against Coralia.
	[Fact]
	public void J64_TournamentResultIsKeptForTheNextSession()
	{
		var ann = new User { Id = 7, FbId = Ann, Name = "Ann" };
		ann.Canvas["tournamentPlay"] = "0|0";
		ann.Canvas["tournamentStage"] = "0|0|0|";
		Facebook("matchid=9&gametype=1&gamemode=3&token=t", s => s.Users.Add(ann));
		ToMatch("09_League/MenuBtns[1]");
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("ball 6");
		Assert.Contains("18_PointsEarned/ResultTxt  \"AMBERLAND won by 6 runs\"", PlayOut());
		lock (Server.Gate) Assert.Equal("0|1|1|AMBERLAND won by 6 runs$", ann.Canvas["tournamentStage"]);
		Restart();
		Do("wait 3");
		Do("tap 13_Controls/ContinueBtn");
		Do("tap GUIContainer/EarnPoints/ContinueBtn");
		Assert.Contains("09_League/ResultTxt[0]  \"AMBERLAND won by 6 runs\"", Do("show GUIContainer/09_League"));
		Do("tap GUIContainer/09_League/MenuBtns[1]");
		Assert.Contains("03_Toss/OppTeamName  \"CORALIA\"", Do("show GUIContainer/03_Toss"));
	}

	// The points a session earns are kept on the server, which gets the grown total, and shown at the next session's start.
	[Fact]
	public void J64_PointsAreKeptAcrossSessions()
	{
		var ann = new User { Id = 7, FbId = Ann, Name = "Ann" };
		ann.Canvas["currencyPoints"] = "1000";
		Facebook("matchid=9&gametype=1&gamemode=1&token=t", s => s.Users.Add(ann));
		ToMatch();
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("ball 6");
		PlayOut();
		string total;
		lock (Server.Gate) total = ann.Canvas["currencyPoints"];
		Assert.True(int.Parse(total) > 1000);
		Restart();
		Do("wait 3");
		ToMatch();
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Assert.Contains("03_Scoreboard/PointsTxt  \"" + total + "\"", Do("show GUIContainer/03_Scoreboard"));
	}

	// The player's own WPL match reports its result and figures, with the stage and the table of its recording.
	[Fact]
	public void J64_OwnWplMatchSendsItsResult()
	{
		var ann = new User { Id = 7, FbId = Ann, Name = "Ann" };
		Facebook("matchid=9&gametype=2&gamemode=3&token=t", s => s.Users.Add(ann));
		ToMatch("16_WPLLeague/MenuBtns[1]");
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("ball 6");
		Do("ball 4");
		Assert.Contains("18_PointsEarned/ResultTxt  \"ANN XI won by 10 runs\"", PlayOut());
		lock (Server.Gate)
		{
			var sent = Assert.Single(ann.GameOvers);
			Assert.Equal("Won 10 12 10 0 10 10", string.Join(" ", new[] { "matchResult", "runsScored", "ballsFaced", "wicketsFall", "runsGiven", "ballsBowled", "wicketsTaken" }.Select(k => sent[k])));
			Assert.Equal("0|1|Ann XI won by 10 runs Vs Canyon Cobras$", sent["tournamentStage"]);
			Assert.StartsWith("1$1$0$0$4$", sent["pointsTable"]);
		}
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
