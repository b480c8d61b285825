using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Prime31;
using UnityEngine;
using Xunit;

// Shared reads of the boot and menu tests.
public abstract class BootTest : GameTest
{
	protected bool Visible(string path) => Do("show " + path).Split('\n').Skip(1).Any(l => !l.StartsWith("not found"));
	protected static long Now => DateTime.Now.Ticks / 10000000L;
}

public class BootTests : BootTest
{
	const string Login = "GUIContainer/22_ChallengeLogin/";

	[Fact]
	public void J01_BootGoesFromWelcomeToTheLandingPage()
	{
		Start();
		Assert.True(Visible("LoadPlayerPrefs/welcomScreen/closeButton"));
		ToLanding();
		Assert.Equal("MainMenu", Scene);
		Assert.Equal("500", Text("GUIContainer/00_GameModeNew/PointsTxt"));
		Assert.Equal("VERSION: 5.6.1", Text("GUIContainer/00_GameModeNew/VersionTxt"));
		Assert.Equal("0", Text("GUIContainer/00_GameModeNew/MatchesTxt"));
		Restart();
		Assert.False(Visible("LoadPlayerPrefs/welcomScreen/closeButton"));
		Assert.True(Visible("LoadPlayerPrefs/marshMallowPermission/continue"));
	}

	// On a later day (PowerUpPoints saved) the bonus is credited once, not twice.
	[Theory]
	[InlineData("alert OK")]
	[InlineData("back")]
	public void J02_DailyBonusCreditsFiveHundredOnceADay(string answer)
	{
		Start();
		Do("tap LoadPlayerPrefs/welcomScreen/closeButton");
		Do("tap LoadPlayerPrefs/marshMallowPermission/continue");
		Assert.Equal("Congratulations!: Today you have received 500 points. [OK]", EtceteraAndroidManager.OpenAlert);
		Do(answer);
		Do("wait 3");
		Assert.Equal(500, PlayerPrefs.GetInt("PowerUpPoints"));
		Restart();
		ToLanding();
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(500, CONTROLLER.PowerUpPoints);
		PlayerPrefs.SetString("pointsinaday", (Now - 2 * 86400).ToString());
		Restart();
		ToLanding(answer);
		Assert.Equal(1000, PlayerPrefs.GetInt("PowerUpPoints"));
		Assert.Equal("1,000", Text("GUIContainer/00_GameModeNew/PointsTxt"));
	}

	// Dismissing a goodies reward alert in the menu runs no daily-bonus path (credit and a scene load).
	[Fact]
	public void J02_CancellingAGoodiesAlertIsNoDailyBonus()
	{
		Start();
		ToLanding();
		CONTROLLER.alertFromCampaign = true;
		EtceteraAndroid.showAlert("CONGRATULATIONS!", "You have won 100 points.", "OK");
		Do("back");
		Do("wait 3");
		Assert.Equal(500, CONTROLLER.PowerUpPoints);
		Assert.Equal("MainMenu", Scene);
	}

	// Each mode parses its own roster, saves it back (the XML must close in order) and reads the saved copy,
	// with the team edit, at the next start.
	[Theory]
	[InlineData(0, "Amberland", "teamlist")]
	[InlineData(1, "Harbor Hawks", "WPLteamlist")]
	[InlineData(2, "Harbor Hawks", "FCLteamlist")]
	public void J04_J05_EachModeLoadsItsRosterAndKeepsTeamEdits(int mode, string firstTeam, string key)
	{
		Start();
		ToLanding();
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[" + mode + "]");
		Assert.Equal(firstTeam, CONTROLLER.TeamList[0].teamName, true);
		Assert.EndsWith("</League></schedule></cricket>", PlayerPrefs.GetString(key));
		CONTROLLER.TeamList[0].teamName = "Edited Eleven";
		SavePlayerPrefs.SetTeamList();
		Restart();
		ToLanding();
		Assert.Equal(500, CONTROLLER.PowerUpPoints);
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[" + mode + "]");
		Assert.Equal("Edited Eleven", CONTROLLER.TeamList[0].teamName, true);
		Assert.Equal(12, CONTROLLER.TeamList.Length);
	}

	// The online waits give up after 60 s of game time with their own message when the server takes the request and
	// never answers: game time goes on while a request is open.
	[Theory]
	[InlineData("type " + Login + "EmailText ann@example.com;tap " + Login + "LoginBtn", "26_WaitTime", "26_WaitTime/_preloadText  \"Validating email...\"", "TIMED OUT... PLEASE TRY AGAIN.")]
	[InlineData("tap " + Login + "FacebookBtn", "19_Preload", "19_Preload/DisplayText", "TIMED OUT.. PLEASE TRY AGAIN")]
	public void J08_OnlineWaitTimesOutInGameTime(string taps, string wait, string shown, string message)
	{
		Start();
		ToLanding();
		var silent = new TcpListener(IPAddress.Loopback, new Uri(CONTROLLER.PHPChallengeURL).Port);
		silent.Start();
		try
		{
			Do("tap GUIContainer/00_GameModeNew/challengeBtns[0]");
			foreach (var t in taps.Split(';')) Do(t);
			Assert.Contains(shown, Do("show"));
			Do("wait 50");
			Assert.Null(GameObject.Find("ErrorPopup"));
			Do("wait 15");
			Assert.Equal(message, Text("ErrorPopup/ErrorTxt"));
			Assert.True(CONTROLLER.isTimedOut);
			Assert.Null(GameObject.Find(wait));
			Do("tap ErrorPopup/BackBtn");
			Assert.Null(GameObject.Find("ErrorPopup"));
		}
		finally { silent.Stop(); }
	}

