using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Runs the started task queues, one step per tick; a group name lets callers cancel together.
    /// </summary>
    public class TaskQueueManager
    {
        private readonly List<TaskQueue> _running = new List<TaskQueue>();

        public TaskQueue Create(string group = null)
        {
            return new TaskQueue(this, group);
        }

        // action runs once delay seconds have passed.
        public TaskQueue DelayAction(Action action, float delay, string group = null)
        {
            return Create(group).AddTaskQueue(null, delay).Start(action);
        }

        // start runs now, end after delay seconds.
        public TaskQueue DelayAction(Action start, Action end, float delay, string group)
        {
            return Create(group).AddTaskQueue(start, null, null, null, delay).Start(end);
        }

        // start runs now, end once until() holds.
        public TaskQueue DelayAction(Action start, Action end, Func<bool> until)
        {
            return Create().AddTaskQueue(start, null, null, until, 0).Start(end);
        }

        // Cancels every running queue of the group.
        public void StopGroup(string group)
        {
            foreach (TaskQueue queue in _running)
            {
                if (group != null && queue.Group == group)
                {
                    queue.Stop();
                }
            }
        }

        internal void Run(TaskQueue queue)
        {
            _running.Add(queue);
        }

        public void Tick(float deltaTime)
        {
            foreach (TaskQueue queue in _running.ToArray())
            {
                queue.Tick(deltaTime);
            }
            _running.RemoveAll(q => q.IsStopped || q.IsFinished);
        }
    }
}
