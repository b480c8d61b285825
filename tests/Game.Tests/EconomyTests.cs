using System;
using System.Linq;
using GameServer;
using GoogleMobileAds.Api;
using Prime31;
using UnityEngine;
using Xunit;

// Points economy (J34-J40) through the host's scenes: Ann (101) is registered in the server stand-in, the daily bonus
// is already paid today, and the game starts on the landing page with the saved state each test gives it.
public class EconomyTests : GameTest
{
	User Me;
	const string Landing = "GUIContainer/00_GameModeNew/", Fame = Landing + "scrollList/04_FameNew/", Pro = "GUIContainer/UnlockProFeatures/";

	void Begin(int points, bool login = true, Action prefs = null, bool online = true)
	{
		Start(server: online, boot: false);
		Me = new User { Id = 101, Email = "ann@example.com", Password = "pw", Name = "Ann", Verified = true, Points = points, PointsSet = online };
		if (online) lock (Server.Gate) Server.Users.Add(Me);
		PlayerPrefs.SetString("pointsinaday", (DateTime.Now.Ticks / 10000000L).ToString());
		PlayerPrefs.SetInt("Welcome_Screen_Closed_New", 1);
		PlayerPrefs.SetInt("PowerUpPoints", points);
		PlayerPrefs.SetInt("isPtSynced", online ? 1 : 0);
		if (login) LogInAs(Me);
		prefs?.Invoke();
		Restart();
		ToLanding();
		Assert.Equal("MainMenu", Scene);
	}

	static Vector3 Pos(string path) => GameObject.Find(path).transform.localPosition;
	static string Zeros(int n) => string.Join("|", Enumerable.Repeat("0", n));

	// Power-up store, as the FCL menu's inventory (MainMenu Data 5) opens it.
	void Store()
	{
		Do("tap " + Landing + "MenuBtns[2]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[5]");
		Do("tap InventoryPage/PurchaseBtn");
	}

	[Fact]
	public void J34_SharedPointsMilestonesPayOnceEachAndTheFameTileCountsThem()
	{
		Begin(1000, prefs: () =>
		{
			Server.Users.Add(new User { Id = 102, Name = "Bob" });
			Server.Shares.Add(new Share { Id = 1, From = 101, To = 102, Amount = 100000000, Accepted = true });
		});
		Assert.Equal(100000000, CONTROLLER.sharePoints);
		Assert.Equal(1050, CONTROLLER.PowerUpPoints);
		Assert.Equal("1,050", Text(Landing + "PointsTxt"));
		Assert.Equal("50|0", PlayerPrefs.GetString("localpts"));
		Do("tap " + Landing + "MenuBtns[0]");
		Do("back");
		Assert.Equal("You have unlocked 3 out of 76 fames", Text(Fame + "remainingAchievementText"));
	}

	[Fact]
	public void J35_OfflineAchievementsReachTheServerAndTheServerStateComesBack()
	{
		Begin(1000, prefs: () =>
		{
			PlayerPrefs.SetString("Achievements", "2|" + Zeros(26));
			PlayerPrefs.SetString("AchievementsVar", "0|0");
			PlayerPrefs.SetString("NewSetFame", Zeros(19));
			PlayerPrefs.SetString("NewSetShame", Zeros(5));
			Me.Achievements = new[] { "5|" + Zeros(12) + "|1|" + Zeros(13), Zeros(19), Zeros(5) };
		});
		Do("wait 2");
		Assert.StartsWith("7|0|0|0|0|0|0|0|0|0|0|0|0|1|", Me.Achievements[0]);
		Assert.Equal(Me.Achievements[0], PlayerPrefs.GetString("Achievements"));
		Assert.Equal(Me.Achievements[0], PlayerPrefs.GetString("tempAchievement"));
		Assert.Equal("7", Text(Fame + "count[0]"));
		Assert.Equal("1", Text(Fame + "count[1]"));
	}

