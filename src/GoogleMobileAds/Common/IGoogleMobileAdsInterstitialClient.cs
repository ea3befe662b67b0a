/*
 * Contract for a platform interstitial client: create it for an ad unit, load, check IsLoaded,
 * show and destroy.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
    internal interface IGoogleMobileAdsInterstitialClient
    {
      void CreateInterstitialAd(string adUnitId);

      void LoadAd(AdRequest request);

      bool IsLoaded();

      void ShowInterstitial();

      void DestroyInterstitial();
  }
}
