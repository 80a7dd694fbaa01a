using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to UPGRADE: the tasks after a level was passed.
    /// </summary>
    [Serializable]
    public class GCLevelUp : GCBase
    {
        public List<BallPlayerInfo.Work> taskList;
    }
}
