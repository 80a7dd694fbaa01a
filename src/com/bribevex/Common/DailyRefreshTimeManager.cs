namespace com.bribevex.Common
{
    /// <summary>
    /// The daily refresh by the game server's clock (ManagerMediator.DailyRefreshTimeManager).
    /// </summary>
    public class DailyRefreshTimeManager
    {
    }
}
