// Stand-in for the game's PHP server (not game code): the points balance, pro features bought with points, and
// points shared between buddies. Every point value in a reply goes with its encrypted copy and key.
using System;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterPoints()
		{
			// The first sync (unsyncpts) sets a balance the server never had; later ones add earned - spent.
			On("pointsync", f =>
			{
				User u = U(f, "userid");
				int earned = Points(f, "earned", "enearned", "ekeyvalue"), spent = Points(f, "spent", "enspent", "skeyvalue");
				if (f["unsyncpts"] != null && !u.PointsSet) u.Points = Points(f, "unsyncpts", "enunsyncpts", "eunkeyvalue");
				u.PointsSet = true;
				u.Points = Math.Max(0, u.Points + earned - spent);
				int k = Key();
				return Ok("pointsync", E("points", u.Points) + E("epoints", Enc(u.Points, k)) + E("keyvalue", k) + E("initsync", 1));
			});
			On("FeatureVsPoints", f =>
			{
				User u = U(f, "UserId");
				string products = string.Concat(ProductPrice.Select((price, i) =>
				{
					int left = Left(u, i), k = Key();
					return T("product", Esc(Enc(left, k)), "price", price, "validity", ProductValidity[i], "remainingTime", left, "ekey", k);
				}));
				return T("Response", products + T("Discount", "", "status", 0), "action", "FeatureVsPoints");
			}, null, NoRoot);
			// Status -1: not enough points. earned/spent are counted for the check but left for the next pointsync,
			// which the client sends again (it doesn't reset them here).
			On("PurchasingProduct", f =>
			{
				User u = U(f, "UserId");
				int p = Int(f, "Product");
				if (p < 0 || p >= ProductPrice.Length) throw new Bad("product");
				int pending = Points(f, "earned", "enearned", "ekeyvalue") - Points(f, "spent", "enspent", "skeyvalue");
				string status = "-1", product = "";
				if (u.Points + pending >= ProductPrice[p])
				{
					u.Points -= ProductPrice[p];
					DateTime from = u.Unlocked.ContainsKey(p) && u.Unlocked[p] > DateTime.UtcNow ? u.Unlocked[p] : DateTime.UtcNow;
					u.Unlocked[p] = from.AddSeconds(ProductValidity[p]);
					int left = Left(u, p), pk = Key();
					status = "1";
					product = T("Product", Esc(Enc(left, pk)), "id", p, "ekey", pk, "remainingTime", left);
				}
				int rem = Math.Max(0, u.Points + pending), k = Key();
				return T("Response", E("Status", status) + E("RemainingPoints", rem) + E("enpoint", Enc(rem, k)) + E("ekeyvalue", k) + product, "action", "PurchasingProduct");
			}, null, "<Response action=\"\"></Response>");

			// Sharing: a share waits until the receiver accepts it (offeraccept); a request waits for a share with its reqid.
			On("requestnotices", f =>
			{
				User u = U(f, "uid");
				int k = Key();
				return Ok("requestnotices", E("timetillnextoffer", Math.Max(0, Secs(u.NextOffer))) + E("mycurrentpoints", u.Points) + E("ePoints", Enc(u.Points, k)) + E("ekey", k)
					+ E("pointsgot", Shares.Count(s => s.To == u.Id && !s.Accepted)) + E("pointsasked", PointRequests.Count(r => r.To == u.Id && !r.Done)));
			}, null, NoRoot);
			// 0: refused (a share to that buddy is still waiting, or not enough points)
			On("sharepoints", f =>
			{
				User u = U(f, "senderid"), to = U(f, "recieverid");
				int amt = Int(f, "amt");
				if (to == u || amt <= 0 || amt > ShareLimit || amt > u.Points || Shares.Any(s => s.From == u.Id && s.To == to.Id && !s.Accepted))
					return Fail("sharepoints");
				u.Points -= amt;
				Shares.Add(new Share { Id = NewId(), From = u.Id, To = to.Id, Amount = amt });
				foreach (PointRequest r in PointRequests.Where(r => r.Id.ToString() == f["reqid"] && r.To == u.Id)) r.Done = true;
				int k = Key();
				return Ok("sharepoints", E("mycurrentpoints", u.Points) + E("ePoints", Enc(u.Points, k)) + E("ekey", k));
			});
			// 2: can't be placed (a request to that buddy is still open)
			On("requestpoints", f =>
			{
				User u = U(f, "senderid"), to = U(f, "recieverid");
				if (to == u || PointRequests.Any(r => r.From == u.Id && r.To == to.Id && !r.Done)) return St("requestpoints", 2);
				PointRequests.Add(new PointRequest { Id = NewId(), From = u.Id, To = to.Id });
				return Ok("requestpoints");
			}, null, St("requestpoints", 2));
			On("getrequests", f =>
			{
				User u = U(f, "uid");
				string list = string.Concat(PointRequests.Where(r => r.To == u.Id && !r.Done).Select(r => T("sender", "", "username", Name(r.From), "uid", r.From, "reqID", r.Id)));
				return Ok("getrequests", list.Length > 0 ? N("requests", list) : "");
			});
			On("getpoints", f =>
			{
				User u = U(f, "userid");
				string list = string.Concat(Shares.Where(s => s.To == u.Id && !s.Accepted).Select(s => T("sender", "", "username", Name(s.From), "uid", s.From, "shareID", s.Id, "amount", s.Amount)));
				return Ok("getpoints", list.Length > 0 ? N("shares", list) : "");
			});
			// root "offer"; 2: refused (the offer countdown is running, or none of the ids is waiting)
			On("offeraccept", f =>
			{
				User u = U(f, "userid");
				var ids = Req(f, "ids").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				var got = Shares.Where(s => s.To == u.Id && !s.Accepted && ids.Contains(s.Id.ToString())).ToList();
				if (got.Count == 0 || Secs(u.NextOffer) > 0) return St("offer", 2);
				foreach (Share s in got) { s.Accepted = true; u.Points += s.Amount; }
				u.NextOffer = DateTime.UtcNow.AddSeconds(OfferCooldown);
				int k = Key();
				return Ok("offer", E("mycurrentpoints", u.Points) + E("ePoints", Enc(u.Points, k)) + E("ekey", k) + E("timetillnextoffer", OfferCooldown));
			}, null, St("offer", 2));
			On("getalltransactions", f =>
			{
				User u = U(f, "uid");
				var mine = Shares.Where(s => s.Accepted && (s.From == u.Id || s.To == u.Id)).ToList();
				string log = string.Concat(mine.Select(s => T("log", "", "username", Name(s.From == u.Id ? s.To : s.From),
					"amtsent", s.From == u.Id ? s.Amount : 0, "amtgot", s.To == u.Id ? s.Amount : 0)));
				return Ok("getalltransactions", (log.Length > 0 ? N("transactions", log) : "")
					+ E("pointsgiven", mine.Where(s => s.From == u.Id).Sum(s => s.Amount)) + E("pointstaken", mine.Where(s => s.To == u.Id).Sum(s => s.Amount)));
			});
			On("shareachievements", f => { User u = U(f, "userid"); return N("shareachievements", E("points", Shares.Where(s => s.From == u.Id).Sum(s => s.Amount))); }, null, NoRoot);
		}

		// Seconds left on an unlocked product, -1 when it isn't unlocked.
		static int Left(User u, int product)
		{
			DateTime until;
			if (!u.Unlocked.TryGetValue(product, out until)) return -1;
			long s = Secs(until);
			return s > 0 ? (int)s : -1;
		}

		string Name(int id) { User u = ById(id); return u == null ? "" : u.Name; }
	}
}
