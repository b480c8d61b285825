public class CloudConnect {

	private static CloudConnect _instance;

	public static CloudConnect GetInstance()
	{
		if(_instance == null)
		{
			_instance = new CloudConnect();
		}
		return _instance;
	}

	public void FilterDB(string data, bool replace)
	{
		string[] mc = data.Split('|');
		if (mc.Length < 15)
		{
			return;
		}
		int level = int.Parse(mc[0]), xp = int.Parse(mc[1]);
		if (!replace && (level < MissionControl.playerLevel || (level == MissionControl.playerLevel && xp < MissionControl.currentXP)))
		{
			return;
		}
		MissionControl.playerLevel = level;
		MissionControl.currentXP = xp;
		MissionControl.currentXPLimit = int.Parse(mc[2]);
		MissionControl.mission1 = int.Parse(mc[3]);
		MissionControl.leftOver1 = int.Parse(mc[4]);
		MissionControl.limit1 = int.Parse(mc[5]);
		MissionControl.xpForMission1 = int.Parse(mc[6]);
		MissionControl.mission2 = int.Parse(mc[7]);
		MissionControl.leftOver2 = int.Parse(mc[8]);
		MissionControl.limit2 = int.Parse(mc[9]);
		MissionControl.xpForMission2 = int.Parse(mc[10]);
		MissionControl.mission3 = int.Parse(mc[11]);
		MissionControl.leftOver3 = int.Parse(mc[12]);
		MissionControl.limit3 = int.Parse(mc[13]);
		MissionControl.xpForMission3 = int.Parse(mc[14]);
		MissionControl.missionList.Clear();
		for (int i = 0; i < Missions.limits.Length; i++)
		{
			if (i != MissionControl.mission1 && i != MissionControl.mission2 && i != MissionControl.mission3)
			{
				MissionControl.missionList.Add(i);
			}
		}
		Missions.instance.CheckCompletedMissions();
	}
}
