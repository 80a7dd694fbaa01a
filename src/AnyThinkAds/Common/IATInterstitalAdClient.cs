/*
 * Two client contracts for interstitial ads, one per listener type. Each loads, reports readiness
 * or status, shows and clears cached ads by placement id. Extra options are passed as a JSON
 * string.
 */
using AnyThinkAds.Api;


namespace AnyThinkAds.Common
{
    public interface IATInterstitialAdClient
    {
        void loadInterstitialAd(string placementId, string mapJson);
        void setListener(ATInterstitialAdListener listener);
        bool hasInterstitialAdReady(string placementId);
        string checkAdStatus(string placementId);
        void showInterstitialAd(string placementId, string mapJson);
        void cleanCache(string placementId);
    }

    /// <summary>
    /// Same operations as IATInterstitialAdClient; the only difference is that it takes an
    /// ATInterstitialAdPicListener.
    /// </summary>
    public interface IATInterstitialAdPicClient
    {
        void loadInterstitialAd(string placementId, string mapJson);
        void setListener(ATInterstitialAdPicListener listener);
        bool hasInterstitialAdReady(string placementId);
        string checkAdStatus(string placementId);
        void showInterstitialAd(string placementId, string mapJson);
        void cleanCache(string placementId);
    }
}
