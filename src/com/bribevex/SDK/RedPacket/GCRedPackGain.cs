using System;
using com.bribevex.Common;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Reply to redPackGain: the packet's amount and the balance, in cents, and whether another waits.
    /// </summary>
    [Serializable]
    public class GCRedPackGain : GCBase
    {
        public int amount;
        public int redPackTotal;
        public bool redPackExist;
    }
}
