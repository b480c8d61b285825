/*
 * Fills one challenge row from shared static data at index i. Text comes from
 * GOCCONTROLLER.challengedetail[i], member counts from challengeCONTROLLER, progress and timer
 * text from the scene's GOCGameModel, and badge states from CONTROLLER.statusupdate. Awake must
 * run before AssignValuestoPrefab, because it caches the GOCGameModel that the method reads.
 * Badges are brought forward or pushed back by moving them along z rather than by toggling them.
 */
using UnityEngine;

public class CampaignList : MonoBehaviour{
	public static CampaignList instance;
	
	public UIStateToggleBtn Challengetype;
	public SpriteText description;
	public SpriteText difficulty;
	public SpriteText confident;
	public SpriteText totalMembers;
	public SpriteText rewards;
	public SpriteText progress;
	public SpriteText timer;
	
	public UIStateToggleBtn MissionQualified;
	public UIStateToggleBtn MissionCompleted;
	public UIStateToggleBtn MissionExpired;
	public UIStateToggleBtn RewardedIcon;
	
	private GOCGameModel GOCGameModelScript;
	
	// Use this for initialization
	void Awake () {
		instance = this;
		
		// The type toggle only displays a state, so input on it is turned off.
		Challengetype.controlIsEnabled = false;
		
		GOCGameModelScript = GameObject.Find("GOCGameModel").GetComponent<GOCGameModel>();
	}
	
	public void AssignValuestoPrefab(int i)
	{
		string challengetype = "" + GOCCONTROLLER.challengedetail[i].challengeType;
		Challengetype.SetToggleState(challengetype);
		
		description.Text = GOCCONTROLLER.challengedetail[i].description;
		
		// "medium" and "hard" get their own labels; any other value, including null, reads as
		// Easy.
		difficulty.Text = GOCCONTROLLER.challengedetail[i].diffCulty == "medium" ? "Difficulty: Medium" : 
						  GOCCONTROLLER.challengedetail[i].diffCulty == "hard" ? "Difficulty: Hard" : "Difficulty: Easy";
		confident.Text = "Confidence : " + (GOCCONTROLLER.challengedetail[i].confiDence == 0 ? "OFF" : "ON");
		// Shows this challenge's current members over the required count, e.g. "3/5".
		totalMembers.Text = "" + challengeCONTROLLER.challenge[GOCCONTROLLER.challengedetail[i].gameMode].goCricket[i].totalMembers + "/" + GOCCONTROLLER.challengedetail[i].totalMembers;
		rewards.Text = "" + GOCCONTROLLER.challengedetail[i].rewards;
		// An empty or null progress entry shows as "0%"; "45" shows as "45%".
		progress.Text = (string.IsNullOrEmpty(GOCGameModelScript.progressTxt[i]) ? "0" : GOCGameModelScript.progressTxt[i]) + "%";
		timer.Text = GOCGameModelScript.timeTxt;
		
		// When statusupdate is null this block is skipped, so MissionQualified keeps whatever z it
		// had before.
		if(CONTROLLER.statusupdate != null) {
			if(CONTROLLER.statusupdate[i].missionStatus == "1") {
				// Progress is forced to 100 for a qualified mission, but the label above was
				// already written, so it shows the new value only on the next call.
				if(GOCGameModelScript.progressTxt[i] != "100") {
					GOCGameModelScript.progressTxt[i] = "100";
				}			
				MissionQualified.gameObject.transform.localPosition = new Vector3(MissionQualified.gameObject.transform.localPosition.x,MissionQualified.gameObject.transform.localPosition.y,-0.02f);
			}
			else {
				MissionQualified.gameObject.transform.localPosition = new Vector3(MissionQualified.gameObject.transform.localPosition.x,MissionQualified.gameObject.transform.localPosition.y,10);
			}
		}
		// The qualified badge's z is read back as a flag: -0.02 means qualified, so a full roster
		// shows Completed and the reward icon; otherwise it shows Expired.
		if(challengeCONTROLLER.challenge[GOCCONTROLLER.challengedetail[i].gameMode].goCricket[i].totalMembers == GOCCONTROLLER.challengedetail[i].totalMembers) {
			if(MissionQualified.gameObject.transform.localPosition.z == -0.02f) {
				MissionCompleted.gameObject.transform.localPosition = new Vector3(MissionCompleted.gameObject.transform.localPosition.x,MissionCompleted.gameObject.transform.localPosition.y,-0.02f);
				MissionExpired.gameObject.transform.localPosition = new Vector3(MissionExpired.gameObject.transform.localPosition.x,MissionExpired.gameObject.transform.localPosition.y,10);
				RewardedIcon.gameObject.transform.localPosition = new Vector3(RewardedIcon.gameObject.transform.localPosition.x,RewardedIcon.gameObject.transform.localPosition.y,-0.02f);
			}
			else {
				MissionExpired.gameObject.transform.localPosition = new Vector3(MissionExpired.gameObject.transform.localPosition.x,MissionExpired.gameObject.transform.localPosition.y,-0.02f);
				MissionCompleted.gameObject.transform.localPosition = new Vector3(MissionCompleted.gameObject.transform.localPosition.x,MissionCompleted.gameObject.transform.localPosition.y,10);
				RewardedIcon.gameObject.transform.localPosition = new Vector3(RewardedIcon.gameObject.transform.localPosition.x,RewardedIcon.gameObject.transform.localPosition.y,10);
			}
		}
		else {
			MissionCompleted.gameObject.transform.localPosition = new Vector3(MissionCompleted.gameObject.transform.localPosition.x,MissionCompleted.gameObject.transform.localPosition.y,-10);
		}
	}
}
