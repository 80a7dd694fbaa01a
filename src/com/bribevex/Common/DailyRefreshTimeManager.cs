namespace com.bribevex.Common
{
    // The daily refresh by the game server's clock (ManagerMediator.DailyRefreshTimeManager);
    // nothing in the game waits for a new day through it yet.
    public class DailyRefreshTimeManager
    {
    }
}
