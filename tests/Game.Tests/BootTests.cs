using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

// Shared steps of the boot jobs: a first start on fresh PlayerPrefs, a saved login, the way to the landing page.
public abstract class BootTest : GameTest
{
	// The first start of an install (Restart re-reads CONTROLLER's PlayerPrefs-based statics on the new folder).
	protected void Fresh(bool server = false)
	{
		Start(server, boot: false);
		Restart();
	}

	protected void SavedLogin(int uid)
	{
		PlayerPrefs.SetInt("LoginDone", 1);
		PlayerPrefs.SetString("LoginMode", "Email");
		PlayerPrefs.SetString("UserName", "Ann");
		PlayerPrefs.SetString("ChallengeMyUid", uid.ToString());
		PlayerPrefs.SetString("Email", "ann@example.com");
	}

	// Welcome (first start only), permission screen, the daily-bonus alert when due, then the menu scene.
	protected void ToMenu(string answer = "alert OK")
	{
		Do("tap LoadPlayerPrefs/welcomScreen/closeButton");
		Do("tap LoadPlayerPrefs/marshMallowPermission/continue");
		if (EtceteraAndroidManager.OpenAlert != null) Do(answer);
		Do("wait 3");
	}

	protected bool Visible(string path) => Do("show " + path).Split('\n').Skip(1).Any(l => !l.StartsWith("not found"));
	protected string Text(string path) => GameObject.Find(path).GetComponent<SpriteText>().Text;
	protected static long Now => DateTime.Now.Ticks / 10000000L;
}

public class BootTests : BootTest
{
	[Fact]
	public void J01_BootGoesFromWelcomeToTheLandingPage()
	{
		Fresh();
		Assert.True(Visible("LoadPlayerPrefs/welcomScreen/closeButton"));
		ToMenu();
		Assert.Equal("MainMenu", Scene);
		Assert.Equal("500", Text("GUIContainer/00_GameModeNew/PointsTxt"));
		Assert.Equal("VERSION: 5.6.1", Text("GUIContainer/00_GameModeNew/VersionTxt"));
		Assert.Equal("0", Text("GUIContainer/00_GameModeNew/MatchesTxt"));
		Restart();
		Assert.False(Visible("LoadPlayerPrefs/welcomScreen/closeButton"));
		Assert.True(Visible("LoadPlayerPrefs/marshMallowPermission/continue"));
	}

	// Slip 1: on a later day (PowerUpPoints saved) the bonus was credited twice.
	[Theory]
	[InlineData("alert OK")]
	[InlineData("back")]
	public void J02_DailyBonusCreditsFiveHundredOnceADay(string answer)
	{
		Fresh();
		Do("tap LoadPlayerPrefs/welcomScreen/closeButton");
		Do("tap LoadPlayerPrefs/marshMallowPermission/continue");
		Assert.Equal("Congratulations!: Today you have received 500 points. [OK]", EtceteraAndroidManager.OpenAlert);
		Do(answer);
		Do("wait 3");
		Assert.Equal(500, PlayerPrefs.GetInt("PowerUpPoints"));
		Restart();
		ToMenu();
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(500, CONTROLLER.PowerUpPoints);
		PlayerPrefs.SetString("pointsinaday", (Now - 2 * 86400).ToString());
		Restart();
		ToMenu(answer);
		Assert.Equal(1000, PlayerPrefs.GetInt("PowerUpPoints"));
		Assert.Equal("1,000", Text("GUIContainer/00_GameModeNew/PointsTxt"));
	}

	// Slip 2: dismissing a goodies reward alert in the menu ran the daily-bonus path (credit and a scene load).
	[Fact]
	public void J02_CancellingAGoodiesAlertIsNoDailyBonus()
	{
		Fresh();
		ToMenu();
		CONTROLLER.alertFromCampaign = true;
		EtceteraAndroid.showAlert("CONGRATULATIONS!", "You have won 100 points.", "OK");
		Do("back");
		Do("wait 3");
		Assert.Equal(500, CONTROLLER.PowerUpPoints);
		Assert.Equal("MainMenu", Scene);
	}

