using System.Collections.Generic;

public class MissionControl {

	public static int mission1;
	public static int leftOver1;
	public static int limit1;
	public static int xpForMission1;
	public static int mission2;
	public static int leftOver2;
	public static int limit2;
	public static int xpForMission2;
	public static int mission3;
	public static int leftOver3;
	public static int limit3;
	public static int xpForMission3;
	public static List<int> missionList = new List<int>();

	public static bool isMissionOneCompleted;
	public static bool isMissionTwoCompleted;
	public static bool isMissionThreeCompleted;
	public static bool isChallengesEnabled;

	public static int currentXP;
	public static int currentXPLimit;
	public static int playerLevel;
	public static string picPath = string.Empty;
	public static string userName = string.Empty;
	public static int hasLoggedIn;

	public static string cloudUIDString = string.Empty;
	public static string cloudDetailsString = string.Empty;
	public static string tempCloudDetails = string.Empty;
	public static bool sendAnalytics;

	public MissionControl()
	{
		mission1 = 0;
		limit1 = leftOver1 = Missions.limits[0];
		xpForMission1 = Missions.xps[0];
		mission2 = 1;
		limit2 = leftOver2 = Missions.limits[1];
		xpForMission2 = Missions.xps[1];
		mission3 = 2;
		limit3 = leftOver3 = Missions.limits[2];
		xpForMission3 = Missions.xps[2];
		missionList.Clear();
		for (int i = 3; i < Missions.limits.Length; i++)
		{
			missionList.Add(i);
		}
		currentXP = 0;
		currentXPLimit = 1000;
		playerLevel = 1;
	}
}
