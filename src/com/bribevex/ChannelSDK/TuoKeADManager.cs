using com.bribevex.Common;

namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// The TuoKe promotion ads. They grant nothing in this game: their callbacks are only logged.
    /// </summary>
    public static class TuoKeADManager
    {
        public static void callbackHandler(string key, string value)
        {
            LogManager.LogWarning("TuoKe callback", key, value);
        }
    }
}
