// Stand-in for the game's PHP server (not game code): a plain HttpListener on 127.0.0.1 that answers every
// `action` the game posts with the XML reply the client's parser reads, built from the
// request's fields and an in-memory store. Point values travel encrypted with the game's own Encryption class.
// Nothing here says a user has paid. POSTs are dispatched by their `action` field whatever the path; GETs by path:
// `img/...` images (uploaded or a blank PNG), `*version*`/`*free.xml`/`*paid.xml` the app-version XML, anything
// with `share` or `variables` the shout-board settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
	public partial class Server
	{
		class Bad : Exception { public Bad(string m) : base(m) { } }

		// A request's form fields (the last of a repeated field wins, as in PHP) and the uploaded file.
		public class Form
		{
			public Dictionary<string, string> Fields = new Dictionary<string, string>();
			public byte[] File;
			public string this[string k] { get { string v; return Fields.TryGetValue(k, out v) ? v : null; } }
		}

		const string NoRoot = "<error><status>0</status></error>";   // a reply without the root the parser looks for
		static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

		public string Url { get; private set; }
		public int Version;                         // app-version XML; the app is 67 (LoadPlayerPrefs.cs:531)
		public string Description = "", UpdateUrl = "";   // with it: what the update brings ('|' between points), its link
		public int ChatRefreshTime = 30, ShareLimit = 5000, OfferCooldown = 0, ChallengeLifetime = 7 * 86400;
		public int[] ProductPrice = { 2000, 3000, 4000, 5000, 6000, 10000, 10000, 10000 };
		public int[] ProductValidity = { 604800, 604800, 604800, 604800, 604800, 604800, 604800, 604800 };
		// The store, in memory only; change it under lock (Gate) while the server runs.
		public List<Goodie> Goodies = new List<Goodie>();
		public List<Banner> Banners = new List<Banner>();
		public List<Reward> Rewards = new List<Reward>();
		public FullAd FullAd;
		public List<User> Users = new List<User>();
		public List<Challenge> Challenges = new List<Challenge>();
		public List<Message> Messages = new List<Message>();
		public List<Share> Shares = new List<Share>();
		public List<PointRequest> PointRequests = new List<PointRequest>();
		public List<GangInvite> GangInvites = new List<GangInvite>();
		public List<Campaign> Campaigns = new List<Campaign>();
		public Dictionary<string, string> MissionStates = new Dictionary<string, string>();
		public HashSet<string> MissionsDone = new HashSet<string>();   // "userid|challengeID"
		public readonly object Gate = new object();

		readonly Dictionary<string, Func<Form, string>> actions = new Dictionary<string, Func<Form, string>>();
		readonly Dictionary<string, string> failures = new Dictionary<string, string>();
		readonly Dictionary<string, byte[]> images = new Dictionary<string, byte[]>();
		readonly Random rnd = new Random();
		HttpListener listener;
		Thread loop;
		int nextId = 1000;

		public Server(string prefix) : this(prefix, 67) { }

		public Server(string prefix, int version)
		{
			Url = prefix.EndsWith("/") ? prefix : prefix + "/";
			Version = version;
			RegisterAccount();
			RegisterChallenges();
			RegisterPoints();
			RegisterSocial();
			RegisterGangs();
			RegisterCanvas();
			Campaigns.Add(DefaultCampaign());
		}

		// action name -> handler; the root of the failure reply (status 0) when the parser's root differs from the
		// action, or the whole failure reply when it isn't "<root><status>0</status></root>".
		void On(string action, Func<Form, string> h, string failRoot = null, string failReply = null)
		{
			actions[action] = h;
			failures[action] = failReply ?? Fail(failRoot ?? action);
		}

		public void Start()
		{
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();
			loop = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
			loop.Start();
		}

		public void Stop()
		{
			if (listener == null) return;
			try { listener.Stop(); listener.Close(); } catch (Exception) { }
			listener = null;
		}

		void Loop()
		{
			HttpListener l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); } catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			byte[] body;
			string type = "text/xml; charset=utf-8";
			int code = 200;
			try
			{
				HttpListenerRequest req = ctx.Request;
				if (req.HttpMethod == "POST")
				{
					Form f = ReadForm(req);
					body = Encoding.UTF8.GetBytes(Answer(f));
				}
				else
				{
					string path = req.Url.AbsolutePath.ToLowerInvariant();
					string xml = null;
					body = null;
					int i = path.IndexOf("img/");
					if (i >= 0)
					{
						lock (Gate) images.TryGetValue(path.Substring(i + 4), out body);
						body = body ?? BlankPng;
						type = "image/png";
					}
					else if (path.Contains("version") || path.EndsWith("free.xml") || path.EndsWith("paid.xml"))
						xml = N("wcc", E("version", Version) + E("description", Description) + E("link", UpdateUrl));
					else if (path.Contains("share") || path.Contains("variables"))
						xml = N("WCCVariables", E("ChatRefreshTime", ChatRefreshTime) + E("ShareLimit", ShareLimit));
					if (xml != null) body = Encoding.UTF8.GetBytes(xml);
					if (body == null) { code = 404; body = Encoding.UTF8.GetBytes(NoRoot); }
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: " + e.Message);
				body = Encoding.UTF8.GetBytes(NoRoot);
			}
			try
			{
				ctx.Response.StatusCode = code;
				ctx.Response.ContentType = type;
				ctx.Response.ContentLength64 = body.Length;
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
			catch (Exception) { }
		}

		// The reply to one posted form; usable without HTTP.
		public string Answer(Form f)
		{
			string action = f["action"] ?? "";
			Func<Form, string> h;
			if (!actions.TryGetValue(action, out h)) return NoRoot;
			lock (Gate)
			{
				try { return h(f); }
				catch (Exception e)
				{
					if (!(e is Bad)) Console.Error.WriteLine("GameServer: " + action + ": " + e);
					return failures[action];
				}
			}
		}

		static Form ReadForm(HttpListenerRequest req)
		{
			byte[] data;
			using (MemoryStream m = new MemoryStream()) { req.InputStream.CopyTo(m); data = m.ToArray(); }
			Form f = new Form();
			string ct = req.ContentType ?? "";
			int b = ct.IndexOf("boundary=");
			if (ct.StartsWith("multipart/form-data") && b >= 0) ReadMultipart(f, data, ct.Substring(b + 9).Trim('"'));
			else
				foreach (string pair in Encoding.UTF8.GetString(data).Split('&'))
				{
					if (pair.Length == 0) continue;
					int eq = pair.IndexOf('=');
					string k = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
					f.Fields[k] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
				}
			return f;
		}

		static void ReadMultipart(Form f, byte[] data, string boundary)
		{
			Encoding latin = Encoding.Latin1;   // one char a byte, so file bytes survive the split
			string all = latin.GetString(data);
			foreach (string part in all.Split(new[] { "--" + boundary }, StringSplitOptions.None))
			{
				int head = part.IndexOf("\r\n\r\n");
				if (head < 0) continue;
				string headers = part.Substring(0, head), content = part.Substring(head + 4);
				if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
				string name = Attr(headers, "name");
				if (name == null) continue;
				if (Attr(headers, "filename") != null) f.File = latin.GetBytes(content);
				else f.Fields[name] = Encoding.UTF8.GetString(latin.GetBytes(content));
			}
		}

		// A Content-Disposition parameter, quoted or not.
		static string Attr(string headers, string key)
		{
			Match m = Regex.Match(headers, "[;\\s]" + key + "=(?:\"([^\"]*)\"|([^;\\r\\n]*))");
			return !m.Success ? null : m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value.Trim();
		}

		// ---- XML envelope: leaf text and attribute values escaped; no self-closing "<x/>" (the parser would misread it).
		static string Esc(object v)
		{
			return ("" + v).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
		}
		static string E(string tag, object text) { return "<" + tag + ">" + Esc(text) + "</" + tag + ">"; }
		static string N(string tag, string inner) { return "<" + tag + ">" + inner + "</" + tag + ">"; }
		static string T(string tag, string inner, params object[] attrs)
		{
			StringBuilder sb = new StringBuilder("<" + tag);
			for (int i = 0; i + 1 < attrs.Length; i += 2) sb.Append(' ').Append(attrs[i]).Append("=\"").Append(Esc(attrs[i + 1])).Append('"');
			return sb.Append('>').Append(inner).Append("</").Append(tag).Append('>').ToString();
		}
		static string Ok(string root, string inner = "") { return N(root, E("status", 1) + inner); }
		static string St(string root, int status) { return N(root, E("status", status)); }
		static string Fail(string root) { return St(root, 0); }

		// ---- input helpers: any miss throws Bad, which becomes the action's failure reply
		static string Req(Form f, string k)
		{
			string v = f[k];
			if (string.IsNullOrEmpty(v)) throw new Bad("missing " + k);
			return v;
		}
		static int Int(Form f, string k)
		{
			int v;
			if (!int.TryParse(Req(f, k).Trim(), out v)) throw new Bad("bad " + k);
			return v;
		}
		static int IntOr(Form f, string k, int d) { int v; return int.TryParse(f[k], out v) ? v : d; }

		User Find(string id)
		{
			int n;
			return int.TryParse(id, out n) ? ById(n) : null;
		}
		User ById(int id) { return Users.FirstOrDefault(u => u.Id == id); }
		User U(Form f, string k)
		{
			User u = Find(Req(f, k));
			if (u == null) throw new Bad("unknown user");
			return u;
		}
		User ByEmail(string email)
		{
			return email == null ? null : Users.FirstOrDefault(u => string.Equals(u.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));
		}
		string Pic(User u) { return u == null ? "" : Url + "img/" + u.Id + ".png"; }
		int NewId() { return ++nextId; }
		int Key() { return rnd.Next(1, 11); }
		static string Enc(int v, int k) { return Encryption.encryptPointsSystem(v, k); }
		// A point value sent with its encrypted copy and key; they must agree.
		static int Points(Form f, string plain, string enc, string key)
		{
			int v = Int(f, plain);
			string d = Encryption.decryptPointsSystem(Req(f, enc), Int(f, key));
			if (d == null || d.Trim() != v.ToString()) throw new Bad("encrypted " + plain + " disagrees");
			return v;
		}
		static long Secs(DateTime t) { return (long)(t - DateTime.UtcNow).TotalSeconds; }

		public void SetImage(string name, byte[] png) { lock (Gate) images[name.ToLowerInvariant()] = png; }
	}
}
