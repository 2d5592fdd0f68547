using UnityEngine;
using GoogleMobileAds.Api;

public class AdsGameObject : MonoBehaviour {

	public static string interstitialAdUnitID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	private static AdsGameObject instance;
	private bool interstitalRequested = false;
	private InterstitialAd interstitial;

	/// <summary>
	/// Only the first instance survives scene loads; later copies destroy themselves.
	/// </summary>
	void Awake() {
		if(instance) {
			Destroy(gameObject);
		}else{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// Shows the requested ad once it is loaded; the next request loads a fresh one.
	/// </summary>
	public void ShowInterstital() {
		if(interstitalRequested && interstitial.IsLoaded()) {
			interstitial.Show();
			interstitalRequested = false;
		}
	}

	/// <summary>
	/// Loads one interstitial; while one is requested, a further request does nothing.
	/// </summary>
	public void RequestInterstital() {
		if(interstitalRequested) {
			return;
		}
		interstitial = new InterstitialAd(interstitialAdUnitID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
		interstitalRequested = true;
	}
}
