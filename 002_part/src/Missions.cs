using UnityEngine;

public class Missions : MonoBehaviour {

	public static Missions instance;

	protected void Awake()
	{
		instance = this;
	}

	public void SetMissionControlVariables()
	{
		// filled by the issue for J61
	}

	public void CheckCompletedMissions()
	{
		// filled by the issue for J61
	}

	public void MissionCheck(int missionType)
	{
		// filled by the issue for J61
	}
}