	// Ann, whose counters the server holds (a century; lost twice), logs in on a fresh data dir: the login downloads them,
	// and the landing page's tiles and the halls show them.
	[Fact]
	public void J35_LoginOnAFreshDataDirShowsTheServersFamesAndShames()
	{
		int[] counters = new int[27];
		counters[4] = 1;
		counters[17] = 2;
		Begin(1000, login: false, prefs: () => Me.Achievements = new[] { string.Join("|", counters), Zeros(19), Zeros(5) });
		Assert.Equal("You have unlocked 0 out of 76 fames", Text(Fame + "remainingAchievementText"));
		LogInByEmail("ann@example.com", "pw");
		Assert.Equal("You have unlocked 1 out of 76 fames", Text(Fame + "remainingAchievementText"));
		Assert.Equal("You have unlocked 1 out of 25 shames", Text(Landing + "scrollList/05_ShameNew/receivedAchievementsText"));
		Assert.Equal("2", Text(Hall("Shame") + "countTxt[0]"));
	}

	[Fact]
	public void J36_InventoryShowsEachCountInItsOwnSlot()
	{
		Begin(1000, prefs: () =>
		{
			PlayerPrefs.SetString("BattingPowerUps", "1|0|4|0");
			PlayerPrefs.SetString("BowlingPowerUps", "2|0|0|0|3");
		});
		Do("tap " + Landing + "MenuBtns[2]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[5]");
		Assert.Equal("4", Text("InventoryPage/PuchasedBattingPowerUp[2]"));
		Assert.Equal("2", Text("InventoryPage/PuchasedBowlingPowerUp[0]"));
		Assert.Equal("3", Text("InventoryPage/PuchasedBowlingPowerUp[4]"));
		Assert.Equal("1000", Text("InventoryPage/PointsTxt"));
	}

	[Theory]
	[InlineData(10000, 0, "Your power-up is successfully stored in your inventory.")]
	[InlineData(9999, 9999, "You do not have enough points to purchase the power-up.")]
	public void J37_BuyingTwoSuper11CostsTenThousandPoints(int points, int left, string message)
	{
		Begin(points, login: false);
		Store();
		Do("tap PurchasePage/BowlingPowerUpIcons[0]");
		Assert.Equal("SUPER 11", Text("PowerupPopup/PowerupName"));
		Do("tap PowerupPopup/plusBtn");
		Do("tap PowerupPopup/PurchaseBtn");
		Assert.Equal(message, Text("PopupHolder/DisplayText"));
		Assert.Equal(left, PlayerPrefs.GetInt("PowerUpPoints"));
		Assert.Equal(points == left ? 0 : 2, PowerUpPoints.TotalSuperEleven);
		Assert.Equal((points == left ? "0" : "2") + "|0|0|0|0", PlayerPrefs.GetString("BowlingPowerUps"));
	}

	[Fact]
	public void J38_NoVideoLoadsAndACompletedVideoCreditsTheAnnouncedPowerUp()
	{
		Begin(1000, login: false);
		Store();
		Do("tap PurchasePage/EarnCoins");
		Assert.False(AdIntegrate.instance.hasRewardedVideoAdLoaded());
		Assert.Equal(1000, CONTROLLER.PowerUpPoints);
		RewardBasedVideoAd.Instance.CompleteForTest("coins", 250);
		Do("wait 0.1");
		Assert.Equal(1250, PlayerPrefs.GetInt("PowerUpPoints"));
		Assert.Equal("250|0", PlayerPrefs.GetString("localpts"));
		Assert.Equal("You earned 250 points.", Text("PopupHolder/DisplayText"));

		Do("wait 1");
		Do("tap PopupHolder/OkButton");
		Do("wait 1");

		Do("tap PurchasePage/RandomPowerUp");
		var counts = new (string name, string key, Func<int> count)[]
		{
			("Astro Bat", "AstroBat", () => PowerUpPoints.TotalAstroBalls), ("Zombielders", "Zombielders", () => PowerUpPoints.TotalZombielders),
			("Joker's Call", "JokersCall", () => PowerUpPoints.TotalBadCalls), ("Veteran's Call", "VeteransCall", () => PowerUpPoints.TotalVeteransCalls),
			("Fire Ball", "FireBall", () => PowerUpPoints.TotalFireballs), ("Twister Ball", "GooglyBall", () => PowerUpPoints.TotalGooglyballs),
			("Psych Out", "PsychOut", () => PowerUpPoints.TotalPsychOuts), ("Ball-O-Phobia", "Ballophobia", () => PowerUpPoints.TotalBallOPhobia),
			("Super 11", "Super11", () => PowerUpPoints.TotalSuperEleven),
		};
		var seen = new bool[9];
		for (int n = 0; n < 400 && !(seen[4] && seen[8]); n++)
		{
			int[] before = counts.Select(c => c.count()).ToArray();
			RewardBasedVideoAd.Instance.CompleteForTest("coins", 250);
			int i = Array.FindIndex(counts, c => CONTROLLER.PopupText == "You got the " + c.name + " power-up.");
			Assert.True(i >= 0, CONTROLLER.PopupText);
			Assert.Equal(counts.Select((c, k) => before[k] + (k == i ? 1 : 0)), counts.Select(c => c.count()));
			if (n == 0)
				Assert.NotNull(GameObject.Find("PopupHolder/BG/PowerIcon/" + counts[i].key + "_Icon"));
			seen[i] = true;
		}
		Assert.True(seen[4] && seen[8], "Fire Ball and Super 11 both come up");
		Assert.Equal(1250, CONTROLLER.PowerUpPoints);
	}

