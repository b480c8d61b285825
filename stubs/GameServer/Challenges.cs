// Stand-in for the game's PHP server (not game code): challenges between users, opponents, buddies, statistics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterChallenges()
		{
			On("userdetails", f =>
			{
				User u = U(f, "userid");
				IEnumerable<Challenge> live = Challenges.Where(c => c.Result != "new" || Secs(c.Sent.AddSeconds(ChallengeLifetime)) > 0);
				string mine = string.Concat(live.Where(c => c.To == u.Id && c.Result == "new").Select(c => ChallengeXml(c, u)));
				string theirs = string.Concat(live.Where(c => c.From == u.Id && !c.HiddenBy.Contains(u.Id)).Select(c => ChallengeXml(c, u)));
				return Ok("challenges", E("evalid", u.Verified ? 1 : 0) + N("yourturn", mine) + N("theirturn", theirs));
			}, "challenges");
			On("recentplayed", f =>
			{
				User u = U(f, "userid");
				string list = string.Concat(Challenges.Where(c => c.Result != "new" && (c.From == u.Id || c.To == u.Id))
					.OrderByDescending(c => c.Played).Take(20).Select(c => ChallengeXml(c, u)));
				return Ok("recentplayed", list.Length > 0 ? N("matches", list) : "");
			});
			On("newChallenge", f =>
			{
				User from = U(f, "Challengeruid"), to = U(f, "opponentuid");
				if (from == to) throw new Bad("self");
				Challenges.Add(new Challenge
				{
					Id = NewId(), From = from.Id, To = to.Id, Mode = Req(f, "mode"), Type = Req(f, "type"),
					Runs = Int(f, "runs"), Overs = Int(f, "overs"), Reward = Int(f, "reward"), Comment = f["comment"] ?? "",
					ChallengerTeam = IntOr(f, "Challengerteam", 0), OpponentTeam = IntOr(f, "Opponentteam", 0), Sent = DateTime.UtcNow
				});
				return Ok("newChallenge");
			});
			// Challengeruid is the player answering; result is from that player's side. 2: played already.
			On("challengeresult", f =>
			{
				User u = U(f, "Challengeruid");
				string result = Req(f, "result");
				if (result != "won" && result != "lost" && result != "tied") throw new Bad("result");
				Challenge c = Challenges.FirstOrDefault(x => x.Id.ToString() == Req(f, "matchid") && x.To == u.Id);
				if (c == null) throw new Bad("no such challenge");
				if (c.Result != "new") return St("challengeresult", 2);
				c.Result = result;
				c.Played = DateTime.UtcNow;
				return Ok("challengeresult");
			});
			On("hidechallenge", f => { Hide(f, U(f, "userid")); return Ok("hidechallenge"); });
			On("clearcompletedchallenges", f =>
			{
				User u = U(f, "userid");
				foreach (string id in Req(f, "matchid").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					Challenge c = Challenges.FirstOrDefault(x => x.Id.ToString() == id && x.From == u.Id && x.Result != "new");
					if (c != null) c.HiddenBy.Add(u.Id);
				}
				return Ok("clearcompletedchallenges");
			});
			On("statistics", f =>
			{
				User u = U(f, "userid");
				List<Challenge> played = Challenges.Where(c => c.Result != "new" && (c.From == u.Id || c.To == u.Id)).ToList();
				Func<string, int> count = r => played.Count(c => ResultFor(c, u.Id) == r);
				return Ok("statistics", E("won", count("won")) + E("lost", count("lost")) + E("tied", count("tied")) + E("reward", Won(u.Id, DateTime.MinValue))
					+ Board("thisweek", u, 7) + Board("thismonth", u, 30) + Board("alltime", u, 100000));
			});

			On("emailOpponent", f =>
			{
				User u = U(f, "userid"), o = ByEmail(Req(f, "email"));
				if (o == null) return Fail("emailOpponent");
				if (o == u) return St("emailOpponent", 2);
				return Ok("emailOpponent", E("userid", o.Id) + E("username", o.Name) + E("fbpic", Pic(o)) + E("isbuddy", u.Buddies.Contains(o.Id) ? 1 : 0));
			});
			On("randommultiple", f =>
			{
				User u = U(f, "userid");
				List<User> others = Users.Where(x => x != u).OrderBy(x => rnd.Next()).Take(10).ToList();
				return Ok("randommultiple", others.Count > 0 ? N("users", Friends(u, others)) : "");
			});
			On("buddylist", f =>
			{
				User u = U(f, "userid");
				string list = Friends(u, u.Buddies.Select(ById).Where(x => x != null));
				return Ok("buddylist", list.Length > 0 ? N("buddys", list) : "");
			});
			// id: the comma-joined Facebook ids of the user's friends. A failure has no root ("session expired"):
			// the parser sends nothing back for a status other than 1.
			On("fbfriendlist", f =>
			{
				User u = U(f, "userid");
				HashSet<string> ids = new HashSet<string>((f["id"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()));
				string list = Friends(u, Users.Where(x => x != u && x.FbId != null && ids.Contains(x.FbId)));
				return Ok("fbfriends", list.Length > 0 ? N("friends", list) : "");
			}, null, NoRoot);
			On("setbuddy", f =>
			{
				User u = U(f, "userid"), b = U(f, "buddyid");
				if (u == b) throw new Bad("self");
				u.Buddies.Add(b.Id);
				return Ok("setbuddy");
			});
			On("removebuddy", f => { U(f, "userid").Buddies.Remove(U(f, "buddyid").Id); return Ok("removebuddy"); });
		}

		void Hide(Form f, User u)
		{
			Challenge c = Challenges.FirstOrDefault(x => x.Id.ToString() == Req(f, "matchid") && (x.From == u.Id || x.To == u.Id));
			if (c == null) throw new Bad("no such challenge");
			c.HiddenBy.Add(u.Id);
		}

		// The result as the viewer sees it: the opponent's result as played, the reverse for the challenger.
		static string ResultFor(Challenge c, int viewer)
		{
			if (c.Result == "new" || c.To == viewer || c.Result == "tied") return c.Result;
			return c.Result == "won" ? "lost" : "won";
		}

		// <challenge> as the viewer sees it: name/uid are the other player's. The picture is the text of <pic>
		// (XMLReader.cs:1525); recentplayed reads @profileimage.
		string ChallengeXml(Challenge c, User viewer)
		{
			User other = ById(c.From == viewer.Id ? c.To : c.From);
			long left = c.Result == "new" ? Math.Max(0, Secs(c.Sent.AddSeconds(ChallengeLifetime))) : 0;
			return T("challenge", E("pic", Pic(other)), "mode", c.Mode, "matchid", c.Id, "result", ResultFor(c, viewer.Id), "type", c.Type,
				"overs", c.Overs, "challengername", other == null ? "" : other.Name, "uid", other == null ? 0 : other.Id, "profileimage", Pic(other),
				"date", left, "runs", c.Runs, "reward", c.Reward, "comment", c.Comment, "challengerteam", c.ChallengerTeam,
				"opponentteam", c.OpponentTeam, "isbuddy", other != null && viewer.Buddies.Contains(other.Id) ? 1 : 0);
		}

		// <user> rows for the opponent lists; reward is the user's challenge reward total.
		string Friends(User viewer, IEnumerable<User> users)
		{
			return string.Concat(users.Select(o => T("user", "", "name", o.Name, "profileimage", Pic(o), "uid", o.Id,
				"reward", Won(o.Id, DateTime.MinValue), "isbuddy", viewer.Buddies.Contains(o.Id) ? 1 : 0)));
		}

		// Rewards of the challenges a user won since a time.
		int Won(int id, DateTime since)
		{
			return Challenges.Where(c => c.Result != "new" && c.Played >= since && (c.From == id || c.To == id) && ResultFor(c, id) == "won").Sum(c => c.Reward);
		}

		// The five best of a period with a reward, then the viewer's own row last (the parser moves the last row to the 6th).
		string Board(string tag, User viewer, int days)
		{
			DateTime since = days > 10000 ? DateTime.MinValue : DateTime.UtcNow.AddDays(-days);
			string rows = string.Concat(Users.Select(x => new { x.Name, R = Won(x.Id, since) }).Where(x => x.R > 0).OrderByDescending(x => x.R).Take(5)
				.Select(x => T("user", "", "name", x.Name, "reward", x.R)));
			return N(tag, rows + T("user", "", "name", viewer.Name, "reward", Won(viewer.Id, since)));
		}
	}
}
