using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to VIDEO: the counts and wallet after the video of the given type.
    /// </summary>
    [Serializable]
    public class GCVideo : GCBase
    {
        public VideoType type;
        public int videoCount;
        public int paperMoneyLevel;
        public int paperMoneyVideoCount;
        public long paperMoney;
        public List<BallPlayerInfo.Work> taskList;
    }
}
