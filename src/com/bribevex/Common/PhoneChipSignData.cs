using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Today's draws of the one-draw cash chance and when the last was made (ms).
    /// </summary>
    [Serializable]
    public class PhoneChipSignData
    {
        public int signLuckCount;
        public long signLuckTime;
    }
}
