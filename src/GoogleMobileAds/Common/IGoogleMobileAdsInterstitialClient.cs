using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Call IsLoaded before ShowInterstitial, since showing only presents an ad that has loaded.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an InterstitialAd.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Returns true if the InterstitialAd is loaded.
        bool IsLoaded();

        // Presents the InterstitalAd if loaded.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
    }
}
