// Ground scene (J65-J67): a match launched from the menu, then the scoreboard, power-ups and the pause menu.
using System.Linq;
using UnityEngine;
using Xunit;

public class GroundTests : GameTest
{
	// Boots into the menu and picks the mode on the landing page (0 WCC, 2 FCL).
	void Menu(int mode, int points = -1)
	{
		Start(boot: false);
		if (points >= 0) PlayerPrefs.SetInt("PowerUpPoints", points);
		GameHost.Boot();
		ToLanding();
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[" + mode + "]");
	}

	// From the toss (bat): runs, a no-ball before its free hit, a wicket, the over's end; all out, the chase against its
	// target, and the end of the match on the points screen, which goes back to the menu.
	[Fact]
	public void J65_TypedBallsMoveTheScoreboardThroughBothInnings()
	{
		Menu(0);
		QuickPlay();
		Assert.Equal("no ball in play", Do("ball 1"));
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		foreach (var b in "4 1 nb 6 W3".Split(' ')) Do("ball " + b);
		string hud = Do("show GUIContainer/03_Scoreboard");
		Assert.Contains("ScoreTxt  \"12/1\"", hud);
		Assert.Contains("OverTxt  \"0.4 (5)\"", hud);
		Assert.Contains("StrikerName  \"Yan Moss\"", hud);
		Assert.Contains("NonStrikerScore  \"5(2)\"", hud);
		Assert.Contains("BallInfo[2]  \"nb 6\"", hud);
		Assert.Contains("BallInfo[3]  \"W\"", hud);
		Do("ball 1");
		Do("ball 2");
		hud = Do("show GUIContainer/03_Scoreboard");
		Assert.Contains("OverTxt  \"1.0 (5)\"", hud);
		Assert.Contains("StrikerScore  \"1(1)\"", hud);
		Assert.Contains("NonStrikerScore  \"7(3)\"", hud);
		Assert.Contains("BallInfo[0]  \"\"", hud);
		for (int i = 0; i < 9; i++) Do("ball W");
		Assert.Contains("TeamTxt  \"BLUEMOOR\"", Do("show GUIContainer/01_BattingScoreCard"));
		Assert.Equal("15/10", Text("GUIContainer/03_Scoreboard/ScoreTxt"));   // the last ball is drawn behind the card
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("ball 2");
		hud = Do("show GUIContainer/03_Scoreboard");
		Assert.Contains("TargetTxt  \"Target 16\"", hud);
		Assert.Matches("StripTxt  \"Need .*14.* from .*29.* balls\"", hud);
		Assert.Contains("ScoreTxt  \"2/0\"", hud);
		Assert.Contains("ResultTxt  \"AMBERLAND won by 13 runs\"", PlayOut());
		Assert.Equal("2/10", Text("GUIContainer/03_Scoreboard/ScoreTxt"));
		Assert.Equal("", AutoSave.ReadFile());
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Assert.Equal("MainMenu", Scene);
		Assert.Contains("GUIContainer/01_MainMenu/MenuBtns[0]", Do("show GUIContainer/01_MainMenu"));
	}

	// A WPL quick play left after a no-ball, offered in the WCC menu: it resumes as WPL with its own teams and the free
	// hit pending, on which only a run out takes a wicket.
	[Fact]
	public void J20_ResumedMatchKeepsItsModeAndFreeHit()
	{
		Menu(1);
		QuickPlay();
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("ball nb");
		Do("quit");
		Restart();
		ToLanding();
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[0]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[0]");
		Do("tap SaveGamePopup/YesBtn");
		Do("wait 3");
		Assert.Equal(("Ground", "WPL"), (Scene, CONTROLLER.gameMode));
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Assert.NotNull(GameObject.Find("GUIContainer/03_Scoreboard/freeHitGO"));
		Do("ball W");
		string hud = Do("show GUIContainer/03_Scoreboard");
		Assert.Contains("LogoText  \"HHK\"", hud);
		Assert.Contains("ScoreTxt  \"1/0\"", hud);
		Assert.Contains("BallInfo[0]  \"nb 0\"", hud);
		Do("ball nb");
		Do("ball W4");
		Assert.Equal("2/1", Text("GUIContainer/03_Scoreboard/ScoreTxt"));
	}

