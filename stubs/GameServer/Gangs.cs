// Stand-in for the game's PHP server (not game code): Gang-of-Cricket campaigns and gangs. The client side
// (PHPGangIntegrator, ContestManager) is not in the first commit, so these actions are this server's own:
//   campaign (userid)                     -> <campaign><status/><campaignid/><remaining/>(seconds left)<challenge ATTRS/>x7</campaign>
//                                            ATTRS are the ChallengeDetail field names (challengeID, orderID, gameMode, ...)
//   servertime                            -> <servertime><status/><time/>(unix seconds)<remaining/></servertime>
//   missionupdate (userid, missionid, orderid, campaignid) -> <missionupdate><status/></missionupdate>      (a campaign challenge done)
//   offlineupdate (userid, data "orderID|campaignID|missionId$...") -> <offlineupdate><status/></offlineupdate>
//   gangcheck (userid)                    -> <gangcheck><status/><gangid/>(0: none)<gangcount/></gangcheck>
//   ganglist (userid)                     -> <ganglist><status/><member uid name profilepic missionstatus/>...</ganglist>
//                                            missionstatus: "1|0|...", one a campaign challenge (1: done)
//   gangrequests (userid)                 -> <gangrequests><status/><request reqid uid name profilepic/>...</gangrequests>
//   gangaccept / gangreject (userid, reqid) -> <gangaccept><status/>(2: gang full)<gangid/><gangcount/></gangaccept>, <gangreject><status/></gangreject>
//   ganginvite (userid, email)            -> <ganginvite><status/></ganginvite>  1 sent, 0 unknown email, 2 own email,
//                                            3 already in the gang or invited, 4 gang full (25)
//   getcontestuser (userid)               -> <getcontestuser><status/><contestuserid/></getcontestuser>
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		public int GangLimit = 25;

		static readonly string[] DetailFields = { "challengeID", "orderID", "gameMode", "diffCulty", "confiDence", "challengeType", "description",
			"rewards", "totalMembers", "totalMatches", "duRation", "totalWickets", "targetwicketType", "totalRuns", "totalFour", "totalSix",
			"totalBoundary", "totalSingleRuns", "totalExtraRuns", "totalMaidenOvers", "totalMaidenWickets", "winningStreak", "lossingStreak" };

		void RegisterGangs()
		{
			On("campaign", f =>
			{
				Campaign c = Current();
				if (c == null) return Fail("campaign");
				return Ok("campaign", E("campaignid", c.Id) + E("remaining", Secs(c.Start.AddSeconds(c.Duration)))
					+ string.Concat(c.Challenges.Select(d => T("challenge", "", DetailFields.SelectMany(k => new object[] { k, d.ContainsKey(k) ? d[k] : "0" }).ToArray()))));
			});
			On("servertime", f =>
			{
				Campaign c = Current();
				return Ok("servertime", E("time", DateTimeOffset.UtcNow.ToUnixTimeSeconds()) + E("remaining", c == null ? 0 : Secs(c.Start.AddSeconds(c.Duration))));
			});
			On("missionupdate", f => { MissionsDone.Add(U(f, "userid").Id + "|" + Req(f, "missionid")); return Ok("missionupdate"); });
			On("offlineupdate", f =>
			{
				User u = U(f, "userid");
				foreach (string e in Req(f, "data").Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] p = e.Split('|');
					if (p.Length >= 3 && p[2].Length > 0) MissionsDone.Add(u.Id + "|" + p[2]);
				}
				return Ok("offlineupdate");
			});
			On("gangcheck", f => { User u = U(f, "userid"); return Ok("gangcheck", E("gangid", u.GangId) + E("gangcount", Gang(u.GangId).Count)); });
			On("ganglist", f =>
			{
				User u = U(f, "userid");
				Campaign c = Current();
				return Ok("ganglist", string.Concat(Gang(u.GangId).Select(m => T("member", "", "uid", m.Id, "name", m.Name, "profilepic", Pic(m),
					"missionstatus", c == null ? "" : string.Join("|", c.Challenges.Select(d => MissionsDone.Contains(m.Id + "|" + d["challengeID"]) ? 1 : 0))))));
			});
			On("gangrequests", f =>
			{
				User u = U(f, "userid");
				return Ok("gangrequests", string.Concat(GangInvites.Where(i => i.To == u.Id && !i.Done)
					.Select(i => T("request", "", "reqid", i.Id, "uid", i.From, "name", Name(i.From), "profilepic", Pic(ById(i.From))))));
			});
			On("gangaccept", f =>
			{
				User u = U(f, "userid");
				GangInvite inv = Invite(f, u);
				User from = ById(inv.From);
				if (from.GangId == 0) from.GangId = NewId();
				if (u.GangId != from.GangId && Gang(from.GangId).Count >= GangLimit) return St("gangaccept", 2);
				u.GangId = from.GangId;
				inv.Done = true;
				return Ok("gangaccept", E("gangid", u.GangId) + E("gangcount", Gang(u.GangId).Count));
			});
			On("gangreject", f => { Invite(f, U(f, "userid")).Done = true; return Ok("gangreject"); });
			On("ganginvite", f =>
			{
				User u = U(f, "userid"), to = ByEmail(Req(f, "email"));
				if (to == null) return Fail("ganginvite");
				if (to == u) return St("ganginvite", 2);
				if ((u.GangId != 0 && to.GangId == u.GangId) || GangInvites.Any(i => i.From == u.Id && i.To == to.Id && !i.Done)) return St("ganginvite", 3);
				if (u.GangId != 0 && Gang(u.GangId).Count >= GangLimit) return St("ganginvite", 4);
				GangInvites.Add(new GangInvite { Id = NewId(), From = u.Id, To = to.Id });
				return Ok("ganginvite");
			});
		}

		Campaign Current() { return Campaigns.LastOrDefault(c => Secs(c.Start.AddSeconds(c.Duration)) > 0); }

		List<User> Gang(int id) { return id == 0 ? new List<User>() : Users.Where(u => u.GangId == id).ToList(); }

		GangInvite Invite(Form f, User u)
		{
			GangInvite inv = GangInvites.FirstOrDefault(i => i.Id.ToString() == Req(f, "reqid") && i.To == u.Id && !i.Done);
			if (inv == null) throw new Bad("no such invite");
			return inv;
		}

		// A week-long campaign of seven challenges, one goal each.
		static Campaign DefaultCampaign()
		{
			Campaign c = new Campaign { Id = 1, Start = DateTime.UtcNow, Duration = 7 * 86400 };
			string[] goal = { "totalSix", "totalFour", "totalRuns", "totalWickets", "totalBoundary", "totalMatches", "winningStreak" };
			int[] target = { 5, 10, 100, 5, 15, 3, 2 };
			string[] text = { "Hit 5 sixes", "Hit 10 fours", "Score 100 runs", "Take 5 wickets", "Hit 15 boundaries", "Play 3 matches", "Win 2 matches in a row" };
			for (int i = 0; i < 7; i++)
			{
				Dictionary<string, string> d = DetailFields.ToDictionary(k => k, k => "0");
				d["challengeID"] = d["orderID"] = "" + (i + 1);
				d["diffCulty"] = "easy";
				d["challengeType"] = i == 3 ? "bowling" : i < 5 ? "batting" : "match";
				d["description"] = text[i];
				d["rewards"] = "" + 500 * (i + 1);
				d["totalMembers"] = "1";
				d["duRation"] = "" + c.Duration;
				d[goal[i]] = "" + target[i];
				c.Challenges.Add(d);
			}
			return c;
		}
	}
}
