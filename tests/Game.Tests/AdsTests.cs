// Ads and goodies (J62-J63): the landing page's goodies, sponsor banner, campaign rewards, the full-screen sponsor ad
// and the stadium boards, all from the server stand-in's content file; no ad network ever fills.
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	const string G = "GUIContainer/00_GameModeNew/Goodies/";

	// A PNG header of the given size: enough for the engine's textures, which read the size.
	internal static byte[] Png(int w, int h)
	{
		var b = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
		b[19] = (byte)w;
		b[23] = (byte)h;
		return b;
	}

	static Texture Board(string name) => GameObject.Find(name).GetComponent<Renderer>().material.mainTexture;

	[Fact]
	public void J62_GoodiesBannerRewardAndFullScreenAd()
	{
		Start(server: true, boot: false);
		Server.Load();   // the content the server program reads at its start (content.xml)
		GameHost.Boot();
		var goodies = Server.Goodies;
		var banner = Server.Banners[0];
		var reward = Server.Rewards[0];
		var full = Server.FullAd;
		string landing = Printed(() => ToLanding());
		string menu = Do("show");
		Assert.Contains("alert: CONGRATULATIONS!: " + reward.Text, menu);
		Assert.Contains(G + "infoText  \"Install and earn points\"", menu);
		Assert.Equal(goodies.Count, Enumerable.Range(0, 4).Count(i => menu.Contains(G + "ScrollList/" + i + "/downloadBtn")));
		Assert.All(goodies, g => Assert.Contains(g.Name + "_Goodies_Impression", landing));
		Assert.Contains(banner.Name + "_LandingScrBanner_Impression", landing);   // the banner counted
		Assert.Equal(AndroidJavaObject.AndroidId, CONTROLLER.DeviceID);   // the goodies requests carry the device's id
		Assert.Equal(500 + reward.Points, CONTROLLER.PowerUpPoints);   // the day's 500 and the reward
		Assert.Equal(3, CONTROLLER.fullScreenAdDisplayOver);
		// the acknowledged reward is not offered again, and its wait-for-ack mark is gone
		Assert.Empty(Server.Rewards);
		Assert.False(PlayerPrefs.HasKey(reward.AdId + "_wait_for_ack"));
		Assert.Contains("OpenURL: " + goodies[0].AppUrl, Printed(() => Do("tap " + G + "ScrollList/0/downloadBtn")));
		string opened = Printed(() => Do("tap " + G + "AdBannerGO"));   // the sponsor banner
		Assert.Contains("OpenURL: " + banner.Url, opened);
		Assert.Contains(banner.Name + "_LandingScrBanner_Clicked", opened);

		// Credited once: the next start has no reward for it.
		Restart();
		ToLanding();
		Assert.Null(Prime31.EtceteraAndroidManager.OpenAlert);
		Assert.Equal(500 + reward.Points, CONTROLLER.PowerUpPoints);

		// Quick play → toss → squad: the full-screen sponsor ad (its 1-pixel placeholder) comes before the match; its
		// button opens the sponsor.
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[0]");
		QuickPlay(wait: false);
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(1, FullAdBanner.instance.imgGO.GetComponent<Renderer>().material.mainTexture.width);
		Assert.Contains("OpenURL: " + full.AppUrl, Printed(() => Do("tap GUIContainer/31_FullAdBanner/downloadBtn")));
		Do("wait 3");
		Assert.Equal("Ground", Scene);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(3)]
	public void GoodiesListHoldsWhatTheServerHas(int count)
	{
		Start(server: true, boot: false);
		lock (Server.Gate)
			for (int i = 0; i < count; i++)
				Server.Goodies.Add(new Goodie { AdId = "" + i, AdType = "1", ImgUrl = Server.Url + "img/g.png", AppUrl = "http://127.0.0.1/a", Name = "C" + i, GaId = "UA" });
		GameHost.Boot();
		ToLanding();
		Do("tap " + G + "RefreshButton");   // loads the list again
		string list = Do("show " + G);
		Assert.Equal(count, Enumerable.Range(0, 4).Count(i => list.Contains(G + "ScrollList/" + i + "/downloadBtn")));
		Assert.Equal(count == 0, list.Contains("loadingText  \"No goodies found\""));
		Assert.DoesNotContain("Loading goodies...", list);
	}

	[Fact]
	public void J63_StadiumBoardsFromTheServerAreKeptForTheNextStart()
	{
		Start(server: true, boot: false);
		Server.Load();
		// each board's placeholder as wide as its ad's id, to tell them apart
		int Id(string kind) => Server.GroundAds.Single(a => a.Kind == kind).Id;
		string Img(string kind) => System.IO.Path.GetFileName(Server.GroundAds.Single(a => a.Kind == kind).ImgUrl);
		foreach (var a in Server.GroundAds) Server.SetImage(Img(a.Kind), Png(a.Id, 5));
		GameHost.Boot();
		ToLanding();
		Assert.True(ImageSaver.FileExists("BoundaryAdsBannerImage"));
		Assert.True(ImageSaver.FileExists("BehindStumpAdsBannerImage"));
		Assert.True(ImageSaver.FileExists("OutfieldAdsBannerImage"));
		// the boards take the downloaded images when a mode (re)builds the ground
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[0]");
		Do("wait 1");
		Assert.Equal(Id("boundaryads"), Board("WCC_Ground/TopAdBanner").width);
		Assert.Equal(Id("behindstumpads"), Board("WCC_Ground/BackStumpSlot2Banner").width);
		Assert.Equal(Id("outfieldads"), Board("WCC_Ground/LeftOutfieldBanner").width);
		Assert.Equal("UA-" + Id("boundaryads") + "-4", PlayerPrefs.GetString("bannerSlot4Code"));
		// and the match's ground when it is built, each slot's impression counted
		QuickPlay(wait: false);
		string built = Printed(() => { Do("tap GUIContainer/31_FullAdBanner/closeBtn"); Do("wait 3"); });
		Assert.Equal("Ground", Scene);
		Assert.Equal(Id("boundaryads"), Board("WCC_Ground/BottomAdBanner").width);
		Assert.Equal(Id("behindstumpads"), Board("WCC_Ground/FrontStumpSlot1Banner").width);
		Assert.Equal(Id("outfieldads"), Board("WCC_Ground/RightOutfieldBanner").width);
		Assert.Contains("GoogleAnalytics event: UA-" + Id("behindstumpads") + "-2 / Impression / BehindBowlerSlot2", built);
		Assert.Contains("GoogleAnalytics event: UA-" + Id("outfieldads") + "-1 / Impression / LeftOutfieldSlot", built);

		// Same ads next time: the saved images are used, not downloaded again.
		Server.SetImage(Img("boundaryads"), Png(99, 9));
		Restart();
		ToLanding();
		Assert.Equal(Id("boundaryads"), Board("WCC_Ground/BottomAdBanner").width);

		// Default boards ordered: the saved images are dropped and the ground's own boards shown.
		Server.GroundAdType = -1;
		Restart();
		ToLanding();
		Assert.Equal("boundar2D", Board("WCC_Ground/BottomAdBanner").name);
		Assert.Equal("outfield2D", Board("WCC_Ground/RightOutfieldBanner").name);
		Assert.False(ImageSaver.FileExists("BoundaryAdsBannerImage"));
	}
}