	// Thirty sixes (one batsman on 108, six in each over), then the opponent's chase falls short: the fames raised (50, 100,
	// three sixes in a row, six sixes in an over, won, won without a wicket lost) count once each, 50 points apiece on the
	// points screen and in the balance besides the sixes' 8, and the Hall of Fame shows them.
	[Fact]
	public void J34_ACenturyAndSixSixesOversAreFamesThatPayFiftyPointsEach()
	{
		Menu(0);
		QuickPlay();
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		for (int i = 0; i < 30; i++) Do("ball 6");
		PlayOut("1");
		Assert.Equal("POINTS EARNED " + (30 * 8 + 6 * 50), Text("GUIContainer/18_PointsEarned/PointsTxt"));
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Do("back");
		Assert.Equal("1,040", Text("GUIContainer/00_GameModeNew/PointsTxt"));   // the day's 500 and the match's
		string fame = Hall("Fame");
		Assert.Equal(new[] { "1", "2", "1", "5" }, new[] { 4, 7, 8, 14 }.Select(i => Text(fame + "countTxt[" + i + "]")));
	}

	// Ten batsmen out first ball, then the opponent's one run: golden ducks, a maiden played, all out, no boundary, lost.
	[Fact]
	public void J34_GoldenDucksAndAllOutShowInTheHallOfShame()
	{
		Menu(0);
		QuickPlay();
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		for (int i = 0; i < 10; i++) Do("ball W");
		Assert.Contains("BLUEMOOR won by 10 wickets", PlayOut("1"));
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Do("back");
		string shame = Hall("Shame");
		Assert.Equal(new[] { "1", "1", "10", "1", "1" }, new[] { 0, 1, 2, 5, 7 }.Select(i => Text(shame + "countTxt[" + i + "]")));
	}

	[Fact]
	public void J66_PowerUpOverviewAndPurchaseInTheMatch()
	{
		Menu(2, 20000);
		QuickPlay();
		Assert.Contains("ShowPowerUpPage/PuchasedBowlingPowerUp[0]  \"0\"", Do("show ShowPowerUpPage"));
		Do("tap ShowPowerUpPage/ContinueBtn");
		Do("wait 1");
		Assert.Contains("01_BattingScoreCard/ContinueBtn", Do("show GUIContainer/01_BattingScoreCard"));
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		int before = CONTROLLER.PowerUpPoints;
		Do("tap GUIContainer/ChoosePowerupPage2(Clone)/PowerBtns[8]");
		Do("tap PowerupPopup/plusBtn");
		Do("tap PowerupPopup/PurchaseBtn");
		Do("wait 1");
		Assert.Contains("successfully stored in your inventory", Do("show PopupHolder"));
		Do("tap PopupHolder/OkButton");
		Do("wait 1");
		string hud = Do("show GUIContainer");
		Assert.Contains("CountTxt[8]  \"2\"", hud);
		Assert.Contains("PointsTxt  \"" + (before - 10000) + "\"", hud);
		Assert.Equal("2|0|0|0|0", PlayerPrefs.GetString("BowlingPowerUps"));
	}

	[Fact]
	public void J67_PauseSettingsAndQuitToTheMenuPage()
	{
		Menu(0);
		QuickPlay();
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("tap GUIContainer/03_Scoreboard/pauseBtn");
		Do("tap GUIContainer/09_GamePause/SettingsBtn");
		Do("tap 11_Settings/soundBtns[0]");
		Do("tap 11_Settings/backBtn");
		Assert.Equal(0, CONTROLLER.BGMusicVal);
		Assert.StartsWith("0|", PlayerPrefs.GetString("Settings"));
		Assert.Contains("09_GamePause/QuitBtn", Do("show GUIContainer/09_GamePause"));
		Do("tap GUIContainer/09_GamePause/QuitBtn");
		Assert.Contains("ARE YOU SURE YOU WANT TO QUIT THE GAME?", Do("show GameQuitConfirm"));
		Do("tap GameQuitConfirm/NoBtn");
		Do("tap GUIContainer/09_GamePause/QuitBtn");
		Do("tap GameQuitConfirm/YesBtn");
		Do("wait 2");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal("MainMenu", CONTROLLER.CurrentMenu);
		Assert.Contains("GUIContainer/01_MainMenu/MenuBtns[0]", Do("show GUIContainer/01_MainMenu"));
	}
}
