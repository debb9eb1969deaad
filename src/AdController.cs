/*
 * Creates and loads the banner and interstitial ads that the other controllers reach through these
 * static fields. Start clears the shared ad-visibility flag, then calls AdmobInitialize. Each call
 * destroys any existing ad first, so a repeat call replaces both ads instead of leaving the old
 * ones alive.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdController : MonoBehaviour {

	public static BannerView bannerView ;
	public static InterstitialAd interstitialAd;


	// Use this for initialization
	void Start () {
		GamePlayController.isAdShowing = false;
		AdmobInitialize ();
	}
		
	public static void AdmobInitialize() {

		string adUnitIdBanner = "YOUR_BANNER_AD_UNIT_ID";
		string adUnitIdInterstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		if (interstitialAd != null)
			interstitialAd.Destroy ();
		interstitialAd = new InterstitialAd (adUnitIdInterstitial);
		AdRequest requestInterstitial = new AdRequest.Builder ().Build ();
		interstitialAd.LoadAd (requestInterstitial);
		if (bannerView != null)
			bannerView.Destroy ();
		bannerView = new BannerView (adUnitIdBanner, AdSize.Banner, AdPosition.Top);
		AdRequest requestBanner = new AdRequest.Builder().Build();
		bannerView.LoadAd(requestBanner);
		bannerView.AdLoaded += new System.EventHandler<System.EventArgs> (AdLoded);			
		bannerView.AdFailedToLoad += new System.EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> (AdFailedToLoad);
	}

	/// <summary>
	/// When the banner loads, this keeps the banner hidden but still sets the flag that moves the
	/// gameplay score text down.
	/// </summary>
	public static void AdLoded(object sender, System.EventArgs e){
		bannerView.Hide ();
		GamePlayController.isAdShowing = true;
	}

	public static void AdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs e){
		GamePlayController.isAdShowing = false;

	}

}
