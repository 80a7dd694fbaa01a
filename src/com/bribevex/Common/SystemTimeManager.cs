using System;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Server time in milliseconds: the last value the server sent (or the local clock before
    /// that), advanced by the game's real-time clock since it was set.
    /// </summary>
    public class SystemTimeManager
    {
        private long _serverTimeAtSet = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        private float _clockAtSet = Time.realtimeSinceStartup;

        public long ServerTime
        {
            get { return _serverTimeAtSet + (long)((Time.realtimeSinceStartup - _clockAtSet) * 1000); }
            set
            {
                _serverTimeAtSet = value;
                _clockAtSet = Time.realtimeSinceStartup;
            }
        }

        // Seconds since the game started.
        public long GetCurrentRunTimeBySeconds()
        {
            return (long)Time.realtimeSinceStartup;
        }

        // Whether the time (ms) falls on the same local calendar day as the server time.
        public bool IsToday(long timeInMs)
        {
            return ToLocal(timeInMs).Date == ToLocal(ServerTime).Date;
        }

        public static DateTime ToLocal(long timeInMs)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(timeInMs).LocalDateTime;
        }

        // 3725 -> "01:02:05".
        public static string GetTimeHourMinuteSecondFormat(long seconds)
        {
            seconds = Math.Max(0, seconds);
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        // A time in ms as local "yyyy-MM-dd HH:mm:ss".
        public static string GetTimeYearMonthDayHourMinuteSecondFormat(long timeInMs)
        {
            return ToLocal(timeInMs).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
