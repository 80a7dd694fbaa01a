using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to PHONE_INIT_V2: the phone-chip activity state the server keeps.
    /// </summary>
    [Serializable]
    public class GCPhoneInit : GCBase
    {
        public int phoneSignDay;
        public int phoneChip;
        public int redChip;
        public int phoneDrawCount;
        public long phoneSignMs;
    }
}
