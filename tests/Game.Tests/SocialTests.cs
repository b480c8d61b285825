// Social (J55-J56): the shout board and sharing or requesting points between two registered buddies, through the
// host's MainMenu scene and the in-process server stand-in.
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
	const string S = "GUIContainer/00_GameModeNew/ShoutBoard/", P = S + "SharePoints/";
	User ann, bob;

	void Begin(bool login = true)
	{
		Start(server: true, boot: false);
		lock (Server.Gate)
		{
			Server.ChatRefreshTime = 2;
			Server.Users.Add(ann = new User { Id = 601, Email = "ann@example.com", Password = "pw", Name = "Ann", Points = 8000, PointsSet = true });
			Server.Users.Add(bob = new User { Id = 602, Email = "bob@example.com", Password = "pw", Name = "Bob", Points = 1000, PointsSet = true });
			ann.Buddies.Add(602);
			bob.Buddies.Add(601);
			Server.Messages.Add(new Message { Id = 1, UserId = 602, Name = "Bob", Text = "hello all", Time = DateTime.UtcNow });
		}
		LogIn(login ? ann : null, false);
	}

	void LogIn(User u, bool restart)
	{
		if (restart) Start(server: true, boot: false);
		if (u != null) LogInAs(u);
		GameHost.Boot();
		ToLanding(wait: 6);
	}

	// The share panel's first buddy, sharing the amount (the confirmation is left open).
	void Share(string amount)
	{
		Do("tap GUIContainer/00_GameModeNew/featureButtons[1]");
		Do("wait 1");
		Do("tap " + P + "scrollList/Buddy0/Button");
		Do("tap " + P + "shareBT");
		Do("type " + P + "sharePointsText " + amount);
		Do("tap " + P + "okBT");
	}

	string Popup()
	{
		string s = Do("show " + S + "errorMessage");
		Do("tap " + S + "popupCloseBt");
		return s;
	}

	[Fact]
	public void ShoutBoardFetchesReportsAndAddsBuddies()
	{
		Begin();
		ann.Buddies.Clear();
		Do("tap GUIContainer/00_GameModeNew/featureButtons[0]");
		Do("wait 1");
		Assert.Contains("hello all", Do("show " + S + "scrollList"));
		Do("tap " + S + "sendButton");
		Assert.Contains("Cannot send empty message.", Popup());
		lock (Server.Gate) Server.Messages.Add(new Message { Id = 99, UserId = 602, Name = "Bob", Text = "anyone there", Time = DateTime.UtcNow });
		Do("wait 3");
		Assert.Contains("anyone there", Do("show " + S + "scrollList"));
		Do("type " + S + "messageBox hi from ann");
		Server.Stop();
		Do("tap " + S + "sendButton");
		Do("wait 1");
		Assert.Contains("Please check your internet connection.", Popup());   // which closes the board
		Server.Start();
		Do("tap GUIContainer/00_GameModeNew/featureButtons[0]");
		Do("wait 1");
		Do("type " + S + "messageBox hi from ann");
		Assert.StartsWith("tapped", Do("tap " + S + "sendButton"));   // the failed send gave the button back
		lock (Server.Gate) Assert.Contains(Server.Messages, m => m.Text == "hi from ann" && m.UserId == 601);

		Do("tap " + S + "scrollList/Message0/Button");
		Do("tap " + S + "addToBuddiesBt");
		Do("tap " + S + "yesBtn");
		Do("wait 1");
		Assert.Contains("Bob is added to your buddy list.", Popup());
		Assert.Contains(602, ann.Buddies);
		Do("tap " + S + "scrollList/Message0/Button");
		Do("tap " + S + "reportUserBt");
		Do("tap " + S + "yesBtn");
		Do("wait 1");
		Assert.Contains(601, Server.Messages[0].Reporters);
	}

	[Fact]
	public void SharedPointsAreAcceptedAndLogged()
	{
		Begin();
		Share("300");
		Assert.Contains("Are you sure you want to share 300 Points to Bob ?", Do("show " + S + "popupMessage"));
		Do("tap " + S + "yesBtn");
		Do("wait 1");
		Assert.Contains("Points shared successfully", Popup());
		Assert.Equal((7700, 7700), (ann.Points, CONTROLLER.PowerUpPoints));

		LogIn(bob, true);
		Do("tap GUIContainer/00_GameModeNew/featureButtons[1]");
		Do("wait 1");
		Do("tap " + P + "scrollList/Buddy0/Button");
		Do("tap " + P + "requestBT");
		Do("tap " + S + "yesBtn");
		Do("wait 1");
		Assert.Contains("Points requested successfully", Popup());
		Assert.Contains(Server.PointRequests, r => r.From == 602 && r.To == 601);
		Do("tap " + S + "shareTabs/pointsForYou");
		Do("wait 1");
		Assert.Contains("\"300\"", Do("show " + P + "scrollList"));
		Do("tap " + P + "acceptoffer");
		Do("wait 1");
		Assert.Contains("Points added successfully", Popup());
		Assert.Equal((1300, 1300), (bob.Points, CONTROLLER.PowerUpPoints));
		Do("tap " + S + "shareTabs/pointsLog");
		Do("wait 1");
		Assert.Contains("\"Ann\"", Do("show " + P + "scrollList"));
	}

	// A new player signs up and at once shares the points the device holds (the day's 500) with a buddy.
	[Fact]
	public void SignUpThenShareTheDevicesPoints()
	{
		Begin(login: false);
		SignUp("cat@example.com", "Cat", "pw");
		User cat = Server.Users.Single(u => u.Email == "cat@example.com");
		lock (Server.Gate) cat.Buddies.Add(602);
		Share("300");
		Do("tap " + S + "yesBtn");
		Do("wait 1");
		Assert.Contains("Points shared successfully", Popup());
		Assert.Equal((200, 200), (cat.Points, CONTROLLER.PowerUpPoints));
	}

	// Over the limit or the balance the share is refused with the code's message and the amount pop-up comes back.
	[Theory]
	[InlineData("6000", "You can share only a max of 5,000 Points.")]
	[InlineData("9000", "You don't have sufficient points to share.")]
	public void ShareAboveTheLimitOrBalanceIsRefused(string amount, string message)
	{
		Begin();
		Share(amount);
		Assert.Contains(message, Popup());
		Assert.DoesNotContain("not found", Do("show " + P + "sharePopup"));
		Assert.Equal(8000, ann.Points);
	}
}
