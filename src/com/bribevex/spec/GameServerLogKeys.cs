namespace com.bribevex.spec
{
    // Keys of the client reports (system_client_report) sent to the Ball2k server.
    public static class GameServerLogKeys
    {
        public const string PlayerLevel = "playerLevel";
    }
}
