using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named repeating timers. The first timer creates a hidden "TimerManager" object whose Update
/// drives every timer on unscaled time, so countdowns keep running while the game is paused.
/// </summary>
public static class TimerManager
{
    class Timer
    {
        public float Interval;
        public float Elapsed;
        public Action<object[]> Callback;
        public object[] Args;
    }

    /// <summary>
    /// The component that ticks the timers. The timers live on it, so destroying its object
    /// ends them all.
    /// </summary>
    class TimerRunner : MonoBehaviour
    {
        public Dictionary<string, Timer> Timers = new Dictionary<string, Timer>();

        void Update()
        {
            if (Timers.Count == 0)
            {
                return;
            }
            float _dt = Time.unscaledDeltaTime;
            // A callback may add or destroy timers, so the keys are copied first and each timer
            // is looked up again before it is ticked.
            List<string> _keys = new List<string>(Timers.Keys);
            foreach (string _key in _keys)
            {
                Timer _timer;
                if (!Timers.TryGetValue(_key, out _timer))
                {
                    continue;
                }
                _timer.Elapsed += _dt;
                if (_timer.Elapsed < _timer.Interval)
                {
                    continue;
                }
                // Keeps the remainder so the ticks stay on the interval grid; a long frame fires
                // once, not once per missed interval.
                _timer.Elapsed = _timer.Interval > 0 ? _timer.Elapsed % _timer.Interval : 0;
                _timer.Callback(_timer.Args);
            }
        }
    }

    static TimerRunner runner;

    static TimerRunner Runner
    {
        get
        {
            // A destroyed runner compares equal to null, so a new one is made after a reload.
            if (runner == null)
            {
                GameObject _go = new GameObject("TimerManager");
                runner = _go.AddComponent<TimerRunner>();
            }
            return runner;
        }
    }

    /// <summary>
    /// Calls callback every interval seconds, first after one interval, until Destroy(key).
    /// Adding a key that already runs replaces that timer and restarts its interval.
    /// </summary>
    public static void AddTimerRepeat(string key, float interval, Action<object[]> callback, params object[] args)
    {
        Timer _timer = new Timer();
        _timer.Interval = interval;
        _timer.Elapsed = 0;
        _timer.Callback = callback;
        _timer.Args = args;
        Runner.Timers[key] = _timer;
    }

    /// <summary>
    /// Stops the timer with this key; an unknown key is ignored.
    /// </summary>
    public static void Destroy(string key)
    {
        if (runner == null)
        {
            return;
        }
        runner.Timers.Remove(key);
    }
}
