using UnityEngine;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using SimpleJSON;

public static class AutoSave {

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "AutoSave.txt"); }
	}

	public static string ReadFile()
	{
		return File.Exists(FilePath) ? File.ReadAllText(FilePath) : string.Empty;
	}

	public static void DeleteFile()
	{
		if(File.Exists(FilePath))
		{
			File.Delete(FilePath);
		}
	}

	// The match in play, by field name: the fixture, mode and innings (CONTROLLER), the match's tallies and the over in progress.
	private static IEnumerable<FieldInfo> Fields()
	{
		foreach(string name in ("myTeamIndex opponentTeamIndex BattingTeamIndex BowlingTeamIndex oversSelectedIndex currentInnings TargetToChase StrikerIndex NonStrikerIndex " +
			"CurrentBowlerIndex isFreeHitBall meFirstBatting PlayModeSelected PrefabCallingType difficultyMode RandomOppUserid RandomOppUsername ChallengeCurrentMatchid " +
			"challengeOppUserid WPLTeamIndexA WPLTeamIndexB WPLPlayingTeamA WPLPlayingTeamB PlayOffMatchID QualifierMatchID gameMode").Split(' '))
		{
			yield return typeof(CONTROLLER).GetField(name);
		}
		foreach(string name in "RunPoints FourPoints SixPoints WicketPoints MaidenPoints inMatchPoints".Split(' '))
		{
			yield return typeof(CurrencyPoints).GetField(name);
		}
		foreach(string name in "runsScoredInOver WicketsInOver".Split(' '))
		{
			yield return typeof(GameModel).GetField(name);
		}
	}

	public static void SaveGame(GameModel model)
	{
		string save = "{";
		foreach(FieldInfo field in Fields())
		{
			save += "\"" + field.Name + "\":\"" + ("" + field.GetValue(model)).Replace("\"", "\\\"") + "\",";
		}
		save += "\"BattingScore\":" + Score(CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex]) + ",\"BowlingScore\":" + Score(CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex]) + "}";
		File.WriteAllText(FilePath, save);
	}

	// [runs, wickets, legal balls, extras, over strip, "runs,balls|..." of each batsman]
	private static string Score(TeamInfo team)
	{
		string batsmen = string.Empty;
		foreach(PlayerInfo player in team.PlayerList)
		{
			batsmen += player.BatsmanList.RunsScored + "," + player.BatsmanList.BallsPlayed + "|";
		}
		return "[" + team.currentMatchScores + "," + team.currentMatchWickets + "," + team.currentMatchBalls + "," + team.currentMatchExtras + ",\"" + string.Join("|", team.ballUpdate) + "\",\"" + batsmen + "\"]";
	}

	// Read in the menu before the Ground loads; the Ground's GameModel then reads its over in progress.
	public static void LoadGame(GameModel model = null)
	{
		JSONNode save = JSON.Parse(ReadFile());
		foreach(FieldInfo field in Fields())
		{
			if(field.IsStatic == (model == null))
			{
				field.SetValue(model, System.Convert.ChangeType((string)save[field.Name], field.FieldType));
			}
		}
		if(model != null)
		{
			return;
		}
		// The saved match's own mode and its teams, whichever mode's menu offered it.
		GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>().GetTeamList();
		if(CONTROLLER.PlayModeSelected == 1)
		{
			GUIModel.instance.ContinueFromSavedMatch();
		}
		LoadScore(CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex], save["BattingScore"]);
		LoadScore(CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex], save["BowlingScore"]);
	}

	private static void LoadScore(TeamInfo team, JSONNode score)
	{
		team.currentMatchScores = int.Parse(score[0]);
		team.currentMatchWickets = int.Parse(score[1]);
		team.currentMatchBalls = int.Parse(score[2]);
		team.currentMatchExtras = int.Parse(score[3]);
		team.ballUpdate = ((string)score[4]).Split('|');
		string[] batsmen = ((string)score[5]).Split('|');
		for(int i = 0; i < team.PlayerList.Length; i++)
		{
			team.PlayerList[i].BatsmanList.RunsScored = int.Parse(batsmen[i].Split(',')[0]);
			team.PlayerList[i].BatsmanList.BallsPlayed = int.Parse(batsmen[i].Split(',')[1]);
		}
	}
}
