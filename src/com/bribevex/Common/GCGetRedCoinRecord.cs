using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to RED_PACK_COIN_RECORD: the red-packet coin records.
    /// </summary>
    [Serializable]
    public class GCGetRedCoinRecord : GCBase
    {
        public List<BallPlayerInfo.RedCoinRecord> redPackCoinRecord;
    }
}
