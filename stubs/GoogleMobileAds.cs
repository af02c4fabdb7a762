// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): only the calls AdmobManager
// makes. An ad loads at once; showing it prints one line.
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

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { loaded = true; }

		public bool IsLoaded() => loaded;

		public void Show()
		{
			loaded = false;
			Debug.Log("ad: interstitial " + adUnitId + " shown");
		}
	}
}
