// Stand-in for the game's PHP server (not game code): the Facebook-canvas build's actions (CONTROLLER.PHPBaseURL).
// uid is the Facebook id of a user registered with facebookregister; a status of 0 logs the client out.
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		static readonly string[] CanvasFields = { "settings", "confidence", "difficulty", "overs", "tournamentStage", "tournamentPlay", "tournamentSixes",
			"pointsTable", "currencyPoints", "capValue", "numofwin", "numofloss", "tournamentWonCount", "BattingPowerUps", "BowlingPowerUps" };

		void RegisterCanvas()
		{
			On("Cricket", f => CricketBuddy(FbUser(f), Req(f, "matchid"), f["gamemode"]), "cricketBuddy");
			On("ContinueTournament", f => { User u = FbUser(f); Keep(u, f); return CricketBuddy(u, "" + NewId(), f["gamemode"]); }, "cricketBuddy");
			On("confidenceLevel", f => { Keep(FbUser(f), f); return Ok("confidenceLevel"); });
			On("AchievementsPosting", f => { FbUser(f); return Ok("AchievementsPosting"); });
			On("acceptChallengeResult", f => { Keep(FbUser(f), f); return Ok("acceptChallengeResult"); });
			On("BattingPowerups", f => { Keep(FbUser(f), f); return Ok("BattingPowerups"); });
			On("BowlingPowerUps", f => { Keep(FbUser(f), f); return Ok("BowlingPowerUps"); });
			// matchResult "SendChallenge" expects <sendChallenge> with the page's JavaScript function; the others <GameOver>.
			On("GameOver", f =>
			{
				bool challenge = f["matchResult"] == "SendChallenge";
				User u;
				try { u = FbUser(f); } catch (Bad) { return Fail(challenge ? "sendChallenge" : "GameOver"); }
				Keep(u, f);
				u.GameOvers.Add(f.Fields);
				return challenge ? Ok("sendChallenge", E("jsfunction", "sendChallenge")) : Ok("GameOver");
			});
		}

		User FbUser(Form f)
		{
			string id = Req(f, "uid");
			User u = Users.FirstOrDefault(x => x.FbId == id);
			if (u == null) throw new Bad("unknown facebook user");
			return u;
		}

		// The canvas record: the last value the client sent of each field it gets back in <cricketBuddy>.
		static void Keep(User u, Form f)
		{
			foreach (string k in CanvasFields)
				if (f[k] != null) u.Canvas[k] = f[k];
		}

		string CricketBuddy(User u, string matchId, string gameMode)
		{
			string g(string k, string d) { string v; return u.Canvas.TryGetValue(k, out v) && v != "" ? v : d; }
			int mode;
			if (!int.TryParse(gameMode, out mode)) mode = 1;
			string x = E("gameMode", mode) + E("paiduser", 0) + E("settings", g("settings", "")) + E("username", u.Name) + E("macthID", matchId)
				+ E("userID", u.FbId) + E("targetToChase", 0) + E("ballsFaced", 0) + E("Overs", g("overs", "5"))
				+ E("confidence", g("confidence", "0")) + E("difficulty", g("difficulty", "0"));
			foreach (string k in new[] { "tournamentWonCount", "tournamentSixes", "currencyPoints", "capValue", "numofwin", "numofloss" }) x += E(k, g(k, "0"));
			foreach (string k in new[] { "tournamentStage", "tournamentPlay", "pointsTable" }) x += E(k, g(k, ""));
			x += E("BattingPowerUps", g("BattingPowerUps", "0|0|0|0")) + E("BowlingPowerUps", g("BowlingPowerUps", "0|0|0|0|0"));
			return Ok("cricketBuddy", x + Team(u, u.Name + " XI", 1) + Team(null, "Opponent XI", 2));
		}

		static string Bowls(int i) { return i < 6 ? "" : i < 9 ? "fast" : "spin"; }

		// Eleven players; the first of the user's team is the user.
		string Team(User u, string name, int n)
		{
			string players = string.Concat(Enumerable.Range(0, 11).Select(i => T("player", "", "name", i == 0 && u != null ? u.Name : "Player " + (i + 1),
				"profileImage", i == 0 && u != null ? Pic(u) : Url + "img/player.png", "isKeeper", i == 4 ? 1 : 0, "isCaptain", i == 0 ? 1 : 0,
				"battingHand", "right", "battingStyle", "normal", "bowlingHand", "right", "bowlingStyle", Bowls(i), "bowlingType", Bowls(i), "bowlingOrder", i < 6 ? "" : "" + (i - 5))));
			return T("team", players, "logo", n, "dress", n, "type", u != null ? "user" : "cpu", "name", name, "abbrevation", new string(name.Where(char.IsLetterOrDigit).Take(3).ToArray()).ToUpperInvariant());
		}
	}
}
