using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Gold taken by video from the more-gold dialog today.
    /// </summary>
    [Serializable]
    public class MoreGoldData
    {
        public int dailyCount;
    }
}
