using UnityEngine;

public class AdIntegrate : MonoBehaviour {

	public static AdIntegrate instance;
	public bool isRewardedVideoAvailable;

	protected void Awake()
	{
		instance = this;
	}

	public void InitAdIntegrate()
	{
		// filled by the issue for J62
	}

	public void showTheBannerAd()
	{
		// filled by the issue for J62
	}

	public void hideTheBannerAd()
	{
		// filled by the issue for J62
	}

	public void requestTheInterstitialAd()
	{
		// filled by the issue for J62
	}

	public bool IsInterstialReady()
	{
		return false; // filled by the issue for J62
	}

	public void showTheInterstitialAd()
	{
		// filled by the issue for J62
	}

	public bool hasRewardedVideoAdLoaded()
	{
		return isRewardedVideoAvailable;
	}

	public void requestTheRewardedVideoAd()
	{
		// filled by the issue for J38
	}

	public void showTheRewardedVideoAd()
	{
		// filled by the issue for J38
	}
}
