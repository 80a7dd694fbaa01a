using com.bribevex.Common;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// The servers the red-packet SDK talks to. The SDK's server is reached under the game
    /// server's address (setting GAME_SERVER_URL, see ConfigManager.AppInfoConfig.ServerBaseURL).
    /// </summary>
    public static class ConnectManager
    {
        public enum connectEnum
        {
            SDKServer,
        }

        public static string GetUrl(int connection)
        {
            return ConfigManager.AppInfoConfig.ServerBaseURL + "redPack.htm";
        }
    }
}
