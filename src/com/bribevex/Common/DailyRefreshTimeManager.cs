using System;

namespace com.bribevex.Common
{
    // Raises OnDailyRefresh once when the day of its time manager's server time changes.
    public class DailyRefreshTimeManager
    {
        public event Action OnDailyRefresh;

        private readonly SystemTimeManager _timeManager;
        private DateTime _day;

        public DailyRefreshTimeManager(SystemTimeManager timeManager)
        {
            _timeManager = timeManager;
            _day = SystemTimeManager.ToLocal(timeManager.ServerTime).Date;
        }

        public void Tick()
        {
            DateTime day = SystemTimeManager.ToLocal(_timeManager.ServerTime).Date;
            if (day != _day)
            {
                _day = day;
                if (OnDailyRefresh != null)
                {
                    OnDailyRefresh();
                }
            }
        }
    }
}
