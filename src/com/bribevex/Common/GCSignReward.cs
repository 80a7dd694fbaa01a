using System;

namespace com.bribevex.Common
{
    // Reply to SIGN_REWARD: the red-packet coins after the reward, and the reward.
    [Serializable]
    public class GCSignReward : GCBase
    {
        public long redPackCoin;
        public long reward;
    }
}
