using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// The phone-chip activity's state as the server last sent it (PHONE_*_V2 replies).
    /// </summary>
    [Serializable]
    public class PhoneChipServerData
    {
        public int phoneSignDay;
        public int phoneChip;
        public int redChip;
        public int phoneDrawCount;
        public long phoneSignMs;
    }
}
