/*
 * Fills one gang member row from GOCCONTROLLER.GangdetailList[index]. The local user's own row
 * reads "You", and a '|'-separated status string sets one toggle per mission.
 */
using UnityEngine;

public class GangList : MonoBehaviour{
	public static GangList instance;
	
	public UIStateToggleBtn[] Missionstatus;
	public SpriteText Playername;
	public UIStateToggleBtn Profilepic;
	public GameObject profilepic;
	
	private int SelectedIndex;
	
	// Use this for initialization
	void Awake () {
		instance = this;
		
		for(int i = 0; i < Missionstatus.Length; i++) {
			Missionstatus[i].controlIsEnabled = false;
		}
	}
	
	public void AssignValuestoPrefab(int index)
	{
		SelectedIndex = index;
		if(CONTROLLER.ChallengeLoginData.UserName == GOCCONTROLLER.GangdetailList[index].Username) {
			Playername.Text = "You";
		}
		else {
			Playername.Text = "" + GOCCONTROLLER.GangdetailList[index].Username;
		}
		// "1|0|1" splits into three states for toggles 0 to 2, so Missionstatus needs at least as
		// many entries as the string has parts.
		string[] missionstatus = GOCCONTROLLER.GangdetailList[index].MissionStatus.Split("|"[0]);
		for(int i=0; i < missionstatus.Length;i++)
		{
			Missionstatus[i].SetToggleState(missionstatus[i]);
		}
	}
}
