using UnityEngine;
using System.IO;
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

	public static void LoadGame()
	{
		JSONNode save = JSON.Parse(ReadFile());
		CONTROLLER.myTeamIndex = int.Parse(save["myTeamIndex"]);
		CONTROLLER.opponentTeamIndex = int.Parse(save["opponentTeamIndex"]);
		CONTROLLER.BattingTeamIndex = int.Parse(save["BattingTeamIndex"]);
		CONTROLLER.BowlingTeamIndex = int.Parse(save["BowlingTeamIndex"]);
		CONTROLLER.oversSelectedIndex = int.Parse(save["oversSelectedIndex"]);
		CONTROLLER.currentInnings = int.Parse(save["currentInnings"]);
		CONTROLLER.TargetToChase = int.Parse(save["TargetToChase"]);
		LoadScore(CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex], save["BattingScore"]);
		LoadScore(CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex], save["BowlingScore"]);
	}

	private static void LoadScore(TeamInfo team, JSONNode score)
	{
		team.currentMatchScores = int.Parse(score[0]);
		team.currentMatchWickets = int.Parse(score[1]);
		team.currentMatchBalls = int.Parse(score[2]);
	}
}
