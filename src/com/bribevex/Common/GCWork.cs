using System;
using System.Collections.Generic;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to TASK_WORK: the tasks with the started job.
    /// </summary>
    [Serializable]
    public class GCWork : GCBase
    {
        public List<BallPlayerInfo.Work> taskList;
    }
}
