/*
 * Callback interfaces a caller implements to receive an integer user location, and to learn
 * whether SDK initialization succeeded or failed.
 */
namespace AnyThinkAds.Api
{
    public interface ATGetUserLocationListener
    {
        void didGetUserLocation(int location);
    }

    public interface ATSDKInitListener
    {
        void initSuccess();
        void initFail(string message);
    }
}
