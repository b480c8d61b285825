/*
 * Polls AdIntegrate every two seconds, showing the active reward icon when a rewarded video is
 * available, or else the plain icon and the inactive button.
 */
using UnityEngine;
using System.Collections;

public class RewardIcon : MonoBehaviour {

	private AdIntegrate AdIntegrateScript;
	public UIButton RewardedIcon;
	public UIButton ActiveRewardedIcon;
	public UIButton InactiveRewardedButton;

	// Use this for initialization
	void Start () {
		AdIntegrateScript=GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();

		StartCoroutine (CheckRewardedState ());
	}

	public IEnumerator CheckRewardedState(){		
		

		if (AdIntegrateScript.isRewardedVideoAvailable == true) {
			ActiveRewardedIcon.gameObject.SetActive (true);
			RewardedIcon.gameObject.SetActive (false);
			InactiveRewardedButton.gameObject.SetActive (false);
		} else {
			ActiveRewardedIcon.gameObject.SetActive (false);
			RewardedIcon.gameObject.SetActive (true);
			InactiveRewardedButton.gameObject.SetActive (true);
		}



		// Each pass waits and then starts a new coroutine rather than looping, so the check
		// repeats for as long as this object keeps running coroutines.
		yield return new WaitForSeconds (2);
		StartCoroutine (CheckRewardedState ());
	}
	// Update is called once per frame
	void Update () {

	}
}
