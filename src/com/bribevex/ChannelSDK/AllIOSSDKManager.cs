namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// State of the iOS channel SDK, set by AllIOSSDKCallBack.
    /// </summary>
    public static class AllIOSSDKManager
    {
        public static IOSPlatform PlatformId;
        public static bool haveLogin;

        /// <summary>
        /// The SDK is up once its init answer has named the platform.
        /// </summary>
        public static bool IsInit
        {
            get { return PlatformId != 0; }
        }
    }
}
