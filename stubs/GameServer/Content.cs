// Stand-in for the game's PHP server (not game code): the content its operator edits (app version, ground-ad type,
// goodies, banners, rewards, full-screen ad, stadium ads), read from one XML data file: content.xml beside the
// program, or the file the setting GAME_SERVER_CONTENT names. Root attributes set the server's fields of the same
// name, each element one entry; a field ending in "Url" is taken relative to the server's own address.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace GameServer
{
	public partial class Server
	{
		public static string ContentFile
		{
			get
			{
				string f = Environment.GetEnvironmentVariable("GAME_SERVER_CONTENT");
				return string.IsNullOrEmpty(f) ? Path.Combine(AppContext.BaseDirectory, "content.xml") : f;
			}
		}

		public void Load()
		{
			XElement root = XElement.Load(ContentFile);
			lock (Gate)
			{
				Set(this, root);
				Goodies = root.Elements("goodie").Select(e => Set(new Goodie(), e)).ToList();
				Banners = root.Elements("banner").Select(e => Set(new Banner(), e)).ToList();
				Rewards = root.Elements("reward").Select(e => Set(new Reward(), e)).ToList();
				GroundAds = root.Elements("groundAd").Select(e => Set(new GroundAd(), e)).ToList();
				FullAd = root.Elements("fullAd").Select(e => Set(new FullAd(), e)).FirstOrDefault();
			}
		}

		T Set<T>(T o, XElement e)
		{
			foreach (XAttribute a in e.Attributes())
			{
				FieldInfo f = typeof(T).GetField(a.Name.LocalName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (f == null) throw new InvalidDataException(ContentFile + ": " + e.Name + " has no " + a.Name);
				f.SetValue(o, f.FieldType == typeof(int) ? int.Parse(a.Value) : f.Name.EndsWith("Url") ? new Uri(new Uri(Url), a.Value).ToString() : a.Value);
			}
			return o;
		}
	}
}
