/*
 * Handles the show and cancel buttons of a rewarded-video popup in the ground scene. Awake finds
 * the game model, the ground controller and the ad component by object name, and addEventListener
 * wires the two buttons. Each handler records the player's choice in
 * gameModelScript.rewardedShown, with 1 for show and 2 for cancel, and then asks the model to hide
 * the popup.
 */
using UnityEngine;

public class RewardedVideo : MonoBehaviour {

	public AdIntegrate AdIntegrateScript;
	private GameModel gameModelScript;
	private GroundController GroundControllerScript;
	
	
	public UIButton ShowRewardedVideo;
	public UIButton CancelRewardedVideo;

	public UIButton ShowNoBallRewardedVideo;
	public UIButton CancelNoBallRewardedVideo;
	
	// Use this for initialization
	void Awake()
	{
		
		GroundControllerScript = GameObject.Find("GroundController").GetComponent<GroundController>();
		gameModelScript = GameObject.Find("GUIContainer").GetComponent<GameModel>();

		AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Add events to buttons
	public void addEventListener()
	{

		ShowRewardedVideo.SetValueChangedDelegate(ShowVideo);
		CancelRewardedVideo.SetValueChangedDelegate(CancelVideo);
	}

	public void ShowVideo(IUIObject Control)
	{
		
		UIButton item = Control as UIButton;
		if (item != null)
		{
			Debug.Log("Rewarded video "+CONTROLLER.RewardedType);
				// When no ad is loaded, a request is sent instead; rewardedShown is still set to 1
				// and the popup still closes.
				if(AdIntegrateScript.hasRewardedVideoAdLoaded()){
					AdIntegrateScript.showTheRewardedVideoAd();
				}
				else{
					AdIntegrateScript.requestTheRewardedVideoAd();
				}
			gameModelScript.rewardedShown = 1;
			gameModelScript.HideRewardedPopup(item);
			
			Debug.Log("ShowVideo ::"+CONTROLLER.RewardedType);
		}
	}

	public void CancelVideo(IUIObject Control)
	{
		Debug.Log("CancelVideo");
		// Normal time speed is restored even when Control is not a UIButton.
		Time.timeScale = 1.0f;
		UIButton item = Control as UIButton;
		if (item != null)
		{
			
			gameModelScript.rewardedShown = 2;
			gameModelScript.HideRewardedPopup(item);
		}
	}

}
