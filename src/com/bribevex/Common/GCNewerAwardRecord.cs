using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Reply to BEGINNER_DRAW_RECORD: the beginner tasks drawn, with when (ms).
    /// </summary>
    [Serializable]
    public class GCNewerAwardRecord : GCBase
    {
        public List<Record> records;

        [Serializable]
        public class Record
        {
            public int taskId;
            public long noticeTime;
        }
    }
}
