// Stand-in for the game's PHP server (not game code): accounts, pictures, devices and the per-user data blobs.
using System;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterAccount()
		{
			// 1: the address is registered (ask for the password), 0: unknown (register)
			On("emailvalidate", f => St("emailvalidate", ByEmail(Req(f, "email")) != null ? 1 : 0));
			On("emailregister", f =>
			{
				string email = Req(f, "email").Trim();
				if (ByEmail(email) != null) return Fail("register");
				User u = new User { Id = NewId(), Email = email, Name = Req(f, "username"), Password = Req(f, "password"), Store = f["store"] };
				Users.Add(u);
				return Ok("register", E("userid", u.Id));
			}, "register");
			On("emaillogin", f =>
			{
				User u = ByEmail(Req(f, "email"));
				if (u == null || u.Password != Req(f, "password")) return Fail("login");
				return Ok("login", E("userid", u.Id) + E("username", u.Name) + E("email", u.Email) + E("image", Pic(u)));
			}, "login");
			// 1: "a new password has been sent" (there is no mail here; the password stays), 2: unknown address
			On("forgot", f => St("forgot", ByEmail(Req(f, "email")) != null ? 1 : 2), null, St("forgot", 2));
			On("facebookregister", f =>
			{
				string fb = Req(f, "fbuserid");
				User u = Users.FirstOrDefault(x => x.FbId == fb);
				if (u == null) Users.Add(u = new User { Id = NewId(), FbId = fb, Name = Req(f, "username"), Store = f["store"], Verified = true });
				int k = Key();
				return Ok("register", E("userid", u.Id) + E("username", u.Name) + E("pic", Pic(u))
					+ E("basept", u.Points) + E("baseenpt", Enc(u.Points, k)) + E("enkey", k));
			}, "register", NoRoot);
			// No mail to click here: asking to verify an address verifies it. 2: the address belongs to someone else.
			On("verifyemail", f =>
			{
				User u = U(f, "userid");
				string email = Req(f, "email").Trim();
				User other = ByEmail(email);
				if (other != null && other != u) return St("verifyemail", 2);
				u.Email = email;
				u.Verified = true;
				return Ok("verifyemail");
			});
			// 1: saved, 2: old password wrong
			On("savechanges", f =>
			{
				User u = U(f, "userid");
				string name = Req(f, "username"), np = f["newpassword"];
				if (!string.IsNullOrEmpty(np))
				{
					if (u.Password != f["oldpassword"]) return St("savechanges", 2);
					u.Password = np;
				}
				u.Name = name;
				return Ok("savechanges");
			});
			// uid is the user id for email users and the Facebook id for Facebook users
			On("uploadimage", f =>
			{
				string uid = Req(f, "uid");
				User u = Find(uid) ?? Users.FirstOrDefault(x => x.FbId == uid);
				if (u == null || f.File == null || f.File.Length == 0) throw new Bad("no user or image");
				images[u.Id + ".png"] = f.File;
				return Ok("uploadimage", E("picpath", Pic(u)));
			});
			On("registerdevice", f => { Req(f, "registerid"); return Ok("registerdevice"); });
			On("registeruserdevice", f => { U(f, "userid").Devices.Add(Req(f, "registerid")); return Ok("registeruserdevice"); });
			On("unregisteruserdevice", f => { U(f, "userid").Devices.Remove(f["registerid"] ?? ""); return Ok("unregisteruserdevice"); });
			On("checkinternet", f => Ok("checkinternet"));
			On("getcontestuser", f => Ok("getcontestuser", E("contestuserid", U(f, "userid").Id)));

			// Gang-of-Cricket blobs: olduser uploads them, gangofcricket gives them back (status 0 until uploaded).
			On("olduser", f =>
			{
				User u = U(f, "userid");
				u.GocData = f["data"] ?? "";
				u.GocPowerups = f["powerups"] ?? "";
				u.GocStats = f["statistics"] ?? "";
				return Ok("olduser");
			});
			On("gangofcricket", f =>
			{
				User u = U(f, "userid");
				if (u.GocData == null) return Fail("gangofcricket");
				Campaign c = Current();
				string ms = c == null ? "" : string.Concat(c.Challenges.Select(d =>
					T("mstat", "", "stat", MissionsDone.Contains(u.Id + "|" + d["challengeID"]) ? 1 : 0, "id", d["challengeID"])));
				return Ok("gangofcricket", E("powerups", u.GocPowerups) + E("statistics", u.GocStats) + E("data", u.GocData) + N("mission", ms));
			});
			// Mission state, kept under the id sent (MissionControl.cloudUIDString or the user id).
			On("setmissiondetails", f => { MissionStates[Req(f, "userid")] = f["mc"] ?? ""; return Ok("setmissiondetails"); });
			On("getmissiondetails", f => { string mc; MissionStates.TryGetValue(Req(f, "userid"), out mc); return N("getmissiondetails", E("mc", mc) + E("status", 1)); },
				null, N("getmissiondetails", E("mc", "") + E("status", 0)));

			// Achievement counters: offlineAchievements adds the sent counters index by index; achievements returns them
			// (empty strings until the first upload, which makes the client upload).
			On("offlineAchievements", f =>
			{
				User u = U(f, "userid");
				string[] names = { "oldFameShame", "newFame", "newShame" };
				int[] lengths = { 27, 19, 5 };
				u.Achievements = u.Achievements ?? new string[3];
				for (int i = 0; i < 3; i++) u.Achievements[i] = AddCounters(u.Achievements[i], f[names[i]], lengths[i]);
				return Ok("offlineAchievements");
			});
			On("achievements", f =>
			{
				string[] a = U(f, "userid").Achievements ?? new[] { "", "", "" };
				return N("achievements", E("oldFameShame", a[0]) + E("newFame", a[1]) + E("newShame", a[2]));
			}, null, N("achievements", E("oldFameShame", "") + E("newFame", "") + E("newShame", "")));
		}

		static string AddCounters(string have, string add, int length)
		{
			int[] a = Counters(have), b = Counters(add);
			int n = Math.Max(Math.Max(a.Length, b.Length), length);
			return string.Join("|", Enumerable.Range(0, n).Select(i => (i < a.Length ? a[i] : 0) + (i < b.Length ? b[i] : 0)));
		}

		static int[] Counters(string s)
		{
			if (string.IsNullOrEmpty(s)) return new int[0];
			return s.Split('|').Select(x => { int v; return int.TryParse(x, out v) ? v : 0; }).ToArray();
		}
	}
}
