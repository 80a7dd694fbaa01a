namespace com.bribevex.Common
{
    // The daily refresh by the centre server's clock.
    public class CentreServerDailyRefreshTimeManager : DailyRefreshTimeManager
    {
    }
}
