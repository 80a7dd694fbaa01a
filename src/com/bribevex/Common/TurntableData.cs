using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// The lucky wheel: spins today, spins toward the bonus, all spins, and a red packet being won
    /// through the wheel (its amount in hundredths).
    /// </summary>
    [Serializable]
    public class TurntableData
    {
        public int dailyCount;
        public int drawTimes;
        public int totalCount;
        public bool isTurntableRedpacket;
        public int redpacketNum;
    }
}
