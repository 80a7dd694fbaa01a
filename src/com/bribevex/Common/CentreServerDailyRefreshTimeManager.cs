namespace com.bribevex.Common
{
    /// <summary>
    /// The daily refresh by the centre server's clock.
    /// </summary>
    public class CentreServerDailyRefreshTimeManager : DailyRefreshTimeManager
    {
    }
}