	[Fact]
	public void J08_LoadSceneMovesBetweenMenuAndGround()
	{
		Start();
		ToLanding();
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/LoadScene") as GameObject);
		Do("wait 1");
		Assert.Equal("Ground", Scene);
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/LoadScene") as GameObject);
		Do("wait 1");
		Assert.Equal("MainMenu", Scene);
	}

	// back on a top screen closes it and shows the screen LoadPlayerPrefs.BackKeyInput hands it to.
	[Theory]
	[InlineData("", "GUIContainer/00_GameModeNew/MenuBtns[0]", "GUIContainer/00_GameModeNew/Exit_Popup")]
	[InlineData("GUIContainer/00_GameModeNew/MenuBtns[1]", "GUIContainer/01_MainMenu", "GUIContainer/00_GameModeNew")]
	[InlineData("GUIContainer/00_GameModeNew/MenuBtns[1];GUIContainer/01_MainMenu/MenuBtns[0]", "GUIContainer/02_QuickPlay", "GUIContainer/01_MainMenu")]
	[InlineData("GUIContainer/00_GameModeNew/MenuBtns[1];GUIContainer/01_MainMenu/MenuBtns[3]", "11_Settings", "GUIContainer/01_MainMenu")]
	[InlineData("GUIContainer/00_GameModeNew/challengeBtns[0]", "GUIContainer/22_ChallengeLogin", "GUIContainer/00_GameModeNew")]
	public void J09_BackKeyLeavesEachTopScreen(string taps, string screen, string then)
	{
		Start();
		ToLanding();
		foreach (var t in taps.Split(';', StringSplitOptions.RemoveEmptyEntries)) Do("tap " + t);
		Assert.True(Visible(screen));
		Assert.False(Visible(then));
		Do("back");
		Assert.True(Visible(then));
		Assert.Equal(screen.EndsWith("MenuBtns[0]"), Visible(screen));
	}

	// tap and type take only what show lists: controls of screens parked off-screen are refused.
	[Fact]
	public void J09_ParkedControlsAreNotTappedOrTyped()
	{
		Start();
		ToLanding();
		Assert.Equal("GUIContainer/SendChallenge/SendBtn is hidden or disabled", Do("tap GUIContainer/SendChallenge/SendBtn"));
		Assert.Equal("GUIContainer/01_MainMenu/MenuBtns[0] is hidden or disabled", Do("tap GUIContainer/01_MainMenu/MenuBtns[0]"));
		Assert.Equal("EmailText is hidden or disabled", Do("type " + Login + "EmailText ann@example.com"));
		Assert.False(Visible("GUIContainer/02_QuickPlay"));
		Do("tap GUIContainer/00_GameModeNew/challengeBtns[0]");
		Assert.Equal("typed into EmailText", Do("type " + Login + "EmailText ann@example.com"));
	}

	[Fact]
	public void J10_AnalyticsPrintPageViewsAndEvents()
	{
		string log = Printed(() =>
		{
			Start();
			ToLanding();
			Do("tap GUIContainer/00_GameModeNew/MenuBtns[2]");
		});
		Assert.Contains("page view: /android/googlePlay/Free/GameLaunch/", log);
		Assert.Contains("page view: /android/googlePlay/Free/Menu/", log);
		Assert.Contains("/ Chose_FCL", log);
		Assert.Contains("[Flurry] Menu/Chose_FCL", log);
	}

	// With no server: no update pop-up, no error, the local balance shown and the unsynced points kept for the next try.
	[Fact]
	public void J03_J06_J07_J11_NoServerTakesTheErrorPaths()
	{
		Start(boot: false);
		LogInAs(new GameServer.User { Id = 101, Name = "Ann", Email = "ann@example.com" });
		PlayerPrefs.SetInt("isPtSynced", 1);
		PlayerPrefs.SetInt("PowerUpPoints", 900);
		PlayerPrefs.SetString("localpts", "700|200");
		Restart();
		ToLanding();
		Assert.Equal("MainMenu", Scene);
		Assert.Null(GameObject.Find("UpdateApp"));
		Assert.Null(GameObject.Find("ErrorPopup"));
		Assert.Equal("1,400", Text("GUIContainer/00_GameModeNew/PointsTxt"));
		Assert.Equal("1200|200", PlayerPrefs.GetString("localpts"));
		Do("tap GUIContainer/00_GameModeNew/LoginBtn");
		Assert.Equal("LOGIN", Text("GUIContainer/00_GameModeNew/LoginTxt"));
	}
}
