/*
 * Runs work on Unity's main thread on behalf of other threads, and runs actions on the thread
 * pool. A single "[Loom]" GameObject is created on first use and kept across scene loads, and it
 * owns locked queues. RunOnMainThread adds to these queues from any thread. Each Update moves the
 * due items into local lists under the lock and runs them after releasing it, so a queued action
 * can enqueue more without deadlocking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
    /// <summary>
    /// Upper bound on concurrently running pool actions; RunAsync waits while numThreads is at this
    /// value.
    /// </summary>
    public static int MaxThreads = 8;
    static int numThreads;
    private static Loom sharedInstance = null;
    public static Loom Instance
    {
        get
        {
            InitializeInstance();
            return sharedInstance;
        }
    }

    /// <summary>
    /// 跟上一个 Instance 等价
    /// </summary>
    public static Loom GetInstance()
    {
        return Instance;
    }
    
    public struct DelayedQueueItem
    {
        public float time;
        public Action action;
    }

    readonly List<Action> _actions = new List<Action>();
    readonly List<DelayedQueueItem> _delayed = new List<DelayedQueueItem>();
    readonly List<DelayedQueueItem> _currentDelayed = new List<DelayedQueueItem>();
    readonly List<Action> _currentActions = new List<Action>();
    readonly List<Action> repeatings = new List<Action>();

    private static bool applicationIsQuitting = false;

    private static bool _initialized;

    // Time.time as of the latest main-thread frame, readable from any thread.
    private volatile float _frameTime;

    private static void InitializeInstance()
    {
        if (!_initialized)
        {
            if (applicationIsQuitting)
            {
                return;
            }
            _initialized = true;
            var g = new GameObject("[Loom]");
            DontDestroyOnLoad(g);
            sharedInstance = g.AddComponent<Loom>();
        }
    }

    /// <summary>
    /// Delay is measured from _frameTime, the Time.time of the last frame. With _frameTime 10 and
    /// delayTime 2, the action runs in the first Update where Time.time is at least 12.
    /// </summary>
    public static void RunOnMainThread(Action action, float delayTime = 0f)
    {
        if (delayTime > 0)
        {
            lock (Instance._delayed)
            {
                Instance._delayed.Add(new DelayedQueueItem
                {
                    time = Instance._frameTime + delayTime,
                    action = action
                });
            }
        }
        else
        {
            lock (Instance._actions)
            {
                Instance._actions.Add(action);
            }
        }
    }

    public static void AddInterval(Action action)
    {
        Instance.repeatings.Add(action);
    }


    private static Thread RunAsync(Action a)
    {
        InitializeInstance();
        // Sleeps in 1 ms steps until a slot frees up; the counter is incremented only after the
        // wait.
        while (numThreads >= MaxThreads)
        {
            Thread.Sleep(1);
        }
        Interlocked.Increment(ref numThreads);
        ThreadPool.QueueUserWorkItem(RunAction, a);
        return null;
    }


    /// <summary>
    /// Exceptions from the action stop here, and the finally block frees the slot taken in
    /// RunAsync.
    /// </summary>
    private static void RunAction(object action)
    {
        try
        {
            ((Action)action)();
        }

        catch
        {

        }

        finally
        {
            Interlocked.Decrement(ref numThreads);
        }
    }


    /// <summary>
    /// A Loom placed in a scene also becomes the shared instance, so InitializeInstance will not
    /// build a second one.
    /// </summary>
    void Awake()
    {
        applicationIsQuitting = false;
        sharedInstance = this;
        _initialized = true;
        _frameTime = Time.time;
    }

    public void OnDestroy()
    {
        applicationIsQuitting = true;
    }

    void Start()
    {
    }

    void OnDisable()
    {
        if (sharedInstance == this)
        {
            sharedInstance = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        _frameTime = Time.time;
        lock (_actions)
        {
            _currentActions.Clear();
            _currentActions.AddRange(_actions);
            _actions.Clear();
        }

        // Actions passed to AddInterval are appended after the queued ones on every frame and are
        // never removed.
        _currentActions.AddRange(repeatings);

        foreach (var a in _currentActions)
        {
            a();
        }
        lock (_delayed)
        {
            _currentDelayed.Clear();
            // Items are removed from _delayed while still under the lock and run outside it, so
            // each one runs once.
            _currentDelayed.AddRange(_delayed.Where(d => d.time <= Time.time));
            foreach (var item in _currentDelayed)
                _delayed.Remove(item);
        }

        foreach (var delayed in _currentDelayed)
        {
            delayed.action();
        }

    }
}
