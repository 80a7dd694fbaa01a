using System;

namespace com.bribevex.Common
{
    // Today's draws of the one-draw cash chance and when the last was made (ms).
    [Serializable]
    public class PhoneChipSignData
    {
        public int signLuckCount;
        public long signLuckTime;
    }
}
