// Ads and goodies (J62-J63): the goodies panel, sponsor banners, rewards and the stadium boards from the server stand-in.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class AdsTests : GameTest
{
	readonly ITestOutputHelper o;
	public AdsTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Scratch()
	{
		Start(server: true);
		lock (Server.Gate)
		{
			Server.Goodies.Add(new GameServer.Goodie { AdId = "11", AdType = "1", ImgUrl = Server.Url + "img/g11.png", AppUrl = "http://127.0.0.1/app11", Name = "Camp11", GaId = "UA-1" });
			Server.Rewards.Add(new GameServer.Reward { UserId = "0", AdId = "31", Points = 500, Text = "You earned 500 points" });
		}
		o.WriteLine(Do("tap LoadPlayerPrefs/welcomScreen/closeButton"));
		o.WriteLine(Do("tap LoadPlayerPrefs/marshMallowPermission/continue"));
		o.WriteLine(Do("alert OK"));
		o.WriteLine(Do("wait 3"));
		o.WriteLine(Do("show GUIContainer/00_GameModeNew/Goodies"));
		var b = GameObject.Find("BottomAdBanner"); o.WriteLine(b == null ? "no board" : "" + b.GetComponent<Renderer>().material.mainTexture?.name);
		foreach (var k in new[]{"31_wait_for_ack","PowerUpPoints","localpts"}) o.WriteLine(k + "=" + PlayerPrefs.GetString(k) + PlayerPrefs.GetInt(k));
	}
}
