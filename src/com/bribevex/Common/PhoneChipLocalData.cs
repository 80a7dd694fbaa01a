using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// The phone-chip activity's counts kept on this device; the daily ones start again each day.
    /// </summary>
    [Serializable]
    public class PhoneChipLocalData
    {
        public int haveChouJiangTimes;
        public int showVideoCount;
        public int openRedPacketCount;
        public long lastGetChouJiangTime;
        // The one-draw cards may be clicked (set while their question-mark animation plays).
        [NonSerialized]
        public bool IsCashOutCanClick;
    }
}