	// The player started offline (no sync yet), then buys the first pack online.
	[Fact]
	public void J39_BillingAnswersUnpaidAndOnlyTheTestsCallCreditsAndSyncsThePack()
	{
		Begin(12000, online: false);
		Server = new Server(Environment.GetEnvironmentVariable("GAME_SERVER_URL"));
		Server.Start();
		lock (Server.Gate) Server.Users.Add(Me);
		Do("tap " + Landing + "featureButtons[2]");
		Do("tap PurchasePage/BuyButton[0]");
		Assert.Equal("Purchase Failed. User canceled.", Text("PopupHolder/DisplayText"));
		Assert.Equal(12000, CONTROLLER.PowerUpPoints);

		GoogleIABManager.CompletePurchaseForTest(new GooglePurchase { productId = "mppointpack1" });
		Do("wait 2");
		Assert.Equal(112000, Me.Points);
		Assert.Equal(112000, CONTROLLER.PowerUpPoints);
		Assert.Equal(1, PlayerPrefs.GetInt("isPtSynced"));
	}

	static readonly Func<int>[] Unlocked =
	{
		() => CONTROLLER.overs10Unlocked, () => CONTROLLER.overs15Unlocked, () => CONTROLLER.overs20Unlocked, () => CONTROLLER.overs25Unlocked,
		() => CONTROLLER.overs30Unlocked, () => CONTROLLER.wccTournamentUnlocked, () => CONTROLLER.wplTournamentUnlocked, () => CONTROLLER.fclTournamentUnlocked,
	};

	[Theory]
	[InlineData(0, 2000, 1)]
	[InlineData(0, 1999, 0)]
	[InlineData(1, 3000, 1)]
	[InlineData(2, 4000, 1)]
	[InlineData(3, 5000, 1)]
	[InlineData(4, 6000, 1)]
	[InlineData(5, 10000, 1)]
	[InlineData(6, 10000, 1)]
	[InlineData(7, 10000, 1)]
	public void J40_UnlockingWithPointsSetsTheProductsFlagAndTimer(int product, int points, int unlocked)
	{
		Begin(points);
		Do("tap " + Landing + "featureButtons[3]");
		Assert.Equal(new Vector3(0, 180, 1.25f), GameObject.Find("UnlockProFeatures").transform.position);
		Do("tap " + Pro + "UnlockProductBtn[" + product + "]");
		Do("tap " + Pro + "ConfirmPurchaseAlertButtons[0]");
		Assert.Equal(unlocked, Unlocked[product]());
		Assert.Equal(unlocked == 1 ? 0 : points, CONTROLLER.PowerUpPoints);
		Assert.Equal(unlocked == 1 ? "7 days left" : "Not yet unlocked", Text(Pro + "productPurchaseStatusText[" + product + "]"));
		Assert.Equal(unlocked == 1, int.Parse(PlayerPrefs.GetString("ULP" + product + "RT", "-1")) > 0);
		Assert.Equal(unlocked == 1 ? -4000 : -40, Pos(Pro + "InsufficientPointsAlert").y);
		if (unlocked == 0)
			Assert.Equal("You don't have sufficient points to unlock the 10 Overs pack.", Text(Pro + "InsufficientPointsAlertMessage"));
	}