	// Each mode parses its own roster, saves it back (slip 38: the XML must close in order) and reads the saved copy,
	// with the team edit, at the next start.
	[Theory]
	[InlineData(0, "Amberland", "teamlist")]
	[InlineData(1, "Harbor Hawks", "WPLteamlist")]
	[InlineData(2, "Harbor Hawks", "FCLteamlist")]
	public void J04_J05_EachModeLoadsItsRosterAndKeepsTeamEdits(int mode, string firstTeam, string key)
	{
		Fresh();
		ToMenu();
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[" + mode + "]");
		Assert.Equal(firstTeam, CONTROLLER.TeamList[0].teamName, true);
		Assert.EndsWith("</League></schedule></cricket>", PlayerPrefs.GetString(key));
		CONTROLLER.TeamList[0].teamName = "Edited Eleven";
		SavePlayerPrefs.SetTeamList();
		Restart();
		ToMenu();
		Assert.Equal(500, CONTROLLER.PowerUpPoints);
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[" + mode + "]");
		Assert.Equal("Edited Eleven", CONTROLLER.TeamList[0].teamName, true);
		Assert.Equal(12, CONTROLLER.TeamList.Length);
	}

	// The online waits give up after 60 s of game time with their own message.
	[Theory]
	[InlineData("Prefabs/26_WaitTime", "TIMED OUT... PLEASE TRY AGAIN.")]
	[InlineData("Prefabs/19_Preload", "TIMED OUT.. PLEASE TRY AGAIN")]
	public void J08_OnlineWaitTimesOutInGameTime(string prefab, string message)
	{
		Fresh();
		ToMenu();
		Do("tap GUIContainer/00_GameModeNew/challengeBtns[0]");
		Assert.Equal(2, CONTROLLER.PlayModeSelected);
		var wait = UnityEngine.Object.Instantiate(Resources.Load(prefab) as GameObject);
		wait.SendMessage(prefab.EndsWith("WaitTime") ? "updateText" : "UpdateText", "Connecting to Server...");
		Assert.Contains("\"Connecting to Server...\"", Do("show " + wait.name));
		Do("wait 50");
		Assert.Null(GameObject.Find("ErrorPopup"));
		Do("wait 10");
		Assert.Equal(message, Text("ErrorPopup/ErrorTxt"));
		Assert.True(CONTROLLER.isTimedOut);
		Assert.False(wait);
		Do("tap ErrorPopup/BackBtn");
		Assert.Null(GameObject.Find("ErrorPopup"));
	}

	[Fact]
	public void J08_LoadSceneMovesBetweenMenuAndGround()
	{
		Fresh();
		ToMenu();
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
		Fresh();
		ToMenu();
		foreach (var t in taps.Split(';', StringSplitOptions.RemoveEmptyEntries)) Do("tap " + t);
		Assert.True(Visible(screen));
		Assert.False(Visible(then));
		Do("back");
		Assert.True(Visible(then));
		Assert.Equal(screen.EndsWith("MenuBtns[0]"), Visible(screen));
	}

	[Fact]
	public void J10_AnalyticsPrintPageViewsAndEvents()
	{
		var log = new StringWriter();
		var console = Console.Out;
		Console.SetOut(log);
		try
		{
			Fresh();
			ToMenu();
			Do("tap GUIContainer/00_GameModeNew/MenuBtns[2]");
		}
		finally { Console.SetOut(console); }
		Assert.Contains("page view: /android/googlePlay/Free/GameLaunch/", log.ToString());
		Assert.Contains("page view: /android/googlePlay/Free/Menu/", log.ToString());
		Assert.Contains("/ Chose_FCL", log.ToString());
		Assert.Contains("[Flurry] Menu/Chose_FCL", log.ToString());
	}

	// With no server: no update pop-up, no error, the local balance shown and the unsynced points kept for the next try.
	[Fact]
	public void J03_J06_J07_J11_NoServerTakesTheErrorPaths()
	{
		Start(boot: false);
		SavedLogin(101);
		PlayerPrefs.SetInt("isPtSynced", 1);
		PlayerPrefs.SetInt("PowerUpPoints", 900);
		PlayerPrefs.SetString("localpts", "700|200");
		Restart();
		ToMenu();
		Assert.Equal("MainMenu", Scene);
		Assert.Null(GameObject.Find("UpdateApp"));
		Assert.Null(GameObject.Find("ErrorPopup"));
		Assert.Equal("1,400", Text("GUIContainer/00_GameModeNew/PointsTxt"));
		Assert.Equal("1200|200", PlayerPrefs.GetString("localpts"));
		Do("tap GUIContainer/00_GameModeNew/LoginBtn");
		Assert.Equal("LOGIN", Text("GUIContainer/00_GameModeNew/LoginTxt"));
	}
}
