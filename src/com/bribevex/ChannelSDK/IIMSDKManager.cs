/*
 * Channel SDK ad manager contract covering rewarded video, banner, interstitial, picture
 * interstitial and native ads. Each ad kind has load, show, readiness and cleanup calls. The file
 * also declares an iOS platform enum with fixed numeric values.
 */
using System;

namespace com.bribevex.ChannelSDK
{
    public interface IADSDKManager
    {
        void InitSDK();
        void loadVideo();
        /// <summary>
        /// The caller supplies separate callbacks for the success and failure outcomes of showing
        /// the video.
        /// </summary>
        void showVideo(Action successfunc, Action failfunc);
        bool isVideoReady();
        void cleanVideoAD();
        void loadBannerAd();
        void showBannerAdRect();
        void showBannerAd();
        void removeBannerAd();
        void hideBannerAd();
        void reshowBannerAd();
        bool readyBannerAd();
        void loadInterstitialAd(Action loadsuccess);
        void showInterstitialAd(Action showsuccess);
        bool readyInterstitialAd();
        void loadInterstitialPicAd(Action loadsuccess);
        void showInterstitialPicAd(Action showsuccess);
        bool readyInterstitialPicAd();
        void loadNative();
        void loadNative(Action loadsuccess);
        void showNative();
        void showNative(int posy);
        void showNativeDown();
        void showNativeTop();
        void showNativeMiddle();
        bool readyNative();
        void cleanNative();
    }

    /// <summary>
    /// Explicit values keep these platform ids fixed when they are converted to or compared as
    /// integers.
    /// </summary>
    public enum IOSPlatform
    {
        IOSQUICK = 12,
        IOSAPPSTORE = 17
    }
}
