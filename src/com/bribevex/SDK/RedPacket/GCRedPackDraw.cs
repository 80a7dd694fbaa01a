using System;
using com.bribevex.Common;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Reply to redPackDraw: whether the withdrawal was taken, its order id and the balance left (cents).
    /// </summary>
    [Serializable]
    public class GCRedPackDraw : GCBase
    {
        public bool success;
        public string orderId;
        public int redPackTotal;
    }
}
