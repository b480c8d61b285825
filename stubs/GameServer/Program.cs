// Stand-in for the game's PHP server (not game code): `dotnet run --project stubs/GameServer [URL]`.
// URL defaults to the setting GAME_SERVER_URL, else http://127.0.0.1:8089/. The content is read from content.xml
// beside the program, or the file the setting GAME_SERVER_CONTENT names (Content.cs). Ctrl+C stops it.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string url = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(url)) url = "http://127.0.0.1:8089/";
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.IsLoopback)
			{
				Console.Error.WriteLine("GameServer: the address must be on 127.0.0.1: " + url);
				return 1;
			}
			Server server = new Server(url);
			server.Load();
			server.Start();
			Console.WriteLine("Game server stand-in listening on " + server.Url + " (Ctrl+C stops it)");
			ManualResetEvent done = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
			done.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
