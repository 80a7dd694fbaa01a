using System;

namespace com.bribevex.Common
{
    // Gold taken by video from the more-gold dialog today.
    [Serializable]
    public class MoreGoldData
    {
        public int dailyCount;
    }
}
