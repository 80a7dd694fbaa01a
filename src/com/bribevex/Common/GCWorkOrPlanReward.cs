using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to TASK_REWARD: the tasks and wallet after the reward.
    /// </summary>
    [Serializable]
    public class GCWorkOrPlanReward : GCBase
    {
        public List<BallPlayerInfo.Work> taskList;
        public long paperMoney;
        public int paperMoneyLevel;
    }
}
