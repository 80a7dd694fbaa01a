using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to SIGN_REWARD: the red-packet coins after the reward, and the reward.
    /// </summary>
    [Serializable]
    public class GCSignReward : GCBase
    {
        public long redPackCoin;
        public long reward;
    }
}
