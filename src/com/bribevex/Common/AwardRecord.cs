using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// One beginner-gift draw: the task and when it was drawn (ms).
    /// </summary>
    [Serializable]
    public class AwardRecord
    {
        public int taskId;
        public long noticeTime;

        public AwardRecord(int taskId, long noticeTime)
        {
            this.taskId = taskId;
            this.noticeTime = noticeTime;
        }
    }
}
