// Stand-in for the game's PHP server (not game code): the shout board (chat messages) and the goodies, banners
// and ad settings (the lists may be empty; tests fill them through the public lists).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		public int ReportsToBlock = 3, BlockSeconds = 3600;
		public int GroundAdType;   // getGreedAds: 1 GreedyGame boards, < 0 the default boards, else the boards below
		public List<GroundAd> GroundAds = new List<GroundAd>();

		void RegisterSocial()
		{
			// The newest message id; no <message> while the board is empty.
			On("checkformessage", f => N("checkformessage", Messages.Count == 0 ? "" : T("message", "", "id", Messages.Last().Id)));
			On("getmessages", f =>
			{
				User u = Find(f["userid"]);
				return N("getmessages", string.Concat(Messages.Skip(Math.Max(0, Messages.Count - 50)).Select(m => T("message", Esc(m.Text),
					"id", m.Id, "username", m.Name, "userid", m.UserId, "time", (long)(DateTime.UtcNow - m.Time).TotalSeconds,
					"propic", Pic(ById(m.UserId)), "isbuddy", u != null && u.Buddies.Contains(m.UserId) ? 1 : 0))));
			}, null, NoRoot);
			// message@id is a status: 1 added, 2 blocked (timetillnext seconds). 0 would make the client resend, so a
			// bad request gets no <message> at all.
			On("addmessage", f =>
			{
				User u = U(f, "userid");
				string text = Req(f, "message").Trim();
				if (text.Length == 0) throw new Bad("empty");
				if (Secs(u.BlockedUntil) > 0) return N("addmessage", T("message", "", "id", 2) + E("timetillnext", Secs(u.BlockedUntil)));
				Messages.Add(new Message { Id = NewId(), UserId = u.Id, Name = f["name"] ?? u.Name, Text = text, Time = DateTime.UtcNow });
				return N("addmessage", T("message", "", "id", 1));
			}, null, "<addmessage></addmessage>");
			// userid: the author of the reported message; enough reporters block the author for a while.
			On("reportmessage", f =>
			{
				User author = U(f, "userid"), by = U(f, "reporterid");
				Message m = Messages.FirstOrDefault(x => x.Id.ToString() == Req(f, "messageid") && x.UserId == author.Id);
				if (m == null) throw new Bad("no such message");
				m.Reporters.Add(by.Id);
				if (m.Reporters.Count >= ReportsToBlock) author.BlockedUntil = DateTime.UtcNow.AddSeconds(BlockSeconds);
				return N("reportmessage", T("message", "", "id", 1));
			}, null, "<reportmessage></reportmessage>");

			// Ads: no GreedyGame float ad, no interstitial at start; the ground-ad type and the stadium boards held.
			On("getGreedAds", f => Ok("getGreedAds", E("groundAdType", GroundAdType) + E("gfa", 0) + E("IABGS", 0)));
			On("getgroundads", f => N("getgroundads", string.Concat(GroundAds.Select(a => N(a.Kind, E("id", a.Id) + E("imgurl", a.ImgUrl) +
				string.Concat(Enumerable.Range(1, a.Kind == "boundaryads" ? 4 : 2).Select(n => E("slot" + n + "name", "Slot" + n) + E("slot" + n + "code", "UA-" + a.Id + "-" + n))))))));
			// Status 0 ("no goodies") when there is nothing to show.
			On("getgoodiesdetail", f =>
			{
				string uid = string.IsNullOrEmpty(f["userid"]) ? "0" : f["userid"];
				var rewards = Rewards.Where(r => r.UserId == uid).ToList();
				if (Goodies.Count == 0 && Banners.Count == 0 && rewards.Count == 0 && FullAd == null) return Fail("getgoodiesdetail");
				string x = E("adinterval", 3);
				if (Goodies.Count > 0)
					x += N("goodies", E("goodiesinfo", "Install and earn points") + string.Concat(Goodies.Select(g =>
						T("goodie", E("imgurl", g.ImgUrl) + E("appurl", g.AppUrl) + E("name", g.Name) + E("gaid", g.GaId), "adid", g.AdId, "adtype", g.AdType))));
				if (Banners.Count > 0)
					x += T("banners", string.Concat(Banners.Select(b => N("banner", E("imgurl", b.ImgUrl) + E("url", b.Url) + E("name", b.Name) + E("gaid", b.GaId)))), "refresh", 30);
				if (rewards.Count > 0)
					x += N("rewards", string.Concat(rewards.Select(r => T("reward", E("ptext", r.Text), "adid", r.AdId, "points", r.Points))));
				if (FullAd != null)
					x += N("fullads", T("fullad", E("adimgurl", FullAd.ImgUrl) + E("appurl", FullAd.AppUrl) + E("name", FullAd.Name) + E("gaid", FullAd.GaId), "adid", FullAd.AdId));
				return Ok("getgoodiesdetail", x);
			});
			// adid: the acknowledged ad ids, each followed by "|"; their rewards are not offered again.
			On("goodieack", f =>
			{
				string uid = string.IsNullOrEmpty(f["userid"]) ? "0" : f["userid"], ids = Req(f, "adid");
				string[] acked = ids.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				Rewards.RemoveAll(r => r.UserId == uid && acked.Contains(r.AdId));
				return Ok("goodieack", E("adid", ids));
			});
		}
	}
}
