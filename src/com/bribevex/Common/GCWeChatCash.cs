using System;

namespace com.bribevex.Common
{
    // Reply to juniorWeixinCash: permit false while the withdrawal waits for review; platformMoney is the amount in yuan.
    [Serializable]
    public class GCWeChatCash : GCBase
    {
        public bool permit;
        public bool success;
        public float platformMoney;
    }
}
