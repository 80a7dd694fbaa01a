using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to PAPER_MONEY_FREE: the wallet after a free collect; paperMoneyFree is what it gave.
    /// </summary>
    [Serializable]
    public class GCWalletFreeReward : GCBase
    {
        public int paperMoneyLevel;
        public int paperMoneyFreeCount;
        public long paperMoney;
        public long paperMoneyFreeTime;
        public long paperMoneyFree;
    }
}
