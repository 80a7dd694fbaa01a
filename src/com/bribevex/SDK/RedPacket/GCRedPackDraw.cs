using System;
using com.bribevex.Common;

namespace com.bribevex.SDK.RedPacket
{
    // Reply to redPackDraw: whether the withdrawal was taken, its order id and the balance left (cents).
    [Serializable]
    public class GCRedPackDraw : GCBase
    {
        public bool success;
        public string orderId;
        public int redPackTotal;
    }
}
