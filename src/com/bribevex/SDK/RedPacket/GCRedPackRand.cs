using System;
using com.bribevex.Common;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// Reply to redPackRand: whether a packet is ready to open.
    /// </summary>
    [Serializable]
    public class GCRedPackRand : GCBase
    {
        public bool redPackExist;
    }
}
