using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdIntegrate : MonoBehaviour {

	public static AdIntegrate instance;
	public bool isRewardedVideoAvailable;
	private RewardBasedVideoAd rewardBasedVideo;
	private BannerView bannerView;
	private InterstitialAd interstitial;

	protected void Awake()
	{
		instance = this;
	}

	public void InitAdIntegrate()
	{
		requestTheInterstitialAd();
		requestTheRewardedVideoAd();
	}

	public void showTheBannerAd()
	{
		if(bannerView == null)
		{
			bannerView = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
			bannerView.LoadAd(new AdRequest.Builder().Build());
		}
		bannerView.Show();
	}

	public void hideTheBannerAd()
	{
		if(bannerView != null)
		{
			bannerView.Hide();
		}
	}

	public void requestTheInterstitialAd()
	{
		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public bool IsInterstialReady()
	{
		return interstitial != null && interstitial.IsLoaded();
	}

	public void showTheInterstitialAd()
	{
		if(IsInterstialReady())
		{
			interstitial.Show();
		}
		else
		{
			requestTheInterstitialAd();
		}
	}

	public bool hasRewardedVideoAdLoaded()
	{
		return isRewardedVideoAvailable;
	}

	public void requestTheRewardedVideoAd()
	{
		if(rewardBasedVideo == null)
		{
			rewardBasedVideo = RewardBasedVideoAd.Instance;
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		}
		rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID");
	}

	public void showTheRewardedVideoAd()
	{
		if(rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
		{
			isRewardedVideoAvailable = false;
			rewardBasedVideo.Show();
		}
	}

	private void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		isRewardedVideoAvailable = true;
	}

	private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		isRewardedVideoAvailable = false;
		Debug.Log("Rewarded video failed to load: " + args.Message);
	}

	private void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		if(CONTROLLER.RewardedType == "PowerUp")
		{
			if(PowerUpPage.instance == null)
			{
				return;
			}
			string power = PowerUpPage.instance.RandomPowerup();
			CONTROLLER.PopupText = "You got the " + PowerUpPage.instance.RenamePowerup(power) + " power-up.";
			PowerUpPage.instance.ShowPopUp();
			PowerUpPage.instance.EnablePopupIcon(power);
			return;
		}
		int points = (int)args.Amount;
		CONTROLLER.earnedPoints += points;
		CONTROLLER.PowerUpPoints += points;
		SavePlayerPrefs.saveUnSyncedPointsInPlayerPrefs();
		SavePlayerPrefs.SetPowerUpPoints();
		CONTROLLER.PopupText = "You earned " + points + " points.";
		if(PowerUpPage.instance != null)
		{
			PowerUpPage.instance.ShowPopUp();
		}
		else
		{
			GameObject popup = Instantiate(Resources.Load("Prefabs/22_PopupHolder") as GameObject) as GameObject;
			popup.name = "PopupHolder";
			popup.GetComponent<PopupPage>().fromCoins = true;
		}
		if(PowerupPopup2.instance != null)
		{
			PowerupPopup2.instance.UpdateCoins();
		}
		if(ManageScene.activeSceneName() == "MainMenu")
		{
			LandingPage.instance.updatePoints();
		}
	}

	protected void OnDestroy()
	{
		if(rewardBasedVideo != null)
		{
			rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		}
	}
}
