using com.bribevex.ChannelSDK;

namespace com.bribevex.nativecode
{
    /// <summary>
    /// Values the native build reports about itself.
    /// </summary>
    public static class NativeCodeGlobalInterface
    {
        /// <summary>
        /// Whether the native build is a debug build (turns on the red-packet logs).
        /// </summary>
        public static bool IsDebug()
        {
            return AllSDKManager.CallSDK("isDebug", "{}") == "true";
        }
    }
}
