// Ground scene (J65-J67): a match launched from the menu, then the scoreboard, power-ups and the pause menu.
using System.IO;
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

	[Fact]
	public void J65_ScoreboardShowsTheMatchState()
	{
		Menu(0);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "AutoSave.txt"),
			"{\"myTeamIndex\":0,\"opponentTeamIndex\":1,\"BattingTeamIndex\":1,\"BowlingTeamIndex\":0,\"oversSelectedIndex\":1," +
			"\"currentInnings\":1,\"TargetToChase\":121,\"BattingScore\":[57,3,44],\"BowlingScore\":[120,6,60]}");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[0]");
		Do("tap SaveGamePopup/YesBtn");
		Do("wait 3");
		Assert.Equal("Ground", Scene);
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		string hud = Do("show GUIContainer/03_Scoreboard");
		Assert.Contains("ScoreTxt  \"57/3\"", hud);
		Assert.Contains("OverTxt  \"7.2 (10)\"", hud);
		Assert.Contains("TargetTxt  \"Target 121\"", hud);
		Assert.Matches("StripTxt  \"Need .*64.* from .*16.* balls\"", hud);
		Assert.Contains("PointsTxt  \"" + CONTROLLER.PowerUpPoints + "\"", hud);
		CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores = 61;
		Assert.Contains("ScoreTxt  \"61/3\"", Do("show GUIContainer/03_Scoreboard"));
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
