using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Named countdowns: each calls back with the whole seconds left, once when added and then at
    /// every second, ending with 0, after which it is removed.
    /// </summary>
    public class CountDownTimeManager : Singleton<CountDownTimeManager>
    {
        private class CountDown
        {
            public float Remaining;
            public int Reported = int.MinValue;
            public Action<int> OnSecond;
        }

        private readonly Dictionary<string, CountDown> _countDowns = new Dictionary<string, CountDown>();

        // A key already counting is replaced.
        public void AddEveryDelegateToTimeCalc(string key, float seconds, Action<int> onSecond)
        {
            CountDown countDown = new CountDown { Remaining = seconds, OnSecond = onSecond };
            _countDowns[key] = countDown;
            Report(key, countDown);
        }

        public void RemoveFromTimeCalc(string key)
        {
            _countDowns.Remove(key);
        }

        public void Tick(float deltaTime)
        {
            foreach (KeyValuePair<string, CountDown> pair in new List<KeyValuePair<string, CountDown>>(_countDowns))
            {
                CountDown current;
                // Skips one removed or replaced by an earlier callback of this tick.
                if (_countDowns.TryGetValue(pair.Key, out current) && current == pair.Value)
                {
                    current.Remaining -= deltaTime;
                    Report(pair.Key, current);
                }
            }
        }

        private void Report(string key, CountDown countDown)
        {
            int left = Math.Max(0, (int)Math.Ceiling(countDown.Remaining - 0.0001f));
            if (left == countDown.Reported)
            {
                return;
            }
            countDown.Reported = left;
            CountDown current;
            if (left == 0 && _countDowns.TryGetValue(key, out current) && current == countDown)
            {
                // Removed before the callback, so the callback may start the same key again.
                _countDowns.Remove(key);
            }
            if (countDown.OnSecond != null)
            {
                countDown.OnSecond(left);
            }
        }
    }
}
