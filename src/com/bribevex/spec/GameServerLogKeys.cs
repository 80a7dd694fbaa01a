namespace com.bribevex.spec
{
    /// <summary>
    /// Keys of the client reports (system_client_report) sent to the Ball2k server.
    /// </summary>
    public static class GameServerLogKeys
    {
        public const string PlayerLevel = "playerLevel";
        public const string MissionLevel = "missionLevel";
    }
}
