// Stand-in for the game's PHP server (not game code): the in-memory records the server stand-in keeps.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class User
	{
		public int Id;
		public string Email, FbId, Password, Name, Store;
		public int Points;
		public bool PointsSet, Verified;
		public HashSet<int> Buddies = new HashSet<int>();
		public string[] Achievements;             // oldFameShame, newFame, newShame
		public string GocData, GocPowerups, GocStats;
		public HashSet<string> Devices = new HashSet<string>();
		public int GangId;
		public DateTime NextOffer, BlockedUntil;
		public Dictionary<int, DateTime> Unlocked = new Dictionary<int, DateTime>();
		public Dictionary<string, string> Canvas = new Dictionary<string, string>();   // facebook-canvas match record
		public List<Dictionary<string, string>> GameOvers = new List<Dictionary<string, string>>();   // canvas GameOver reports, as sent
	}

	public class Challenge
	{
		public int Id, From, To, Runs, Overs, Reward, ChallengerTeam, OpponentTeam;
		public string Mode, Type, Comment, Result = "new";   // Result: "new", or won/lost/tied as the opponent played it
		public DateTime Sent, Played;
		public HashSet<int> HiddenBy = new HashSet<int>();
	}

	public class Message
	{
		public int Id, UserId;
		public string Name, Text;
		public DateTime Time;
		public HashSet<int> Reporters = new HashSet<int>();
	}

	public class Share
	{
		public int Id, From, To, Amount;
		public bool Accepted;
	}

	public class PointRequest
	{
		public int Id, From, To;   // From asks To for points
		public bool Done;
	}

	public class GangInvite
	{
		public int Id, From, To;
		public bool Done;
	}

	public class Campaign
	{
		public int Id;
		public DateTime Start;
		public int Duration;   // seconds
		// One entry a campaign challenge; keys are the client's ChallengeDetail field names.
		public List<Dictionary<string, string>> Challenges = new List<Dictionary<string, string>>();
	}

	public class Goodie { public string AdId, AdType, ImgUrl, AppUrl, Name, GaId; }
	public class Banner { public string ImgUrl, Url, Name, GaId; }
	public class FullAd { public string AdId, ImgUrl, AppUrl, Name, GaId; }
	public class GroundAd { public string Kind, ImgUrl; public int Id; }   // Kind: boundaryads, behindstumpads or outfieldads
	public class Reward { public string UserId, AdId, Text; public int Points; }   // UserId "0": devices not logged in
}
