using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    // Reply to RED_PACK_COIN_RECORD: the red-packet coin records.
    [Serializable]
    public class GCGetRedCoinRecord : GCBase
    {
        public List<BallPlayerInfo.RedCoinRecord> redPackCoinRecord;
    }
}
