/*
 * Connects the game to the hosting web page and to a PHP server. On start-up it reads launch
 * parameters from a URL-like string into CONTROLLER's static fields. Coroutines then POST WWWForm
 * requests to CONTROLLER.PHPBaseURL and pass successful replies to XMLReader parsers. The one
 * instance is kept in a static field and given to XMLReader, and it survives scene loads, so later
 * scenes can start coroutines on it. Every request appends a tagged copy of the reply or error to
 * CONTROLLER.PHPData, and Application.ExternalCall reaches JavaScript functions on the page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Meant to live on one persistent game object; Awake registers it and marks it to survive scene
/// changes.
/// </summary>
public class PHPIntegrator : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake with no duplicate check, so the most recently woken instance wins.
	/// </summary>
	public static PHPIntegrator instance;
	
	/// <summary>
	/// XML text parsed when running in the editor by GetFacebookData and GetNewMatchID; if it is
	/// left unassigned in the inspector, those methods throw in the editor.
	/// </summary>
	public TextAsset tempFBXML;
	
	protected void Awake() {
		instance = this;
		// Hands XMLReader this game object before any request is made, so it is already set when
		// the first reply is parsed.
		XMLReader.PHPHandler = this.gameObject;
		// Keeps this object, its running coroutines and the static instance alive across the scene
		// load that the LoadScene prefab triggers later.
		DontDestroyOnLoad(this.gameObject);
		// Only the facebook store build reads launch parameters; for other stores the CONTROLLER
		// id, match and token fields keep whatever values they already had.
		if(CONTROLLER.STORE == "facebook")
		{	
			// In the editor a fixed test string goes straight to sendunityUrl; in a browser build
			// the page's JavaScript function sendunityUrl is called with no arguments.
			if(Application.isEditor)
				sendunityUrl("https://203.0.113.19/gameserver/unity/unity.php&uid=1000000000&matchid=1142&gametype=2&gamemode=0&token=YOUR_ACCESS_TOKEN");

			else
				Application.ExternalCall("sendunityUrl");
		}
	}
	
	/// <summary>
	/// Starts the coroutine on this persistent behaviour, so the request keeps running through
	/// later scene changes.
	/// </summary>
	public void GetPHPLink() {
		StartCoroutine(GetFacebookData());
	}
	
	/// <summary>
	/// Fills CONTROLLER from the string, then sets fbTesting to true only when the parsed base URL
	/// exactly matches the fixed test base that Awake uses in the editor.
	/// </summary>
	public void sendunityUrl(string basePath) {
		ParseParams(basePath);
		if(CONTROLLER.PHPBaseURL == "https://203.0.113.19/gameserver/unity/unity.php")
			CONTROLLER.fbTesting = true;
		else
			CONTROLLER.fbTesting = false;
	}
	
	/// <summary>
	/// Splits on '&amp;' only, so piece 0 becomes the whole base URL and pieces 1 to 4 must be
	/// name=value pairs in the fixed order uid, matchid, gametype, gamemode. The names are ignored
	/// and only position counts. Fewer than five pieces, a pair without '=', or non-numeric
	/// gametype or gamemode values throw. A value that contains '=' is cut at its first '='.
	/// Example: "B&amp;uid=7&amp;matchid=3&amp;gametype=2&amp;gamemode=0" gives PHPBaseURL "B",
	/// user "7", match "3", game type 2 ("WPL") and mode 0.
	/// </summary>
	private void ParseParams(string param) {		
		// "&"[0] is the char '&', which selects the char-array Split overload.
		string[] param1 = param.Split("&"[0]);
		string[] param3 = null;

		string basepath = param1[0];
		CONTROLLER.PHPBaseURL = basepath;							

		basepath = param1[1];
		param3 = basepath.Split("="[0]);
		CONTROLLER.facebookUserID = param3[1];
	
		basepath = param1[2];
		param3 = basepath.Split("="[0]);
		CONTROLLER.facebookMatchID = param3[1];
	
		
		basepath = param1[3];
		param3 = basepath.Split("="[0]);
		CONTROLLER.faceBookGameType = int.Parse(param3[1]);
		// Maps 1, 2 and 3 to the mode strings used everywhere else; any other number leaves
		// CONTROLLER.gameMode as it was.
		if(CONTROLLER.faceBookGameType == 1)
			CONTROLLER.gameMode = "WCC";
		else if(CONTROLLER.faceBookGameType == 2)
			CONTROLLER.gameMode = "WPL";
		else if(CONTROLLER.faceBookGameType == 3)
			CONTROLLER.gameMode = "FCL";
			
		basepath = param1[4];
		param3 = basepath.Split("="[0]);
		CONTROLLER.faceBookGameMode = int.Parse(param3[1]);
		
		// The token is an optional sixth piece; without it, accessToken keeps its earlier value.
		if(param1.Length >= 6)
		{
			basepath = param1[5];
			param3 = basepath.Split("="[0]);
			CONTROLLER.accessToken = param3[1];
		}

	}  
	
	
	/// <summary>
	/// Resets music, commentary, difficulty, confidence and the facebook flag to defaults before
	/// asking the server for this user's match data with action "Cricket".
	/// </summary>
	public IEnumerator GetFacebookData() {
		CONTROLLER.BGMusicVal = 1;
		CONTROLLER.CommentaryVal = 1;
		CONTROLLER.difficultyMode = "medium";
		CONTROLLER.ConfidenceVal = 0;
		CONTROLLER.FacebookVal = 0;
		WWWForm form = new WWWForm();
		form.AddField("action", "Cricket");
		form.AddField("uid", CONTROLLER.facebookUserID);
		form.AddField("matchid", CONTROLLER.facebookMatchID);
		form.AddField("gametype", CONTROLLER.faceBookGameType);
		form.AddField("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField("token", CONTROLLER.accessToken);

		// In the editor the bundled XML is parsed at once; the real request is still sent
		// afterwards, and a successful reply is parsed a second time.
		if (Application.isEditor)
		{
			XMLReader.FaceBookParseXML(tempFBXML.text);
		}
		
		// Passing a WWWForm makes WWW send a POST.
		WWW download = new WWW(CONTROLLER.PHPBaseURL, form);		
		
		// Suspends the coroutine until the download finishes or fails.
		yield return download;
		
		// A non-empty error string marks failure. PHPData is appended to and never cleared here,
		// so it grows with each call.
		if(!string.IsNullOrEmpty(download.error)) {
			CONTROLLER.PHPData += "action = cricket error\n"+download.error;
			ShowErrorPopup(download.error);
		} else {
			CONTROLLER.PHPData += "action = cricket success\n"+download.text;
			XMLReader.FaceBookParseXML(download.text);
		}
		
	}
	
	/// <summary>
	/// Posts action "ContinueTournament" with difficulty, confidence and overs, behind a loading
	/// page showing "Saving data...". On a network error it calls CallBackToPHP("home") instead of
	/// showing a popup. The loading page made here is not destroyed by this method.
	/// </summary>
	public IEnumerator GetNewMatchID() {
		
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/23_LoadingPage", typeof(GameObject));
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "23_LoadingPage";
		tempGO.transform.localPosition = new Vector3(0,0,1);
		// SendMessage with the default options expects a receiver for UpdateText on the prefab;
		// without one, Unity logs an error.
		tempGO.SendMessage("UpdateText","Saving data...");
		WWWForm form = new WWWForm();
		form.AddField("action", "ContinueTournament");
		form.AddField("uid", CONTROLLER.facebookUserID);
		form.AddField("gametype", CONTROLLER.faceBookGameType);
		form.AddField("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField("difficulty", CONTROLLER.faceBookDifficulty);
		form.AddField("confidence", CONTROLLER.ConfidenceVal);
		form.AddField("overs", CONTROLLER.faceBookOvers);
		form.AddField("token", CONTROLLER.accessToken);
		if (Application.isEditor)
		{
			XMLReader.FaceBookParseXML(tempFBXML.text);
		}
		WWW download = new WWW(CONTROLLER.PHPBaseURL, form);		
		
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			CONTROLLER.PHPData += "action = cricket error\n"+download.error;
			CallBackToPHP("home");
		} else {
			CONTROLLER.PHPData += "action = cricket success\n"+download.text;
			XMLReader.FaceBookParseXML(download.text);
		}
		
	}

	
	
	/// <summary>
	/// The editor skips all profile-image downloads and goes straight to ImageLoaded.
	/// </summary>
	public void FacebookDataReaded() {
		if(Application.isEditor)
			ImageLoaded();
		else
			StartCoroutine(LoadfacebookImages());
	}

	/// <summary>
	/// Downloads one profile picture per player across all teams, one at a time, waiting for each
	/// before the next, so the total time is the sum of all downloads. Each player first gets a
	/// fresh 4x4 ARGB32 texture that LoadImageIntoTexture resizes. Players with an empty or null
	/// URL, or whose download fails, get the Resources texture "Uniform/FBProfile" instead.
	/// </summary>
	private IEnumerator LoadfacebookImages () {
		
		for(int i=0; i<CONTROLLER.TeamList.Length; i++) {
			for(int j=0; j<CONTROLLER.TeamList[i].PlayerList.Length; j++) {
				CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageTexture2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);
				if(CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageUrl != string.Empty && CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageUrl != null) {
					WWW www = new WWW(CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageUrl);
					yield return www;
					// A null or empty error after completion counts as success.
					if(www.isDone && (www.error == null || www.error == string.Empty)) {
						www.LoadImageIntoTexture(CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageTexture2D);
					} else {

						CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageTexture2D = (Texture2D)Resources.Load("Uniform/FBProfile");
					}
				} else {
					CONTROLLER.TeamList[i].PlayerList[j].PlayerProfileImageTexture2D = (Texture2D)Resources.Load("Uniform/FBProfile");
				}
				
			}
		}
		// Runs only after every player of every team has been processed.
		ImageLoaded();
	}

	/// <summary>
	/// faceBookGameMode 3 selects tournament play and restores or starts its state from the fb*
	/// strings; any other mode is a single match with team 0 against team 1. Both paths end by
	/// spawning the LoadScene prefab.
	/// </summary>
	public void ImageLoaded() {

		if(CONTROLLER.faceBookGameMode == 3)
		{
				CONTROLLER.PlayModeSelected = 1;
				// A null or empty stored stage means a new tournament, so stage, wins, group match
				// and league result start from zero.
				if(CONTROLLER.fbTournamentStage == string.Empty || CONTROLLER.fbTournamentStage == null) {
				
					CONTROLLER.TournamentStage = 0;
					CONTROLLER.previousWinCount = 0;
					CONTROLLER.GroupMatchID = 0;
					CONTROLLER.storedLeagueResult = string.Empty;
					
					if(CONTROLLER.gameMode == "WCC") {
						// For WCC the user's team index comes from fbMyTeamLogo; WPL and FCL
						// always start the user at index 0.
						CONTROLLER.myTeamIndex = CONTROLLER.fbMyTeamLogo;
					} else if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL") {
						CONTROLLER.myTeamIndex = 0;
						// The array has a fixed length of 10 and holds 0 to PlayingWPLTeams-1;
						// slots past that stay 0, and PlayingWPLTeams above 10 would throw.
						CONTROLLER.WPLTeamList = new int[10];
						for(int i=0; i<CONTROLLER.PlayingWPLTeams; i++) {
							CONTROLLER.WPLTeamList[i] = i;
						}
						CONTROLLER.WPLPointsTable = new string[CONTROLLER.PlayingWPLTeams];
						for(int i=0;  i<CONTROLLER.PlayingWPLTeams; i++) {
							// Each team starts with six zero counters joined by '&'.
							CONTROLLER.WPLPointsTable[i] = "0&0&0&0&0&0";
						}
					}
					
				} else {					
					
					string[] temp = new string[5];
						
					// fbTournamentPlay is "teamIndex|oversIndex", the same shape SendGameOverData
					// posts as tournamentPlay; the same team index fills both myTeamIndex and
					// WPLMyTeamIndex.
					temp = CONTROLLER.fbTournamentPlay.Split("|"[0]);
					CONTROLLER.myTeamIndex = int.Parse(temp[0]);
					CONTROLLER.WPLMyTeamIndex = int.Parse(temp[0]);
					CONTROLLER.oversSelectedIndex = int.Parse(temp[1]);
					if(CONTROLLER.gameMode == "WCC") {
						
						// WCC stage string is "stage|a|b|c". Stage 0 reads wins, group match id
						// and league result; stages 1 to 3 read my position, opponent position and
						// that round's list. Example: "1|2|5|L" gives stage 1, myTeamPosition 2,
						// oppTeamPosition 5 and QuaterFinalList "L". A stage above 3 sets only
						// TournamentStage.
						temp = CONTROLLER.fbTournamentStage.Split("|"[0]);
						CONTROLLER.TournamentStage = int.Parse(temp[0]);
						if(CONTROLLER.TournamentStage == 0) {
							CONTROLLER.previousWinCount = int.Parse(temp[1]);
							CONTROLLER.GroupMatchID = int.Parse(temp[2]);
							CONTROLLER.storedLeagueResult = temp[3];
						} else if(CONTROLLER.TournamentStage == 1) {
							CONTROLLER.myTeamPosition = int.Parse(temp[1]);
							CONTROLLER.oppTeamPosition = int.Parse(temp[2]);
							CONTROLLER.QuaterFinalList = temp[3];
						} else if(CONTROLLER.TournamentStage == 2) {
							CONTROLLER.myTeamPosition = int.Parse(temp[1]);
							CONTROLLER.oppTeamPosition = int.Parse(temp[2]);
							CONTROLLER.SemiFinalList = temp[3];
						} else if(CONTROLLER.TournamentStage == 3) {
							CONTROLLER.myTeamPosition = int.Parse(temp[1]);
							CONTROLLER.oppTeamPosition = int.Parse(temp[2]);
							CONTROLLER.FinalList = temp[3];
						}
					} else if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL") {
						// For WPL and FCL, stage 0 reads group match id and league result, stage 1
						// rejoins pieces 1 to 3 with '|' into PlayOffMode, and stage 2 takes piece
						// 1 alone.
						temp = CONTROLLER.fbTournamentStage.Split("|"[0]);
						CONTROLLER.TournamentStage = int.Parse(temp[0]);			
						if(CONTROLLER.TournamentStage == 0) {
							CONTROLLER.GroupMatchID = int.Parse(temp[1]);
							CONTROLLER.storedLeagueResult = temp[2];
						} else if(CONTROLLER.TournamentStage == 1) {
							CONTROLLER.PlayOffMode = temp[1];
							CONTROLLER.PlayOffMode += "|"+temp[2];
							CONTROLLER.PlayOffMode += "|"+temp[3];
						} else if(CONTROLLER.TournamentStage == 2) {
							CONTROLLER.PlayOffMode = temp[1];
						}
						
						CONTROLLER.WPLTeamList = new int[10];
						for(int i=0; i<CONTROLLER.PlayingWPLTeams; i++) {
							CONTROLLER.WPLTeamList[i] = i;
						}
						// Only stage 0 fills the table from fbPointTable; at later stages every
						// entry stays null.
						CONTROLLER.WPLPointsTable = new string[CONTROLLER.PlayingWPLTeams];						
						if(CONTROLLER.TournamentStage == 0) {
							// fbPointTable needs at least PlayingWPLTeams '|'-separated entries,
							// or the copy loop throws.
							string[] PointString = CONTROLLER.fbPointTable.Split("|"[0]);
							for(int i=0;  i<CONTROLLER.PlayingWPLTeams; i++) {
								CONTROLLER.WPLPointsTable[i] = PointString[i];	
							}
						}
						
					}
				}
				
}
		else
		{
			CONTROLLER.PlayModeSelected = 0;
			CONTROLLER.myTeamIndex = 0;
			CONTROLLER.opponentTeamIndex = 1;
		}
		
		// Both the tournament and single-match paths end here, handing off to the LoadScene
		// prefab.
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/LoadScene", typeof(GameObject));
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "LoadScene";
		tempGO.transform.localPosition = new Vector3(0,0,1);
	}

	/// <summary>
	/// Posts action "confidenceLevel" with the current confidence and difficulty. In the editor the
	/// Resources text "SettingsReply" first replaces PHPData (assignment, not append) and is parsed
	/// as a reply before the request goes out.
	/// </summary>
	public IEnumerator SaveChallengeSettings() {
		if(Application.isEditor) {
			TextAsset tempTA = (TextAsset)Resources.Load("SettingsReply",typeof(TextAsset));
			CONTROLLER.PHPData = tempTA.text;
			XMLReader.SendSettingsReplyXML(tempTA.text);		
		}
		
		int diffint=0;
		// The same mapping appears in several methods below: "easy" is 0, "medium" is 1, and any
		// other value, including null, is 2.
		if(CONTROLLER.difficultyMode == "easy")
			diffint = 0;
		else if(CONTROLLER.difficultyMode == "medium")
			diffint = 1; 			
		else
			diffint = 2;
		WWWForm form = new WWWForm();

		form.AddField("action", "confidenceLevel");
		form.AddField("uid", CONTROLLER.facebookUserID);
		form.AddField("matchid", CONTROLLER.facebookMatchID);
		form.AddField("gametype", CONTROLLER.faceBookGameType);
		form.AddField("gamemode", CONTROLLER.faceBookGameMode);
		// Match and user ids are posted under both the lower-case names and these camel-case
		// names.
		form.AddField("matchID", CONTROLLER.facebookMatchID);
		form.AddField("userID", CONTROLLER.facebookUserID);
		form.AddField("confidence", CONTROLLER.ConfidenceVal);
		form.AddField("difficulty", diffint);

		WWW download = new WWW(CONTROLLER.PHPBaseURL, form);		
		
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			CONTROLLER.PHPData += "action = confidenceLevel failed\n"+download.error;
			ShowErrorPopup(download.error);
		} else {
			CONTROLLER.PHPData += "action = confidenceLevel success\n"+download.text;
			XMLReader.SendSettingsReplyXML(download.text);
		}
		
	}
	
	/// <summary>
	/// Posts action "AchievementsPosting" for the achievement ID. Whether the server should post to
	/// the user's feed is sent as the string "true" or "false" taken from CONTROLLER.postToFB. The
	/// description, link, caption and picture fields are posted as empty strings.
	/// </summary>
	public IEnumerator PostToFacebook(int ID,string facebookStr,string caption,string picPath,string link) {
		string canFBPost;
		if(CONTROLLER.postToFB) {
			canFBPost = "true";
		} else {
			canFBPost = "false";
		}
		WWWForm form = new WWWForm();
		form.AddField("action", "AchievementsPosting");
		form.AddField("uid", CONTROLLER.facebookUserID);
		form.AddField("matchid", CONTROLLER.facebookMatchID);
		form.AddField("gametype", CONTROLLER.faceBookGameType);
		form.AddField("gamemode", CONTROLLER.faceBookGameMode);
		form.AddField("post", canFBPost);
		form.AddField("AchieveID", ID);
		form.AddField("description", string.Empty);
		form.AddField("link", string.Empty);
		form.AddField("caption", string.Empty);
		form.AddField("picture", string.Empty);

		WWW download = new WWW(CONTROLLER.PHPBaseURL, form);		
		
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			CONTROLLER.PHPData += "action = AchievementsPosting failed\n"+download.error;
			ShowErrorPopup(download.error);
		} else {
			CONTROLLER.PHPData += "action = AchievementsPosting success\n"+download.text;
			XMLReader.ReplyFromPHP("AchievementsPosting",download.text);
		}
	}
	
	/// <summary>
	/// Reports a finished match with action "GameOver". The loading page stays up and
	/// powerUpIntroIsPlaying stays true until the reply arrives. In-match points and caps are
	/// recomputed first, so the posted currentcurrencyPoints and currentcapValue reflect the latest
	/// counters.
	/// </summary>
	public IEnumerator SendGameOverData(string resultStr,string tournamentStage,string WPLPointsTable) {
		CONTROLLER.powerUpIntroIsPlaying = true;
		
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/23_LoadingPage", typeof(GameObject));
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "23_LoadingPage";	
		tempGO.SendMessage("UpdateText","Please wait...");
		tempGO.transform.localPosition = new Vector3(0,0,1);
		
		// Weighted total: RunPoints 40, FourPoints 3, SixPoints 2, WicketPoints 1, no maidens or
		// HOF, WinningPoints 100 and no round entry gives 40+18+16+10+0+0+100+0 = 184.
		CurrencyPoints.inMatchPoints = CurrencyPoints.RunPoints + (CurrencyPoints.FourPoints * 6) + (CurrencyPoints.SixPoints * 8) + (CurrencyPoints.WicketPoints * 10) + (CurrencyPoints.MaidenPoints * 50) + (CurrencyPoints.HOFPoints * 50) + CurrencyPoints.WinningPoints + CurrencyPoints.RoundEntryPoints;	
		// In-match caps are the plain sum of the eight UserStarCaps counters.
		UserStarCaps.inMatchCaps = UserStarCaps.FourAndSixInOver + UserStarCaps.AchievementCaps + UserStarCaps.RestrictingOpponent + UserStarCaps.AllOutOpponent + UserStarCaps.MaxRunsInOver + UserStarCaps.ScoringMoreinBoundaries + UserStarCaps.PartnerShipCaps + UserStarCaps.NextRoundEntryCaps;
		
		int difficultyIndex;
		if(CONTROLLER.difficultyMode == "easy")
			difficultyIndex = 0;
		else if(CONTROLLER.difficultyMode == "medium")
			difficultyIndex = 1; 			
		else
			difficultyIndex = 2;
		
		// Both strings go through CONTROLLER.ReplaceStr with "&" and "$" before posting; the
		// points entries built in ImageLoaded use '&' between their six numbers.
		string tourStage = CONTROLLER.ReplaceStr(tournamentStage,"&","$");
		WPLPointsTable = CONTROLLER.ReplaceStr(WPLPointsTable,"&","$");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "GameOver");
		form.AddField("uid", CONTROLLER.facebookUserID);
		form.AddField("matchid", CONTROLLER.facebookMatchID);
		form.AddField("gametype", CONTROLLER.faceBookGameType);
		form.AddField("gamemode", CONTROLLER.faceBookGameMode);

		form.AddField("gameMode", CONTROLLER.faceBookGameMode);
		form.AddField("matchID", CONTROLLER.facebookMatchID);		
		form.AddField("confidence", CONTROLLER.ConfidenceVal);
		form.AddField("difficulty", difficultyIndex);
		form.AddField("matchResult", resultStr);
		form.AddField("matchStats", CONTROLLER.facebookGameStatus);
		// myTeamIndex and opponentTeamIndex must be valid TeamList indices here, or the request is
		// never sent.
		form.AddField("runsScored", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores);
		form.AddField("ballsFaced", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchBalls);
		form.AddField("wicketsFall", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets);
		form.AddField("sixes", CurrencyPoints.SixPoints);
		form.AddField("fours", CurrencyPoints.FourPoints);
		form.AddField("runsGiven", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores);
		form.AddField("ballsBowled", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchBalls);
		form.AddField("wicketsTaken", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchWickets);
		form.AddField("extrasBowled", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchExtras);
		form.AddField("tournamentStage", tourStage);
		// Sent as "teamIndex|oversIndex", the shape ImageLoaded later parses from
		// fbTournamentPlay.
		form.AddField("tournamentPlay", CONTROLLER.myTeamIndex+"|"+CONTROLLER.oversSelectedIndex);
		form.AddField("tournamentSixes", CONTROLLER.TournamentSixes);
		form.AddField("pointsTable", WPLPointsTable);
		form.AddField("currencyPoints", CONTROLLER.PowerUpPoints);
		// capValue is the stored total plus this match's caps; this method does not fold
		// inMatchCaps into beforeMatchCaps itself.
		form.AddField("capValue", UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps);
		form.AddField("numofwin", AchievementList.NoOfWinInRow);
		form.AddField("numofloss", AchievementList.NoOfLoseInRow);
		form.AddField("difficulty", difficultyIndex);
		form.AddField("currentcapValue", UserStarCaps.inMatchCaps);
		
		// Derived from the mode string rather than faceBookGameType: "WCC" is 1, "WPL" is 2, and
		// anything else, including an unset mode, is 3.
		int _gameType;
		if(CONTROLLER.gameMode == "WCC")		
			_gameType = 1;
		else if(CONTROLLER.gameMode == "WPL")
			_gameType = 2;
		else
			_gameType = 3;

		form.AddField("gameType", _gameType);;
		form.AddField("currentcurrencyPoints", CurrencyPoints.inMatchPoints);
		form.AddField("achievements", CONTROLLER.achievements);
		// Six '|'-separated settings fields in a fixed order; AcceptChallengeDataToPHP reads
		// confidence at position 2 and difficulty at position 5 from CONTROLLER.fbSettings in this
		// same layout.
		form.AddField("settings", CONTROLLER.BGMusicVal+"|"+CONTROLLER.CommentaryVal+"|"+CONTROLLER.ConfidenceVal+"|"+CONTROLLER.canShowReplay+"|"+CONTROLLER.canShowProfiler+"|"+CONTROLLER.difficultyMode);
		form.AddField("tournamentWonCount",CONTROLLER.TournamentWonCount);
		form.AddField("token", CONTROLLER.accessToken);
		WWW download = new WWW(CONTROLLER.PHPBaseURL, form);		
		
		yield return download;

		// Unity's overloaded == makes a loading page already destroyed elsewhere compare equal to
		// null, so it is not destroyed twice.
		if(tempGO != null)
		{
			Destroy(tempGO);
		}

		// Cleared before the reply is handled, so it resets on both success and failure.
		CONTROLLER.powerUpIntroIsPlaying = false;
		
		if(!string.IsNullOrEmpty(download.error)) {
			CONTROLLER.PHPData += "action = GameOver failed\n"+download.error;
			// An error equal to the fixed "Failed downloading" message is logged without a popup;
			// any other error text is shown.
			if(download.error != "Failed downloading https://www.game-server.example/gameserver/app/unity/unity.php" && download.error != "Failed downloading https://www.game-server.example/gameserver/app/unity/unity.php")
		   		ShowErrorPopup(download.error);
		} else {
			CONTROLLER.PHPData += "action = GameOver failed\n"+download.text;
			XMLReader.ReplyFromPHP("GameOver",download.text);
		}
	}
	
	/// <summary>
	/// Posts the same "GameOver" action with all batting and bowling stats as 0 and no loading
	/// page. It does not recompute inMatchPoints or inMatchCaps, so it sends whatever values were
	/// last computed.
	/// </summary>
	public IEnumerator SendAutoGenerateDetails(string resultStr,string tournamentStage,string WPLPointsTable) {
		string tourStage = CONTROLLER.ReplaceStr(tournamentStage,"&","$");
		WPLPointsTable = CONTROLLER.ReplaceStr(WPLPointsTable,"&","$");
		
		int difficultyIndex;
		if(CONTROLLER.difficultyMode == "easy")
			difficultyIndex = 0;
		else if(CONTROLLER.difficultyMode == "medium")
			difficultyIndex = 1; 			
		else
			difficultyIndex = 2;
		
		WWWForm form = new WWWForm();
		form.AddField("action", "GameOver");
		form.AddField("uid", CONTROLLER.facebookUserID);
		form.AddField("matchid", CONTROLLER.facebookMatchID);
		form.AddField("gametype", CONTROLLER.faceBookGameType);
		form.AddField("gamemode", CONTROLLER.faceBookGameMode);

		form.AddField("gameMode", CONTROLLER.faceBookGameMode);
		form.AddField("matchID", CONTROLLER.facebookMatchID);		
		form.AddField("confidence", CONTROLLER.ConfidenceVal);
		form.AddField("difficulty", difficultyIndex);
		form.AddField("matchResult", resultStr);
		form.AddField("matchStats", CONTROLLER.facebookGameStatus);
		form.AddField("runsScored", 0);
		form.AddField("ballsFaced", 0);
		form.AddField("wicketsFall", 0);
		form.AddField("sixes", 0);
		form.AddField("fours", 0);
		form.AddField("runsGiven", 0);
		form.AddField("ballsBowled", 0);
		form.AddField("wicketsTaken", 0);
		form.AddField("extrasBowled", 0);
		form.AddField("tournamentStage", tourStage);
		form.AddField("tournamentPlay", CONTROLLER.myTeamIndex+"|"+CONTROLLER.oversSelectedIndex);
		form.AddField("tournamentSixes", CONTROLLER.TournamentSixes);
		form.AddField("pointsTable", WPLPointsTable);
		form.AddField("currencyPoints", CONTROLLER.PowerUpPoints);
		form.AddField("capValue", UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps);
		form.AddField("numofwin", AchievementList.NoOfWinInRow);
		form.AddField("numofloss", AchievementList.NoOfLoseInRow);
		form.AddField("currentcapValue", UserStarCaps.inMatchCaps);
		
		int _gameType;
		if(CONTROLLER.gameMode == "WCC")		
			_gameType = 1;
		else if(CONTROLLER.gameMode == "WPL")
			_gameType = 2;
		else
			_gameType = 3;

		form.AddField("gameType", _gameType);;

		form.AddField("currentcurrencyPoints", CurrencyPoints.inMatchPoints);
		form.AddField("achievements", CONTROLLER.achievements);
		form.AddField("settings", CONTROLLER.BGMusicVal+"|"+CONTROLLER.CommentaryVal+"|"+CONTROLLER.ConfidenceVal+"|"+CONTROLLER.canShowReplay+"|"+CONTROLLER.canShowProfiler+"|"+CONTROLLER.difficultyMode);
		form.AddField("tournamentWonCount",CONTROLLER.TournamentWonCount);

		form.AddField("token", CONTROLLER.accessToken);
		
		// Runs after the form is built, so the posted capValue uses the old sum. With
		// beforeMatchCaps 10 and inMatchCaps 4, 14 is posted and beforeMatchCaps becomes 14;
		// inMatchCaps is left unchanged here.
		UserStarCaps.beforeMatchCaps = UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps;
		
		WWW download = new WWW(CONTROLLER.PHPBaseURL, form);		
		
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			CONTROLLER.PHPData += "action = GameOver failed\n"+download.error;
			if(download.error != "Failed downloading https://www.game-server.example/gameserver/app/unity/unity.php" && download.error != "Failed downloading https://www.game-server.example/gameserver/app/unity/unity.php")
		   		ShowErrorPopup(download.error);
		} else {
			CONTROLLER.PHPData += "action = GameOver failed\n"+download.text;
			
			XMLReader.ReplyFromPHP("GameOver",download.text);
		}
	}
	
	/// <summary>
	/// Sends a challenge as a "GameOver" post with matchResult "SendChallenge", matchStats 0 and no
	/// tournament or points-table fields, behind a "Saving data..." loading page that this method
	/// does not remove.
	/// </summary>
	public IEnumerator SendChallengeToPHP() {
		
		CurrencyPoints.inMatchPoints = CurrencyPoints.RunPoints + (CurrencyPoints.FourPoints * 6) + (CurrencyPoints.SixPoints * 8) + (CurrencyPoints.WicketPoints * 10) + (CurrencyPoints.MaidenPoints * 50) + (CurrencyPoints.HOFPoints * 50) + CurrencyPoints.WinningPoints + CurrencyPoints.RoundEntryPoints;	
		UserStarCaps.inMatchCaps = UserStarCaps.FourAndSixInOver + UserStarCaps.AchievementCaps + UserStarCaps.RestrictingOpponent + UserStarCaps.AllOutOpponent + UserStarCaps.MaxRunsInOver + UserStarCaps.ScoringMoreinBoundaries + UserStarCaps.PartnerShipCaps + UserStarCaps.NextRoundEntryCaps;
		
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/23_LoadingPage", typeof(GameObject));
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "23_LoadingPage";	
		tempGO.SendMessage("UpdateText","Saving data...");
		tempGO.transform.localPosition = new Vector3(0,0,1);
		
		int difficultyIndex;
		if(CONTROLLER.difficultyMode == "easy")
			difficultyIndex = 0;
		else if(CONTROLLER.difficultyMode == "medium")
			difficultyIndex = 1; 			
		else
			difficultyIndex = 2;
		
		WWWForm form = new WWWForm();
		form.AddField("action", "GameOver");
		form.AddField("uid", CONTROLLER.facebookUserID);
		form.AddField("matchid", CONTROLLER.facebookMatchID);
		form.AddField("gametype", CONTROLLER.faceBookGameType);
		form.AddField("gamemode", CONTROLLER.faceBookGameMode);

		form.AddField("gameMode", CONTROLLER.faceBookGameMode);
		form.AddField("matchID", CONTROLLER.facebookMatchID);		
		form.AddField("confidence", CONTROLLER.ConfidenceVal);
		form.AddField("difficulty", difficultyIndex);
		form.AddField("matchResult", "SendChallenge");
		form.AddField("matchStats", 0);
		
		form.AddField("runsScored", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores);
		form.AddField("ballsFaced", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchBalls);
		form.AddField("wicketsFall", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets);
		form.AddField("sixes", CurrencyPoints.SixPoints);
		form.AddField("fours", CurrencyPoints.FourPoints);
		form.AddField("runsGiven", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores);
		form.AddField("ballsBowled", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchBalls);
		form.AddField("wicketsTaken", CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchWickets);
		form.AddField("extrasBowled", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchExtras);

		form.AddField("currencyPoints", CONTROLLER.PowerUpPoints);
		form.AddField("capValue", UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps);
	    form.AddField("numofwin", AchievementList.NoOfWinInRow);
		form.AddField("numofloss", AchievementList.NoOfLoseInRow);
		form.AddField("currentcapValue", UserStarCaps.inMatchCaps);
		
		int _gameType;
		if(CONTROLLER.gameMode == "WCC")		
			_gameType = 1;
		else if(CONTROLLER.gameMode == "WPL")
			_gameType = 2;
		else
			_gameType = 3;

		form.AddField("gameType", _gameType);;
		form.AddField("currentcurrencyPoints", CurrencyPoints.inMatchPoints);
		form.AddField("achievements", CONTROLLER.achievements);
		form.AddField("settings", CONTROLLER.BGMusicVal+"|"+CONTROLLER.CommentaryVal+"|"+CONTROLLER.ConfidenceVal+"|"+CONTROLLER.canShowReplay+"|"+CONTROLLER.canShowProfiler+"|"+CONTROLLER.difficultyMode);
		form.AddField("tournamentWonCount",CONTROLLER.TournamentWonCount);
		form.AddField("token", CONTROLLER.accessToken);
					
		WWW download = new WWW(CONTROLLER.PHPBaseURL, form);		
		
		yield return download;
		
	if(!string.IsNullOrEmpty(download.error)) {
			CONTROLLER.PHPData += "action = GameOver failed\n"+download.error;
			// Unlike the other GameOver senders, the fixed "Failed downloading" message is not
			// silenced here; it is replaced by a general communication-error text.
			if(download.error != "Failed downloading https://www.game-server.example/gameserver/app/unity/unity.php" && download.error != "Failed downloading https://www.game-server.example/gameserver/app/unity/unity.php") 
		   		ShowErrorPopup(download.error);
			else
				ShowErrorPopup("There seems to be some problem in communication!");
		} else {
			CONTROLLER.PHPData += "action = GameOver failed\n"+download.text;
			XMLReader.SendChallengeReplyXML(download.text);
			
			// Both fields are read after SendChallengeReplyXML has processed the reply. A null
			// fbChallengeFunc also passes this test, because only the empty string is excluded.
			// Status 1 calls the page's "sendChallenge" without a loading page; any other status
			// returns "home" behind one.
			if(CONTROLLER.fbChallengeFunc != string.Empty) {
				if(CONTROLLER.fbChallengeStatus == 1) {
					CallBackToPHP1("sendChallenge");
				} else {
					CallBackToPHP("home");
				}
			}
			
			
		}
		
	}
	
	/// <summary>
	/// Calls the page's JavaScript function ChallengeResult with the match id first and the user id
	/// second.
	/// </summary>
	public void AcceptChallengeToPHP() {
		Application.ExternalCall("ChallengeResult", CONTROLLER.facebookMatchID,CONTROLLER.facebookUserID);
	}
	
	/// <summary>
	/// Posts action "acceptChallengeResult" with the user's batting figures and the target chased.
	/// It then tells the page through AcceptChallengeToPHP, but only after a successful reply.
	/// </summary>
	public IEnumerator AcceptChallengeDataToPHP() {
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/23_LoadingPage", typeof(GameObject));
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "23_LoadingPage";
		tempGO.SendMessage("UpdateText","Saving data...");
		tempGO.transform.localPosition = new Vector3(0,0,1);
		
		CurrencyPoints.inMatchPoints = CurrencyPoints.RunPoints + (CurrencyPoints.FourPoints * 6) + (CurrencyPoints.SixPoints * 8) + (CurrencyPoints.WicketPoints * 10) + (CurrencyPoints.MaidenPoints * 50) + (CurrencyPoints.HOFPoints * 50) + CurrencyPoints.WinningPoints + CurrencyPoints.RoundEntryPoints;	
		UserStarCaps.inMatchCaps = UserStarCaps.FourAndSixInOver + UserStarCaps.AchievementCaps + UserStarCaps.RestrictingOpponent + UserStarCaps.AllOutOpponent + UserStarCaps.MaxRunsInOver + UserStarCaps.ScoringMoreinBoundaries + UserStarCaps.PartnerShipCaps + UserStarCaps.NextRoundEntryCaps;
		
		
		string settings = string.Empty;
		// When fbSettings is set, confidence and difficulty come from its positions 2 and 5 and
		// the other four fields from current values. Example: fbSettings "1|1|3|x|y|easy" with
		// BGMusicVal 0 and CommentaryVal 1 gives "0|1|3|" + replay + "|" + profiler + "|easy".
		// Fewer than six pieces, or a non-integer at position 2, throws. Without fbSettings,
		// confidence is "0" and difficulty is "medium".
		if(CONTROLLER.fbSettings != string.Empty && CONTROLLER.fbSettings != null) {
			string[] tempStr = CONTROLLER.fbSettings.Split("|"[0]);
			settings = CONTROLLER.BGMusicVal + "|"+CONTROLLER.CommentaryVal+"|"+int.Parse(tempStr[2])+"|"+CONTROLLER.canShowReplay+"|"+CONTROLLER.canShowProfiler+"|"+tempStr[5];
		} else {
			settings = CONTROLLER.BGMusicVal + "|"+CONTROLLER.CommentaryVal+"|"+"0|"+CONTROLLER.canShowReplay+"|"+CONTROLLER.canShowProfiler+"|"+"medium";	
		}
		
		int difficultyIndex;
		if(CONTROLLER.difficultyMode == "easy")
			difficultyIndex = 0;
		else if(CONTROLLER.difficultyMode == "medium")
			difficultyIndex = 1; 			
		else
			difficultyIndex = 2;
		
		WWWForm form = new WWWForm();
		form.AddField("action", "acceptChallengeResult");
		form.AddField("uid", CONTROLLER.facebookUserID);
		form.AddField("matchid", CONTROLLER.facebookMatchID);
		form.AddField("gametype", CONTROLLER.faceBookGameType);
		form.AddField("gamemode", CONTROLLER.faceBookGameMode);

		form.AddField("gameMode", CONTROLLER.faceBookGameMode);
		form.AddField("matchID", CONTROLLER.facebookMatchID);
		form.AddField("confidence", CONTROLLER.ConfidenceVal);
		form.AddField("difficulty", difficultyIndex);
		form.AddField("matchResult", "SendChallenge");
		form.AddField("matchStats", 0);
		form.AddField("runsScored", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores);
		form.AddField("ballsFaced", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchBalls);
		form.AddField("wicketsFall", CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchWickets);
		form.AddField("sixes", CurrencyPoints.SixPoints);
		form.AddField("fours", CurrencyPoints.FourPoints);
		// Only the user's own innings and the target are sent; no opponent figures are included
		// for this action.
		form.AddField("target", CONTROLLER.TargetToChase);

		form.AddField("currencyPoints", CONTROLLER.PowerUpPoints);								
		form.AddField("capValue", UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps);
	    form.AddField("numofwin", AchievementList.NoOfWinInRow);
		form.AddField("numofloss", AchievementList.NoOfLoseInRow);
		form.AddField("difficulty", difficultyIndex);
		form.AddField("currentcapValue", UserStarCaps.inMatchCaps);
		
		int _gameType;
		if(CONTROLLER.gameMode == "WCC")		
			_gameType = 1;
		else if(CONTROLLER.gameMode == "WPL")
			_gameType = 2;
		else
			_gameType = 3;

		form.AddField("gameType", _gameType);
		form.AddField("currentcurrencyPoints", CurrencyPoints.inMatchPoints);
		form.AddField("achievements", CONTROLLER.achievements);
		form.AddField("settings", settings);
		form.AddField("tournamentWonCount",CONTROLLER.TournamentWonCount);
		form.AddField("token", CONTROLLER.accessToken);
		WWW download = new WWW(CONTROLLER.PHPBaseURL, form);		
		
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			CONTROLLER.PHPData += "action = acceptChallengeResult failed\n"+download.error;
			if(download.error != "Failed downloading https://www.game-server.example/gameserver/app/unity/unity.php" && download.error != "Failed downloading https://www.game-server.example/gameserver/app/unity/unity.php") 
		   		ShowErrorPopup(download.error);
		} else {
			CONTROLLER.PHPData += "action = acceptChallengeResult success\n"+download.text;
			XMLReader.ReplyFromPHP("acceptChallengeResult",download.text);
			// Runs only on success, so a failed post never reaches the page's ChallengeResult.
			AcceptChallengeToPHP();
		}
		
	
	}
	
	/// <summary>
	/// Adds the four counts to the running batting totals before posting, so the local totals
	/// change even if the request fails. The array needs at least four entries. Totals 2,0,1,5 plus
	/// [1,0,0,1] post "3|0|1|6", the format SplitBattingPowerups reads back.
	/// </summary>
	public IEnumerator SendBattingPowerups(int[] BattingArray) {
		string PowerUpString = string.Empty;
		
		PowerUpPoints.TotalAstroBalls += BattingArray[0];
		PowerUpPoints.TotalZombielders += BattingArray[1];
		PowerUpPoints.TotalBadCalls += BattingArray[2];
		PowerUpPoints.TotalVeteransCalls += BattingArray[3];
		
		PowerUpString += PowerUpPoints.TotalAstroBalls+"|";
		PowerUpString += PowerUpPoints.TotalZombielders+"|";
		PowerUpString += PowerUpPoints.TotalBadCalls+"|";
		PowerUpString += PowerUpPoints.TotalVeteransCalls;
		WWWForm form = new WWWForm();
		form.AddField("action", "BattingPowerups");
		form.AddField("uid", CONTROLLER.facebookUserID);
		form.AddField("matchid", CONTROLLER.facebookMatchID);
		form.AddField("gametype", CONTROLLER.faceBookGameType);
		form.AddField("gamemode", CONTROLLER.faceBookGameMode);

		form.AddField("currencyPoints", CONTROLLER.PowerUpPoints);		
		form.AddField("BattingPowerUps", PowerUpString);
		form.AddField("token", CONTROLLER.accessToken);
		WWW download = new WWW(CONTROLLER.PHPBaseURL, form);		
		
		yield return download;
		
		if(!string.IsNullOrEmpty(download.error)) {
			CONTROLLER.PHPData += "action = BattingPowerups failed\n"+download.error;
			ShowErrorPopup(download.error);
		} else {
			// A successful reply is only logged and never parsed.
			CONTROLLER.PHPData += "action = BattingPowerups success\n"+download.text;
		}
		
		
	}
	/// <summary>
	/// Bowling counterpart: five counts are added to the totals first and posted as five
	/// '|'-separated totals, so the array needs at least five entries.
	/// </summary>
	public IEnumerator SendBowlingPowerups(int[] BowlingArray) {
		string PowerUpString = string.Empty;
		
		PowerUpPoints.TotalSuperEleven += BowlingArray[0];
		PowerUpPoints.TotalGooglyballs += BowlingArray[1];
		PowerUpPoints.TotalPsychOuts += BowlingArray[2];
		PowerUpPoints.TotalBallOPhobia += BowlingArray[3];
		PowerUpPoints.TotalFireballs += BowlingArray[4];
		
		PowerUpString += PowerUpPoints.TotalSuperEleven+"|";
		PowerUpString += PowerUpPoints.TotalGooglyballs+"|";
		PowerUpString += PowerUpPoints.TotalPsychOuts+"|";
		PowerUpString += PowerUpPoints.TotalBallOPhobia+"|";
		PowerUpString += PowerUpPoints.TotalFireballs;
			
		WWWForm form = new WWWForm();
		form.AddField("action", "BowlingPowerUps");
		form.AddField("uid", CONTROLLER.facebookUserID);
		form.AddField("matchid", CONTROLLER.facebookMatchID);
		form.AddField("gametype", CONTROLLER.faceBookGameType);
		form.AddField("gamemode", CONTROLLER.faceBookGameMode);

		form.AddField("currencyPoints", CONTROLLER.PowerUpPoints);		
		form.AddField("BowlingPowerUps", PowerUpString);
		form.AddField("token", CONTROLLER.accessToken);
		WWW download = new WWW(CONTROLLER.PHPBaseURL, form);		
		
		yield return download;
		if(!string.IsNullOrEmpty(download.error)) {
			CONTROLLER.PHPData += "action = BowlingPowerUps failed\n"+download.error;
			ShowErrorPopup(download.error);
		} else {
			CONTROLLER.PHPData += "action = BowlingPowerUps success\n"+download.text;
		}
		
	}
	
	/// <summary>
	/// Only status 1 moves on by spawning LoadScene; any other status does nothing here.
	/// </summary>
	public void SettingsReply(int status) {
		if(status == 1) {
			GameObject prefabGO = (GameObject)Resources.Load("Prefabs/LoadScene", typeof(GameObject));
			GameObject tempGO = (GameObject)Instantiate(prefabGO);
			tempGO.name = "LoadScene";
			tempGO.transform.localPosition = new Vector3(0,0,1);
		}
	}
	
	/// <summary>
	/// Looks up the ErrorMsg component by its string name; if it is missing, the popup appears
	/// without any message text.
	/// </summary>
	private void ShowErrorPopup(string errorStr) {
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/ErrorPopup", typeof(GameObject));
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "ErrorPopup";
		tempGO.transform.localPosition = new Vector3(0,0,0.5f);
		ErrorMsg tempScr = (ErrorMsg)tempGO.GetComponent("ErrorMsg");
		if(tempScr != null) {
			tempScr.DisplayError(errorStr);
		}
	}
	
	/// <summary>
	/// Flags logout, shows the session-expired popup and sets Time.timeScale to 0, which freezes
	/// time-scaled updates and waits; nothing in this class sets it back.
	/// </summary>
	public void LogoutFromFacebook() {
		CONTROLLER.fbLogout = true;
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/ErrorPopup", typeof(GameObject));
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "ErrorPopup";
		tempGO.transform.localPosition = new Vector3(0,0,0.5f);
		ErrorMsg tempScr = (ErrorMsg)tempGO.GetComponent("ErrorMsg");
		if(tempScr != null) {
			tempScr.DisplayError("Session expired. Please log in to continue");
		}
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Shows a loading page, "Saving data..." after a completed game and "Please wait..."
	/// otherwise, then calls the named page function with
	/// "matchid=M&amp;gametype=T&amp;gamemode=G". Example: match 1142, mode "WPL" and
	/// faceBookGameMode 3 give "matchid=1142&amp;gametype=2&amp;gamemode=3". The gametype here
	/// comes from the mode string, not from faceBookGameType.
	/// </summary>
	public void CallBackToPHP(string callbackfunction) {
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/23_LoadingPage", typeof(GameObject));
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "23_LoadingPage";
		if(CONTROLLER.gameCompleted) {
			tempGO.SendMessage("UpdateText","Saving data...");
		} else {
			tempGO.SendMessage("UpdateText","Please wait...");
		}
		
		tempGO.transform.localPosition = new Vector3(0,0,0.5f);
		
		string urlSuffix = "matchid="+CONTROLLER.facebookMatchID+"&";
			if(CONTROLLER.gameMode == "WCC")
				urlSuffix += "gametype=1&";
			else if(CONTROLLER.gameMode == "WPL")
				urlSuffix += "gametype=2&";
			else
				urlSuffix += "gametype=3&";
		urlSuffix += "gamemode="+CONTROLLER.faceBookGameMode;
		
			Application.ExternalCall(callbackfunction,urlSuffix);
	}
	
	/// <summary>
	/// Builds the same suffix as CallBackToPHP but shows no loading page.
	/// </summary>
	public void CallBackToPHP1(string callbackfunction) {
		
		string urlSuffix = "matchid="+CONTROLLER.facebookMatchID+"&";
			if(CONTROLLER.gameMode == "WCC")
				urlSuffix += "gametype=1&";
			else if(CONTROLLER.gameMode == "WPL")
				urlSuffix += "gametype=2&";
			else
				urlSuffix += "gametype=3&";
		urlSuffix += "gamemode="+CONTROLLER.faceBookGameMode;
			Application.ExternalCall(callbackfunction,urlSuffix);
	}
	
	/// <summary>
	/// Reverse of the string SendBattingPowerups posts: four '|'-separated integers set the totals
	/// and are mirrored into UserProfileList.BattingPowerUp[0..3]. Null or empty input sets all
	/// four to 0. Fewer than four pieces or a non-integer throws partway, leaving earlier totals
	/// already set.
	/// </summary>
	public void SplitBattingPowerups(string SavedStr) {
		if(SavedStr != null && SavedStr != string.Empty) {
			string[] temp = SavedStr.Split("|"[0]);
			
			PowerUpPoints.TotalAstroBalls = int.Parse(temp[0]);
			PowerUpPoints.TotalZombielders = int.Parse(temp[1]);
			PowerUpPoints.TotalBadCalls = int.Parse(temp[2]);
			PowerUpPoints.TotalVeteransCalls = int.Parse(temp[3]);
			
			UserProfileList.BattingPowerUp[0] = PowerUpPoints.TotalAstroBalls;
			UserProfileList.BattingPowerUp[1] = PowerUpPoints.TotalZombielders;
			UserProfileList.BattingPowerUp[2] = PowerUpPoints.TotalBadCalls;
			UserProfileList.BattingPowerUp[3] = PowerUpPoints.TotalVeteransCalls;
		} else {
			
			PowerUpPoints.TotalAstroBalls = 0;
			PowerUpPoints.TotalZombielders = 0;
			PowerUpPoints.TotalBadCalls = 0;
			PowerUpPoints.TotalVeteransCalls = 0;
			
			UserProfileList.BattingPowerUp[0] = PowerUpPoints.TotalAstroBalls;
			UserProfileList.BattingPowerUp[1] = PowerUpPoints.TotalZombielders;
			UserProfileList.BattingPowerUp[2] = PowerUpPoints.TotalBadCalls;
			UserProfileList.BattingPowerUp[3] = PowerUpPoints.TotalVeteransCalls;
		}
			
	}
	
	/// <summary>
	/// Same as the batting version but with five values, mirrored into
	/// UserProfileList.BowlingPowerUp[0..4].
	/// </summary>
	public void SplitBowlingPowerups(string SavedStr) {
		if(SavedStr != null && SavedStr != string.Empty) {
			string[] temp = SavedStr.Split("|"[0]);
			
			PowerUpPoints.TotalSuperEleven = int.Parse(temp[0]);
			PowerUpPoints.TotalGooglyballs = int.Parse(temp[1]);
			PowerUpPoints.TotalPsychOuts = int.Parse(temp[2]);
			PowerUpPoints.TotalBallOPhobia = int.Parse(temp[3]);
			PowerUpPoints.TotalFireballs = int.Parse(temp[4]);
			
			UserProfileList.BowlingPowerUp[0] = PowerUpPoints.TotalSuperEleven;
			UserProfileList.BowlingPowerUp[1] = PowerUpPoints.TotalGooglyballs;
			UserProfileList.BowlingPowerUp[2] = PowerUpPoints.TotalPsychOuts;
			UserProfileList.BowlingPowerUp[3] = PowerUpPoints.TotalBallOPhobia;
			UserProfileList.BowlingPowerUp[4] = PowerUpPoints.TotalFireballs;
		} else {
			
			PowerUpPoints.TotalSuperEleven = 0;
			PowerUpPoints.TotalGooglyballs = 0;
			PowerUpPoints.TotalPsychOuts = 0;
			PowerUpPoints.TotalBallOPhobia = 0;
			PowerUpPoints.TotalFireballs = 0;
			
			UserProfileList.BowlingPowerUp[0] = PowerUpPoints.TotalSuperEleven;
			UserProfileList.BowlingPowerUp[1] = PowerUpPoints.TotalGooglyballs;
			UserProfileList.BowlingPowerUp[2] = PowerUpPoints.TotalPsychOuts;
			UserProfileList.BowlingPowerUp[3] = PowerUpPoints.TotalBallOPhobia;
			UserProfileList.BowlingPowerUp[4] = PowerUpPoints.TotalFireballs;
		}
			
	}
	
	/// <summary>
	/// Adds the purchased points to PowerUpPoints. A non-numeric string throws after the loading
	/// page has already been hidden, before the points or popup text are set. The confirmation uses
	/// PowerUpPage's popup when that page exists, or this class's own otherwise.
	/// </summary>
	public void InappStatus(string points) {
		if(LoadingPage.instance != null) {
			LoadingPage.instance.HideMe();
		}
		CONTROLLER.PowerUpPoints = CONTROLLER.PowerUpPoints + int.Parse(points); 
		CONTROLLER.PopupText = "Purchase successfully done.";
		if(PowerUpPage.instance != null){
			PowerUpPage.instance.ShowPopUp();
		} else {
			ShowPopUp();
		}
	}
	
	/// <summary>
	/// Places the popup at CONTROLLER.SHOWPOS and then overrides only its z to 0.5, keeping x and
	/// y.
	/// </summary>
	private void ShowPopUp() {
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/22_PopupHolder", typeof(GameObject));
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "PopupHolder";
		tempGO.transform.localPosition = CONTROLLER.SHOWPOS;
		tempGO.transform.localPosition = new Vector3(tempGO.transform.localPosition.x,tempGO.transform.localPosition.y,0.5f);
	}
	
}
