using System;
using com.bribevex.Common;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Reply to redPackInfo: the SDK's player id, the balance in cents and whether a packet waits.
    /// </summary>
    [Serializable]
    public class GCRedPackInfo : GCBase
    {
        public string id;
        public int redPackTotal;
        public bool redPackExist;
    }
}
