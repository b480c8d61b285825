// The web page of the Facebook-canvas build (GAME_STORE=facebook): answers the game's Application.ExternalCall.
// sendunityUrl gets the session URL: the server's unity.php (from GAME_SERVER_URL), the player's Facebook id
// (FB_USER_ID) and FB_CANVAS_PARAMS (matchid, gametype 1 WCC/2 WPL/3 FCL, gamemode, token). Other calls only print.
using System;
using UnityEngine;

public static partial class GameHost
{
	static void Page(string function, object[] args)
	{
		if (function != "sendunityUrl") return;
		string uid = Environment.GetEnvironmentVariable("FB_USER_ID") ?? "100000000000001";
		string session = Environment.GetEnvironmentVariable("FB_CANVAS_PARAMS") ?? "matchid=1&gametype=1&gamemode=1&token=canvas";
		GameObject.Find("PHPIntegrator").SendMessage("sendunityUrl", CONTROLLER.Url("unity.php") + "&uid=" + uid + "&" + session);
	}
}
