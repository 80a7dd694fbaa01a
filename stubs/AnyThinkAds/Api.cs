// Stand-in for the AnyThink ads SDK's AnyThinkAds.Api types that src/AnyThinkAds names. No ad service is
// rebuilt: these are the listener contracts and the placement rectangle, with no behaviour of their own.
namespace AnyThinkAds.Api
{
    public class ATRect
    {
    }

    public interface ATInterstitialAdListener
    {
    }

    public interface ATInterstitialAdPicListener
    {
    }

    public interface ATNativeBannerAdListener
    {
    }
}
