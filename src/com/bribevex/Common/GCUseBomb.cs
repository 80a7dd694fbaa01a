using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to USE_WELFARE: the tasks after a prop was used.
    /// </summary>
    [Serializable]
    public class GCUseBomb : GCBase
    {
        public List<BallPlayerInfo.Work> taskList;
    }
}
