using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour 
{
	public string InterstitialId;
	InterstitialAd interstitial;

	void Awake () 
	{
		RequestInterstitial();
	}

	void RequestInterstitial()
	{
		interstitial = new InterstitialAd(InterstitialId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// Shows the interstitial when one is loaded, then requests the next.
	/// </summary>
	public void ShowInterstitial()
	{
		if(interstitial.IsLoaded()){
			interstitial.Show();
			RequestInterstitial();
		}
	}

	// name is the game's package name on the store.
	public void CallURL(string name)
	{
		Application.OpenURL("market://details?id=" + name);
	}
}
