using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to PHONE_DRAW_V2: the prize slot (1-based), its amount and the draws made today.
    /// </summary>
    [Serializable]
    public class GCPhoneDraw : GCBase
    {
        public int pos;
        public int rewardNum;
        public int phoneDrawCount;
    }
}
