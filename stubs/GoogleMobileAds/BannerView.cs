// Stand-in for Google Mobile Ads' banner and interstitial (GoogleMobileAds.Api: BannerView, InterstitialAd, AdSize, AdPosition): no ad ever loads.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class BannerView
	{
		readonly string unit;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { unit = adUnitId; }
		public void LoadAd(AdRequest request) => Debug.Log("[GoogleMobileAds] banner " + unit + ": no fill");
		public void Show() { }
		public void Hide() { }
	}

	public class InterstitialAd
	{
		readonly string unit;
		public InterstitialAd(string adUnitId) { unit = adUnitId; }
		public void LoadAd(AdRequest request) => Debug.Log("[GoogleMobileAds] interstitial " + unit + ": no fill");
		public bool IsLoaded() => false;
		public void Show() { }
	}
}
