using System;
using com.bribevex.Common;
using com.bribevex.Context.Game.RedPacket;

namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// The game's entry to the ad SDK (an IADSDKManager) and to the red-packet values the SDK is
    /// configured with.
    /// </summary>
    public static class IdiomSDKManager
    {
        /// <summary>
        /// Whether a native ad is on screen (set by TowerModel).
        /// </summary>
        public static bool isShowNative;

        private static IADSDKManager Ads
        {
            get { return AndroidADSDKManager.Instance; }
        }

        /// <summary>
        /// Plays a rewarded video: ok runs (after the key/value report) only when it was watched to
        /// the end; otherwise fail runs.
        /// </summary>
        public static void ShowVideo(Action ok, Action fail, string key, string value)
        {
            Ads.showVideo(() =>
            {
                AllSDKManager.Report("video", key, value);
                if (ok != null)
                {
                    ok();
                }
            }, () =>
            {
                LogManager.LogWarning("video failed", value);
                if (fail != null)
                {
                    fail();
                }
            });
        }

        public static void loadBannerAd() { Ads.loadBannerAd(); }
        public static void removeBannerAd() { Ads.removeBannerAd(); }

        public static bool readyInterstitialAd() { return Ads.readyInterstitialAd(); }
        public static void loadInterstitialAd() { Ads.loadInterstitialAd(null); }
        public static void showInterstitialAd(Action showSuccess) { Ads.showInterstitialAd(showSuccess); }

        /// <summary>
        /// The splash slot: shows an interstitial at once when one is loaded.
        /// </summary>
        public static void showInterstitialAdNow()
        {
            if (Ads.readyInterstitialAd())
            {
                Ads.showInterstitialAd(null);
            }
            else
            {
                Ads.loadInterstitialAd(null);
            }
        }

        public static bool readyInterstitialPicAd() { return Ads.readyInterstitialPicAd(); }
        public static void loadInterstitialPicAd() { Ads.loadInterstitialPicAd(null); }
        public static void showInterstitialPicAd(Action showsuccess) { Ads.showInterstitialPicAd(showsuccess); }

        public static bool readyNative() { return Ads.readyNative(); }
        public static void loadNative() { Ads.loadNative(); }
        public static void loadNative(Action loadSuccess) { Ads.loadNative(loadSuccess); }
        public static void showNative(int posy) { Ads.showNative(posy); }
        public static void cleanNative() { Ads.cleanNative(); }

        /// <summary>
        /// Cash-out threshold the SDK is configured with; the model's current one when it has none.
        /// </summary>
        public static int GetRedValue()
        {
            int value;
            return int.TryParse(AllSDKManager.CallSDK("getRedValue", "{}"), out value) && value > 0
                ? value
                : Singleton<RedPacketModel>.Instance.CanGetCashLimit;
        }

        /// <summary>
        /// Package name the red-packet server knows the game by; empty lets the game use its own.
        /// </summary>
        public static string GetRedPackageName()
        {
            return AllSDKManager.CallSDK("getRedPackageName", "{}") ?? "";
        }
    }
}
