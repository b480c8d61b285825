using UnityEngine;

public class ChallengeScreenScript : MonoBehaviour {

	public bool BackKeyEnable;

	private ChallengeHome ChallengeHomeScript;
	private NewChallengeScreen NewChallengeScript;

	protected void Awake()
	{
		ChallengeHomeScript = GameObject.Find("GUIContainer/23_ChallengeHome").GetComponent<ChallengeHome>();
		NewChallengeScript = GameObject.Find("GUIContainer/26_NewChallengeScreen").GetComponent<NewChallengeScreen>();
		HideMe();
	}

	public void addEventListener()
	{
		// filled by the issue for J47
	}

	public void ShowMe()
	{
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
	}

	public void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void BackKeySelected()
	{
		HideMe();
		if(LandingPage.instance.pageFrom == "landingpage") {
			LandingPage.instance.ShowMe();
		}
		else {
			ChallengeHomeScript.ShowMe();
		}
	}

	public void SetSizeandPosition(int type)
	{
		// filled by the issue for J47
	}

	public void ResetSizeandPosition()
	{
		// filled by the issue for J47
	}

	public void XMLLoaded()
	{
		// filled by the issue for J47
	}

	public void GOCLoaded()
	{
		// filled by the issue for J58
	}

	public void PlayerListLoaded()
	{
		// filled by the issue for J48
	}

	public void MovetoNewChallenge()
	{
		HideMe();
		NewChallengeScript.ShowMe();
	}

	public void PostNewChallengeModeOnGoogleAnalytics()
	{
		// filled by the issue for J49
	}

	public void AcceptNewChallenge()
	{
		// filled by the issue for J51
	}

	public void ConcatMatchID(string matchID)
	{
		// filled by the issue for J52
	}

	public void CompletedChallengesCleared()
	{
		// filled by the issue for J52
	}

	public void BuddyIsRemoved()
	{
		// filled by the issue for J53
	}
}