	// The pro unlock page from the landing page's button; the product paid with points.
	void UnlockWithPoints(int product)
	{
		Do("tap " + Landing + "featureButtons[3]");
		Do("tap " + Pro + "UnlockProductBtn[" + product + "]");
		Do("tap " + Pro + "ConfirmPurchaseAlertButtons[0]");
	}

	// The WPL tournament unlocked with points and no overs pack: its paid overs are parked and can't be picked (J25).
	[Fact]
	public void UnlockedTournamentWithoutAnOversPackKeepsFiveOvers()
	{
		Begin(10000);
		UnlockWithPoints(6);
		Do("back");
		Do("tap " + Landing + "MenuBtns[1]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[1]");
		Do("tap GUIContainer/14_ChooseTeams/Btns[5]");
		Assert.EndsWith("is hidden or disabled", Do("tap GUIContainer/15_WPLTournamentMenu/paidOversHolder/OverRightArrow"));
		Assert.Contains("proOversHolder/proOverTxt  \"05\"", Do("show GUIContainer/15_WPLTournamentMenu"));
		Do("tap GUIContainer/15_WPLTournamentMenu/MenuBtns[1]");
		Assert.Equal("0|0|", PlayerPrefs.GetString("WPLTournamentPlay"));
	}

	// A 10-overs pack bought with points: quick play's pro overs pick 10, and the match is played at 10 (J16, J40).
	[Fact]
	public void TenOversPackIsPickedInQuickPlay()
	{
		Begin(2000);
		UnlockWithPoints(0);
		Do("back");
		Do("tap " + Landing + "MenuBtns[0]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[0]");
		Assert.EndsWith("is hidden or disabled", Do("tap GUIContainer/02_QuickPlay/paidOversHolder/OverBG"));
		Do("tap GUIContainer/02_QuickPlay/proOversHolder/proOverRightArrow");
		Assert.Equal("10", Text("GUIContainer/02_QuickPlay/proOversHolder/proOverTxt"));
		TossAndSquad();
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Assert.Equal("0.0 (10)", Text("GUIContainer/03_Scoreboard/OverTxt"));
	}

	// A new player signs up by email and at once pays a pack with the points the device had; the rest stays after a restart.
	[Fact]
	public void J40_SignUpThenUnlockWithTheDevicesPoints()
	{
		Begin(2500, login: false, prefs: () => PlayerPrefs.SetInt("isPtSynced", 0));
		SignUp("cat@example.com", "Cat", "pw");
		UnlockWithPoints(0);
		Assert.Equal(1, CONTROLLER.overs10Unlocked);
		Assert.Equal(500, CONTROLLER.PowerUpPoints);
		User cat = Server.Users.Single(u => u.Email == "cat@example.com");
		Restart();
		ToLanding();
		Assert.Equal((500, 500), (cat.Points, CONTROLLER.PowerUpPoints));
		Assert.Equal("500", Text(Landing + "PointsTxt"));
	}

	// A WCC tournament bought an hour ago (3600 s left then), seen after the given seconds by the device clock.
	[Theory]
	[InlineData(590, 1, "50 minutes left")]
	[InlineData(3700, 0, "Time expired")]
	[InlineData(-600, 0, "Not yet unlocked")]
	public void UnlockTimerExpiresByTheDeviceClock(int elapsed, int unlocked, string status)
	{
		Begin(0, login: false, prefs: () =>
		{
			PlayerPrefs.SetString("ULP5ST", DateTime.Now.AddSeconds(-elapsed).ToBinary().ToString());
			PlayerPrefs.SetString("ULP5RT", "3600");
		});
		Assert.Equal(unlocked, CONTROLLER.wccTournamentUnlocked);
		Assert.Equal(status, CONTROLLER.wccTournamentTimeValidityStatus);
		Assert.Equal(unlocked == 1 ? "TOP UP" : "UNLOCK", Text(Pro + "UnlockButtonText[5]"));
	}
}
