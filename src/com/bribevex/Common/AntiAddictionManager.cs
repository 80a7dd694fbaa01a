using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// The end of the play-time ban that the anti-addiction notice shows.
    /// </summary>
    public class AntiAddictionManager : Singleton<AntiAddictionManager>
    {
        // When the ban ends, in ms.
        public long EndTime { get; private set; }

        // Seconds until EndTime.
        public float RemainEndTime
        {
            get { return Math.Max(0, (EndTime - ManagerMediator.SystemTimeManager.ServerTime) / 1000f); }
        }
    }
}
