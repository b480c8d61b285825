// Stand-in for the Facebook SDK for Unity (Facebook.Unity): no network; one local user (settings FB_USER_ID, FB_USER_NAME) whose friends are the
// ids in FB_FRIEND_IDS (comma-separated, default none).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }

	class Result : ILoginResult, IGraphResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		// The game parses ToString() as the reply's JSON.
		public override string ToString() => RawResult ?? "";
	}

	public sealed class FB
	{
		static bool? failNext;
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		static string UserId => Environment.GetEnvironmentVariable("FB_USER_ID") ?? "100000000000001";
		static string UserName => Environment.GetEnvironmentVariable("FB_USER_NAME") ?? "Local Player";
		static string[] FriendIds => (Environment.GetEnvironmentVariable("FB_FRIEND_IDS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

		// Test hook: the next login is cancelled (true) or fails with an error (false).
		public static void FailNextLogin(bool cancelled) { failNext = cancelled; }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			var r = new Result();
			if (failNext == true) r.Cancelled = true;
			else if (failNext == false) r.Error = "Login failed";
			else
			{
				IsLoggedIn = true;
				r.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { ["user_id"] = UserId, ["granted_permissions"] = permissions });
			}
			failNext = null;
			Debug.Log("[Facebook] login: " + (IsLoggedIn ? UserName : r.Cancelled ? "cancelled" : r.Error));
			callback?.Invoke(r);
		}

		public static void LogOut() { IsLoggedIn = false; }

		// Answers /me (or /<user id>) with the asked fields: id, name, first_name, last_name, friends (their ids only).
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			var r = new Result();
			string[] parts = query.TrimStart('/').Split('?', 2);
			if (!IsLoggedIn) r.Error = "An active access token must be used to query information about the current user.";
			else if (parts[0] != "me" && parts[0] != UserId) r.Error = "Unsupported get request.";
			else
			{
				var reply = new Dictionary<string, object>();
				string fields = parts.Length > 1 && parts[1].StartsWith("fields=") ? parts[1].Substring(7) : "id,name";
				int depth = 0, start = 0;
				for (int i = 0; i <= fields.Length && r.Error == null; i++)
				{
					if (i < fields.Length && fields[i] == '(') depth++;
					else if (i < fields.Length && fields[i] == ')') depth--;
					else if (i == fields.Length || (fields[i] == ',' && depth == 0))
					{
						string f = fields.Substring(start, i - start).Split('.', '(')[0];
						start = i + 1;
						string[] names = UserName.Split(' ', 2);
						object v = f switch
						{
							"id" => UserId,
							"name" => UserName,
							"first_name" => names[0],
							"last_name" => names.Length > 1 ? names[1] : "",
							"friends" => new Dictionary<string, object> { ["data"] = FriendIds.Select(id => new Dictionary<string, string> { ["id"] = id }).ToArray(),
								["summary"] = new Dictionary<string, int> { ["total_count"] = FriendIds.Length } },
							_ => null
						};
						if (v == null) r.Error = "(#100) Tried accessing nonexisting field (" + f + ")";
						else reply[f] = v;
					}
				}
				if (r.Error == null) r.RawResult = JsonSerializer.Serialize(reply);
			}
			callback?.Invoke(r);
		}
	}
}
