using UnityEngine;

public class Missions : MonoBehaviour {

	public static Missions instance;
	public static readonly string[] texts = { "Play {0} matches", "Win {0} matches", "Hit {0} sixes", "Hit {0} fours", "Score {0} runs", "Take {0} wickets", "Bowl {0} maiden overs", "Win {0} challenges" };
	public static readonly int[] limits = { 3, 2, 10, 15, 200, 10, 2, 1 };
	public static readonly int[] xps = { 100, 150, 200, 150, 250, 200, 300, 300 };

	protected void Awake()
	{
		instance = this;
	}

	public void SetMissionControlVariables()
	{
		MissionControl.isChallengesEnabled = MissionControl.mission1 == 7 || MissionControl.mission2 == 7 || MissionControl.mission3 == 7;
	}

	public void CheckCompletedMissions()
	{
		if (MissionControl.leftOver1 <= 0)
		{
			MissionControl.isMissionOneCompleted = true;
			NextMission(0, ref MissionControl.mission1, ref MissionControl.leftOver1, ref MissionControl.limit1, ref MissionControl.xpForMission1);
		}
		if (MissionControl.leftOver2 <= 0)
		{
			MissionControl.isMissionTwoCompleted = true;
			NextMission(1, ref MissionControl.mission2, ref MissionControl.leftOver2, ref MissionControl.limit2, ref MissionControl.xpForMission2);
		}
		if (MissionControl.leftOver3 <= 0)
		{
			MissionControl.isMissionThreeCompleted = true;
			NextMission(2, ref MissionControl.mission3, ref MissionControl.leftOver3, ref MissionControl.limit3, ref MissionControl.xpForMission3);
		}
		SetMissionControlVariables();
		SavePlayerPrefs.SetMissionStatus();
		SavePlayerPrefs.SetMissionUserDetails();
		if (MissionsPage.instance != null)
		{
			MissionsPage.instance.UpdateMissionsUI();
			MissionsPage.instance.SetTheMissionDetails();
		}
	}

	void NextMission(int slot, ref int mission, ref int leftOver, ref int limit, ref int xp)
	{
		MissionControl.currentXP += xp;
		while (MissionControl.currentXP >= MissionControl.currentXPLimit)
		{
			MissionControl.currentXP -= MissionControl.currentXPLimit;
			MissionControl.currentXPLimit += 500;
			MissionControl.playerLevel++;
			CONTROLLER.totalMissionLevel++;
			AchievementsCalculation.instance.calculation(15);
		}
		CONTROLLER.totalMissionCompleted++;
		AchievementsCalculation.instance.calculation(16);
		MissionControl.missionList.Add(mission);
		mission = MissionControl.missionList[0];
		MissionControl.missionList.RemoveAt(0);
		limit = leftOver = limits[mission];
		xp = xps[mission];
		if (MissionsPage.instance != null)
		{
			MissionsPage.instance.isMissionCompleted[slot] = true;
		}
	}

	public void MissionCheck(int missionType)
	{
		if (MissionControl.mission1 == missionType)
		{
			MissionControl.leftOver1--;
		}
		if (MissionControl.mission2 == missionType)
		{
			MissionControl.leftOver2--;
		}
		if (MissionControl.mission3 == missionType)
		{
			MissionControl.leftOver3--;
		}
		CheckCompletedMissions();
	}
}
