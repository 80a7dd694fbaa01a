using System;
using System.Globalization;
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.Common
{
    // Play-time limit for minors: a player whose real-name identity says under 18 may not play
    // from 22:00 to 08:00. Check opens the notice with the time play may go on again.
    public class AntiAddictionManager : Singleton<AntiAddictionManager>
    {
        private const string BirthdayKey = "RealNameBirthday";
        private const int AdultAge = 18;
        private const int BanStartHour = 22;
        private const int BanEndHour = 8;

        // When the ban ends, in ms.
        public long EndTime { get; private set; }

        // Seconds until EndTime.
        public float RemainEndTime
        {
            get { return Math.Max(0, (EndTime - ManagerMediator.SystemTimeManager.ServerTime) / 1000f); }
        }

        public bool IsMinor
        {
            get
            {
                DateTime birthday;
                if (!DateTime.TryParseExact(PlayerPrefs.GetString(BirthdayKey, ""), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthday))
                {
                    return false;
                }
                return birthday.AddYears(AdultAge) > SystemTimeManager.ToLocal(ManagerMediator.SystemTimeManager.ServerTime);
            }
        }

        // An 18-character id number holds the birthday at characters 7..14. False when the name or
        // number is not valid.
        public bool Authenticate(string realName, string idNumber)
        {
            DateTime birthday;
            if (string.IsNullOrEmpty(realName) || null == idNumber || idNumber.Length != 18
                || !DateTime.TryParseExact(idNumber.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthday))
            {
                return false;
            }
            PlayerPrefs.SetString(BirthdayKey, birthday.ToString("yyyyMMdd"));
            return true;
        }

        // True when play is banned now; the notice is then opened.
        public bool Check()
        {
            DateTime now = SystemTimeManager.ToLocal(ManagerMediator.SystemTimeManager.ServerTime);
            if (!IsMinor || (now.Hour < BanStartHour && now.Hour >= BanEndHour))
            {
                return false;
            }
            DateTime end = now.Date.AddHours(BanEndHour);
            if (end <= now)
            {
                end = end.AddDays(1);
            }
            EndTime = ManagerMediator.SystemTimeManager.ServerTime + (long)(end - now).TotalMilliseconds;
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.AntiAddiction });
            return true;
        }
    }
}
