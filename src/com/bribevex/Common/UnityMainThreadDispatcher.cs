using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    // Runs actions queued from any thread on the main thread, in its Update.
    public class UnityMainThreadDispatcher : UnitySingletonPersistent<UnityMainThreadDispatcher>
    {
        private readonly Queue<Action> _actions = new Queue<Action>();

        public void Enqueue(Action action)
        {
            lock (_actions)
            {
                _actions.Enqueue(action);
            }
        }

        private void Update()
        {
            while (true)
            {
                Action action;
                lock (_actions)
                {
                    if (_actions.Count == 0)
                    {
                        return;
                    }
                    action = _actions.Dequeue();
                }
                action();
            }
        }
    }
}
