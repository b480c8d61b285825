using UnityEngine;

public class ChallengeLogin : MonoBehaviour {

	public bool BackKeyEnable;

	protected void Awake()
	{
		HideMe();
	}

	public void addEventListener()
	{
		// filled by the issue for J41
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
			MainMenu.instance.ShowMe();
		}
	}

	public string RemoveSpaces(string str)
	{
		return str.Replace(" ", string.Empty);
	}

	public void ResponseFromPHP(int status)
	{
		// filled by the issue for J41
	}

	public void showLoginWithPassword()
	{
		// filled by the issue for J41
	}

	public void ResetLogindetails()
	{
		// filled by the issue for J41
	}

	public void showChallenges()
	{
		// filled by the issue for J41
	}

	public void displayFBFriendForCustomLogin(string fbFriendIDs)
	{
		// filled by the issue for J42
	}

	public void MoveFbUsertoChallenges()
	{
		// filled by the issue for J42
	}
}
