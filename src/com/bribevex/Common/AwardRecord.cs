using System;

namespace com.bribevex.Common
{
    // One beginner-gift draw: the task and when it was drawn (ms).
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
