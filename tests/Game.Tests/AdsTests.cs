// Ads and goodies (J62-J63): the landing page's goodies, sponsor banner, campaign rewards, the full-screen sponsor ad
// and the stadium boards, all from the server stand-in; no ad network ever fills.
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
		lock (Server.Gate)
		{
			Server.SetImage("banner.png", Png(32, 5));
			Server.SetImage("full.png", Png(48, 80));
			Server.Goodies.Add(new Goodie { AdId = "11", AdType = "1", ImgUrl = Server.Url + "img/g11.png", AppUrl = "http://127.0.0.1/app11", Name = "Camp11", GaId = "UA-1" });
			Server.Goodies.Add(new Goodie { AdId = "12", AdType = "0", ImgUrl = Server.Url + "img/g12.png", AppUrl = "http://127.0.0.1/app12", Name = "Camp12", GaId = "UA-2" });
			Server.Banners.Add(new Banner { ImgUrl = Server.Url + "img/banner.png", Url = "http://127.0.0.1/b1", Name = "Ban1", GaId = "UA-3" });
			Server.Rewards.Add(new Reward { UserId = "0", AdId = "31", Points = 500, Text = "You earned 500 points" });
			Server.FullAd = new FullAd { AdId = "21", ImgUrl = Server.Url + "img/full.png", AppUrl = "http://127.0.0.1/full21", Name = "Full21", GaId = "UA-4" };
		}
		GameHost.Boot();
		ToLanding();
		string menu = Do("show");
		Assert.Contains("alert: CONGRATULATIONS!: You earned 500 points", menu);
		Assert.Contains(G + "infoText  \"Install and earn points\"", menu);
		Assert.Contains(G + "ScrollList/1/bannerBtn", menu);
		Assert.Contains("PointsTxt  \"1,000\"", menu);   // the day's 500 and the reward's 500
		Assert.Equal(3, CONTROLLER.fullScreenAdDisplayOver);
		Assert.Equal(32, Goodies.instance.AdBannerGO.GetComponent<Renderer>().material.mainTexture.width);
		// the acknowledged reward is not offered again, and its wait-for-ack mark is gone
		Assert.Empty(Server.Rewards);
		Assert.False(PlayerPrefs.HasKey("31_wait_for_ack"));
		Assert.Contains("OpenURL: http://127.0.0.1/app11", Printed(() => Do("tap " + G + "ScrollList/0/downloadBtn")));

		// Quick play → toss → squad: the full-screen sponsor ad comes before the match; its button opens the sponsor.
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[0]");
		QuickPlay(wait: false);
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(48, FullAdBanner.instance.imgGO.GetComponent<Renderer>().material.mainTexture.width);
		Assert.Contains("OpenURL: http://127.0.0.1/full21", Printed(() => Do("tap GUIContainer/31_FullAdBanner/downloadBtn")));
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
		lock (Server.Gate)
		{
			Server.SetImage("b5.png", Png(50, 5));
			Server.SetImage("s6.png", Png(60, 6));
			Server.SetImage("o7.png", Png(70, 7));
			// the boards are asked for after a goodies reply that has something in it
			Server.Goodies.Add(new Goodie { AdId = "1", AdType = "1", ImgUrl = "", AppUrl = "", Name = "C", GaId = "UA" });
			Server.GroundAds.Add(new GroundAd { Kind = "boundaryads", Id = 5, ImgUrl = Server.Url + "img/b5.png" });
			Server.GroundAds.Add(new GroundAd { Kind = "behindstumpads", Id = 6, ImgUrl = Server.Url + "img/s6.png" });
			Server.GroundAds.Add(new GroundAd { Kind = "outfieldads", Id = 7, ImgUrl = Server.Url + "img/o7.png" });
		}
		GameHost.Boot();
		ToLanding();
		Assert.True(ImageSaver.FileExists("OutfieldAdsBannerImage"));
		// the boards take the downloaded images when a mode (re)builds the ground
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[0]");
		Do("wait 1");
		Assert.Equal(50, Board("WCC_Ground/TopAdBanner").width);
		Assert.Equal(60, Board("WCC_Ground/BackStumpSlot2Banner").width);
		Assert.Equal(70, Board("WCC_Ground/LeftOutfieldBanner").width);
		Assert.Equal("UA-5-4", PlayerPrefs.GetString("bannerSlot4Code"));

		// Same ads next time: the saved images are used, not downloaded again.
		Server.SetImage("b5.png", Png(99, 9));
		Restart();
		ToLanding();
		Assert.Equal(50, Board("WCC_Ground/BottomAdBanner").width);

		// Default boards ordered: the saved images are dropped and the ground's own boards shown.
		Server.GroundAdType = -1;
		Restart();
		ToLanding();
		Assert.Equal("boundar2D", Board("WCC_Ground/BottomAdBanner").name);
		Assert.Equal("outfield2D", Board("WCC_Ground/RightOutfieldBanner").name);
		Assert.False(ImageSaver.FileExists("BoundaryAdsBannerImage"));
	}
}
