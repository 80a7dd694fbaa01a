using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Tasks run one after another, ticked by TaskQueueManager. A task runs its start action when it
    /// begins and is done once its delay has passed and its condition (if any) holds; then the next
    /// task begins. After the last one the queue's done action runs.
    /// </summary>
    public class TaskQueue
    {
        private class Task
        {
            public Action Start;
            public Func<bool> IsDone;
            public float Delay;
            public float Elapsed;
        }

        private readonly TaskQueueManager _manager;
        private readonly List<Task> _tasks = new List<Task>();
        private int _current = -1;
        private Action _onAllDone;

        public string Group { get; private set; }
        public bool IsFinished { get; private set; }
        public bool IsStopped { get; private set; }

        public TaskQueue(TaskQueueManager manager, string group)
        {
            _manager = manager;
            Group = group;
        }

        // 0..1: finished tasks, plus the time-based share of the running one.
        public float ProcessedPercent
        {
            get
            {
                if (IsFinished || _tasks.Count == 0)
                {
                    return IsFinished ? 1 : 0;
                }
                int done = Math.Max(0, _current);
                float part = 0;
                if (_current >= 0 && _tasks[_current].IsDone == null && _tasks[_current].Delay > 0)
                {
                    part = Math.Min(1, _tasks[_current].Elapsed / _tasks[_current].Delay);
                }
                return (done + part) / _tasks.Count;
            }
        }

        public TaskQueue AddTaskQueue(Action start, float delay)
        {
            return AddTaskQueue(start, null, null, null, delay);
        }

        public TaskQueue AddTaskQueue(Action start, Action<float> update, Action end, Func<bool> isDone, float delay)
        {
            _tasks.Add(new Task { Start = start, IsDone = isDone, Delay = delay });
            return this;
        }

        // Begins the first task now; onAllDone runs after the last task is done.
        public TaskQueue Start(Action onAllDone)
        {
            if (_current >= 0 || IsStopped)
            {
                return this;
            }
            _onAllDone = onAllDone;
            _current = 0;
            _manager.Run(this);
            if (_tasks.Count > 0 && _tasks[0].Start != null)
            {
                _tasks[0].Start();
            }
            return this;
        }

        // Cancels the queue: no further task or done action runs.
        public void Stop()
        {
            IsStopped = true;
        }

        internal void Tick(float deltaTime)
        {
            if (IsStopped || IsFinished)
            {
                return;
            }
            if (_current < _tasks.Count)
            {
                Task task = _tasks[_current];
                task.Elapsed += deltaTime;
                if (task.Elapsed < task.Delay || (task.IsDone != null && !task.IsDone()))
                {
                    return;
                }
                _current++;
                if (_current < _tasks.Count)
                {
                    if (_tasks[_current].Start != null)
                    {
                        _tasks[_current].Start();
                    }
                    return;
                }
            }
            IsFinished = true;
            if (_onAllDone != null)
            {
                _onAllDone();
            }
        }
    }
}
