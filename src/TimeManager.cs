/*
 * Keeps a list of timers and hooks OnUpdate into FairyGUI's Timers only while that list is
 * non-empty. Each frame adds Time.deltaTime to every timer, fires the ones that have reached their
 * interval, and drops the ones that are finished.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Delayed and repeating void callbacks on the frame clock, removable by callback or by owner.
/// </summary>
public static class TimeManager
{
    private class TimerItem
    {
        public float interval;
        public float elapsed;
        public int repeat;
        public DelegateDef.calleeVoid callee;
        public object owner;
    }

    private static readonly List<TimerItem> _lstTimer = new List<TimerItem>();

    public static void Add(float delaySec, DelegateDef.calleeVoid callee, bool loop)
    {
        // A loop of true becomes repeat 0 (forever); false fires once.
        Add(delaySec, callee, loop ? 0 : 1, null);
    }

    /// <summary>
    /// repeat 0 or less repeats forever.
    /// </summary>
    public static void Add(float delaySec, DelegateDef.calleeVoid callee, int repeat, object owner)
    {
        if (_lstTimer.Count == 0)
        {
            Timers.inst.AddUpdate(OnUpdate);
        }
        _lstTimer.Add(new TimerItem { interval = delaySec, repeat = repeat, callee = callee, owner = owner });
    }

    public static void Remove(DelegateDef.calleeVoid callee)
    {
        _lstTimer.RemoveAll(t => t.callee == callee);
    }

    public static void Remove(object owner)
    {
        _lstTimer.RemoveAll(t => t.owner == owner);
    }

    private static void OnUpdate(object param)
    {
        foreach (var timer in _lstTimer.ToArray())
        {
            // Skips any timer that an earlier callee removed during this same frame.
            if (!_lstTimer.Contains(timer))
            {
                continue;
            }
            timer.elapsed += Time.deltaTime;
            if (timer.elapsed < timer.interval)
            {
                continue;
            }
            // Subtracting keeps the overshoot: with interval 1 and elapsed 1.3, the next firing
            // starts from 0.3. A timer fires at most once per frame.
            timer.elapsed -= timer.interval;
            // A finished timer leaves the list before its callee runs.
            if (timer.repeat > 0 && --timer.repeat == 0)
            {
                _lstTimer.Remove(timer);
            }
            timer.callee();
        }
        if (_lstTimer.Count == 0)
        {
            Timers.inst.Remove(OnUpdate);
        }
    }
}
