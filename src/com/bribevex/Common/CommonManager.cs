/*
 * Builds each manager that needs no engine object once, in the singleton's constructor, and
 * exposes it through a read-only property. Tick, once per frame, advances the task queue and then
 * the countdowns.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// The game-wide managers that need no engine object. The boot ticks it once per frame.
    /// </summary>
    public class CommonManager : Singleton<CommonManager>
    {
        public DataManager DataManager { get; private set; }
        public GuidGenerator GuidGenerator { get; private set; }
        public SystemTimeManager SystemTimeManager { get; private set; }
        /// <summary>
        /// A second, separate SystemTimeManager instance, so the centre server's clock is kept
        /// apart from the game server's.
        /// </summary>
        public SystemTimeManager CentreServerSystemTimeManager { get; private set; }
        public HttpManager HttpManager { get; private set; }
        public TaskQueueManager TaskQueueManager { get; private set; }
        public DailyRefreshTimeManager DailyRefreshTimeManager { get; private set; }
        public CentreServerDailyRefreshTimeManager CentreServerDailyRefreshTimeManager { get; private set; }

        public CommonManager()
        {
            DataManager = new DataManager();
            GuidGenerator = new GuidGenerator();
            SystemTimeManager = new SystemTimeManager();
            CentreServerSystemTimeManager = new SystemTimeManager();
            HttpManager = new HttpManager();
            TaskQueueManager = new TaskQueueManager();
            DailyRefreshTimeManager = new DailyRefreshTimeManager();
            CentreServerDailyRefreshTimeManager = new CentreServerDailyRefreshTimeManager();
        }

        public void Tick(float deltaTime)
        {
            TaskQueueManager.Tick(deltaTime);
            // The countdowns are their own singleton rather than one of these properties;
            // deltaTime is taken as seconds, as the countdowns subtract it from seconds remaining.
            Singleton<CountDownTimeManager>.Instance.Tick(deltaTime);
        }
    }
}
