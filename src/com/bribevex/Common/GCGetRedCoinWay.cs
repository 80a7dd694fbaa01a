using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to RED_PACK_COIN: the red-packet coin records with the new one.
    /// </summary>
    [Serializable]
    public class GCGetRedCoinWay : GCBase
    {
        public List<BallPlayerInfo.RedCoinRecord> redPackCoinRecord;
    }
}
