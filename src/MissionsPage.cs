using UnityEngine;

public class MissionsPage : MonoBehaviour {

	public static MissionsPage instance;

	public GameObject _confirmPopUpObject;
	public GameObject _insufficientPopUpGO;
	public bool[] isMissionCompleted = new bool[3];
	public SpriteText levelText;
	public SpriteText xpText;
	public SpriteText[] missionText = new SpriteText[3];
	public GameObject lockGO;
	public SpriteText lockText;

	protected void Awake()
	{
		instance = this;
	}

	public void hidePopUp(IUIObject Control)
	{
		_confirmPopUpObject.transform.localPosition = CONTROLLER.HIDEPOS;
		if(_insufficientPopUpGO != null)
		{
			_insufficientPopUpGO.transform.localPosition = CONTROLLER.HIDEPOS;
		}
	}

	public void LockMissionsMode(bool isLocked, string message)
	{
		lockGO.SetActive(isLocked);
		lockText.Text = message;
	}

	public void ResetAllMissions()
	{
		new MissionControl();
		Missions.instance.CheckCompletedMissions();
	}

	public void SetTheMissionDetails()
	{
		SetMission(0, MissionControl.mission1, MissionControl.leftOver1, MissionControl.limit1, MissionControl.xpForMission1);
		SetMission(1, MissionControl.mission2, MissionControl.leftOver2, MissionControl.limit2, MissionControl.xpForMission2);
		SetMission(2, MissionControl.mission3, MissionControl.leftOver3, MissionControl.limit3, MissionControl.xpForMission3);
	}

	void SetMission(int slot, int mission, int leftOver, int limit, int xp)
	{
		missionText[slot].Text = string.Format(Missions.texts[mission], limit) + " (" + (limit - leftOver) + "/" + limit + ")  " + xp + " XP";
	}

	public void UpdateMissionsUI()
	{
		levelText.Text = "Level " + MissionControl.playerLevel;
		xpText.Text = MissionControl.currentXP + "/" + MissionControl.currentXPLimit + " XP";
	}
}
