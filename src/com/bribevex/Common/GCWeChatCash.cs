using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to juniorWeixinCash: permit false while the withdrawal waits for review; platformMoney is the amount in yuan.
    /// </summary>
    [Serializable]
    public class GCWeChatCash : GCBase
    {
        public bool permit;
        public bool success;
        public float platformMoney;
    }
}
