using System;
using com.bribevex.Common;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Reply to redPackDrawRecord: the last withdrawal, if any (amount in cents, createTime in ms).
    /// </summary>
    [Serializable]
    public class GCRedPackDrawRecord : GCBase
    {
        public bool recordExist;
        public bool completed;
        public long createTime;
        public int amount;
        public string orderId;
    }
}
