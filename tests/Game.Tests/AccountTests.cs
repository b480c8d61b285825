// Accounts (J41-J46): the login screen, Facebook login, log out, account settings, email verification and the
// profile photo, through the host's MainMenu scene and the in-process server stand-in.
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class AccountTests : GameTest
{
	const string L = "GUIContainer/22_ChallengeLogin/", A = "GUIContainer/25_AccountSettings/", Land = "GUIContainer/00_GameModeNew/";
	User bob;

	// Boots to the landing page; with a server Bob (bob@example.com / pw) is registered; loggedIn starts as him.
	void Begin(bool server = true, bool loggedIn = false)
	{
		Start(server, boot: false);
		if (server)
			lock (Server.Gate) Server.Users.Add(bob = new User { Id = 501, Email = "bob@example.com", Password = "pw", Name = "Bob" });
		if (loggedIn) LogInAs(bob);
		GameHost.Boot();
		ToLanding(wait: 6);
	}

	string Error()
	{
		string s = Do("show ErrorPopup/ErrorTxt");
		Do("tap ErrorPopup/BackBtn");
		return s;
	}

	string Landing => Do("show " + Land + "LoginTxt") + Do("show " + Land + "UserNameText");

	void Type(string field, string text) => Assert.StartsWith("typed", Do("type " + field + " " + text));

	[Fact]
	public void RegisterLogInAndForgotPassword()
	{
		Begin();
		SignUp("ann@example.com", "Ann", "secret");
		Assert.Contains("HI ANN", Landing);
		Assert.Contains(Server.Users, u => u.Email == "ann@example.com" && u.Name == "Ann" && u.Password == "secret");
		Assert.Equal("Email", PlayerPrefs.GetString("LoginMode"));

		Do("tap " + Land + "LoginBtn");
		Do("tap " + Land + "LoginBtn");
		Type(L + "EmailText", "bob@example.com");
		Do("tap " + L + "LoginBtn");
		Do("wait 1");
		string step = Do("show " + L);
		Assert.Contains("ForgotBtn", step);
		Assert.DoesNotContain("NameText", step);
		Do("tap " + L + "ForgotBtn");
		Do("wait 1");
		Assert.Contains("NEW PASSWORD HAS BEEN SENT TO YOUR EMAIL ID.", Error());
		Type(L + "PasswordText", "wrong");
		Do("tap " + L + "LoginBtn");
		Do("wait 1");
		Assert.Contains("INCORRECT PASSWORD!", Error());
		Assert.Contains("LOGIN", Text(Land + "LoginTxt"));
		Type(L + "PasswordText", "pw");
		Do("tap " + L + "LoginBtn");
		Do("wait 2");
		Assert.Contains("HI BOB", Landing);
		Assert.Equal("501", PlayerPrefs.GetString("ChallengeMyUid"));
	}

	// The email is checked on the device: no server runs here, so a request would add a connection error.
	[Theory]
	[InlineData("", "PLEASE ENTER YOUR EMAIL ID")]
	[InlineData("ann@example", "PLEASE ENTER A VALID EMAIL ID")]
	[InlineData("ann.example.com", "PLEASE ENTER A VALID EMAIL ID")]
	public void MalformedEmailIsRefusedBeforeAnyRequest(string email, string message)
	{
		Begin(server: false);
		Do("tap " + Land + "LoginBtn");
		if (email.Length > 0) Type(L + "EmailText", email);
		Do("tap " + L + "LoginBtn");
		Do("wait 1");
		string shown = Do("show");
		Assert.Contains(message, shown);
		Assert.DoesNotContain("INTERNET", shown);
	}

	[Fact]
	public void FacebookLogInRegistersTheUserAndACancelledOneDoesNot()
	{
		Begin();
		Do("tap " + Land + "LoginBtn");
		Facebook.Unity.FB.FailNextLogin(true);
		Do("tap " + L + "FacebookBtn");
		Do("wait 2");
		Assert.DoesNotContain(Server.Users, u => u.FbId != null);
		Assert.Contains("FacebookBtn", Do("show " + L));
		Do("tap " + L + "FacebookBtn");
		Do("wait 2");
		Assert.Contains("HI LOCAL", Landing);
		Assert.Contains(Server.Users, u => u.FbId == "100000000000001" && u.Name == "Local" && u.Points == 500);   // the day's points, synced
		Assert.Equal("Facebook", PlayerPrefs.GetString("LoginMode"));
	}

	[Fact]
	public void LogOutClearsTheSavedLogin()
	{
		Begin(loggedIn: true);
		Assert.Contains("LOGOUT", Landing);
		Do("tap " + Land + "LoginBtn");
		Assert.Contains("LOGIN", Landing);
		Assert.False(PlayerPrefs.HasKey("LoginDone"));
		Assert.Equal("501", PlayerPrefs.GetString("previousChallengeMyUid"));
		Restart();
		ToLanding(wait: 6);
		Assert.Contains("\"LOGIN\"", Landing);
	}

	[Fact]
	public void AccountSettingsChangeNameAndPassword()
	{
		Begin(loggedIn: true);
		Do("tap " + Land + "MenuBtns[0]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[10]");
		Do("wait 1");
		Assert.Contains("\"Bob\"", Do("show " + A + "UserNameText"));
		Type(A + "OldPasswordText", "pw");
		Type(A + "NewPasswordText", "pw2");
		Do("tap " + A + "SaveChangesBtn");
		Assert.Contains("PLEASE FILL THE DETAILS PROPERLY", Error());
		Type(A + "UserNameText", "Bobby");
		Type(A + "ReEnterNewPasswordText", "pw2");
		Do("tap " + A + "SaveChangesBtn");
		Do("wait 1");
		Assert.Contains("SUCCESSFULLY UPDATED, PLEASE RELOGIN", Error());
		Assert.Equal(("Bobby", "pw2"), (bob.Name, bob.Password));
		Assert.False(PlayerPrefs.HasKey("LoginDone"));
	}

	[Fact]
	public void VerifyEmailAfterTheReminder()
	{
		Begin(loggedIn: true);
		Do("tap " + Land + "MenuBtns[0]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[2]");
		Assert.Contains("Have you verified your email id?", Do("show EmailVerify"));
		Do("tap EmailVerify/OkButton");
		Assert.Contains("not found", Do("show EmailVerify"));
		Do("tap " + Land + "MenuBtns[0]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[10]");
		Do("wait 1");
		Assert.Contains("Verify your email id to get bonus points.", Do("show " + A + "EmailNote"));
		Do("tap " + A + "verifyBtn");
		Do("wait 1");
		Assert.Contains("DON'T FORGET TO CLICK ON THE LINK TO EARN BONUS POINTS.", Error());
		Assert.True(bob.Verified);
		Do("tap GUIContainer/01_MainMenu/MenuBtns[10]");
		Do("wait 1");
		Assert.Contains("Your registered email cannot be changed", Do("show " + A + "EmailNote"));
	}

	[Fact]
	public async System.Threading.Tasks.Task ProfilePhotoIsUploadedAndItsPathKept()
	{
		Begin(loggedIn: true);
		byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==").Concat(new byte[] { 1, 2, 3 }).ToArray();
		string file = Path.Combine(Directory.CreateDirectory(DataDir).FullName, "me.png");
		File.WriteAllBytes(file, png);
		Do("tap " + Land + "MenuBtns[0]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[10]");
		Do("tap " + A + "UploadBtn");
		Do("tap PromptForPhoto/Gallery");
		Assert.StartsWith("photo", Do("photo " + file));
		Do("wait 1");
		string path = Server.Url + "img/501.png";
		Assert.Equal(path, PlayerPrefs.GetString("PicPath"));
		Assert.Equal(png, await new System.Net.Http.HttpClient().GetByteArrayAsync(path));
	}
}
