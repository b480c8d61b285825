// Stand-in for Google Mobile Ads' rewarded video (GoogleMobileAds.Api: RewardBasedVideoAd, AdRequest, Reward, AdFailedToLoadEventArgs): no ad ever loads.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Debug.Log("[GoogleMobileAds] rewarded video " + adUnitId + ": no fill");
			OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded() => false;

		public void Show() { }

		// Test hook: the only way a video plays to its end and grants its reward.
		public void CompleteForTest(string type, double amount) => OnAdRewarded?.Invoke(this, new Reward { Type = type, Amount = amount });
	}
}
