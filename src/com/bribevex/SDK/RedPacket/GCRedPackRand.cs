using System;
using com.bribevex.Common;

namespace com.bribevex.SDK.RedPacket
{
    // Reply to redPackRand: whether a packet is ready to open.
    [Serializable]
    public class GCRedPackRand : GCBase
    {
        public bool redPackExist;
    }
}
