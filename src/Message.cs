using System;
using System.Collections.Generic;

/// <summary>
/// Global event bus keyed by MsgType. Send calls every handler at once, in registration order, over
/// a snapshot: a handler may remove itself, close windows or send again while it runs.
/// </summary>
public static class Message
{
    private static readonly Dictionary<MsgType, List<Action<object>>> _dictListener = new Dictionary<MsgType, List<Action<object>>>();

    public static void AddListener(MsgType type, Action<object> handler)
    {
        List<Action<object>> lst;
        if (!_dictListener.TryGetValue(type, out lst))
        {
            lst = new List<Action<object>>();
            _dictListener.Add(type, lst);
        }
        // Duplicates are kept; callers guard themselves against registering twice.
        lst.Add(handler);
    }

    public static void RemoveListener(MsgType type, Action<object> handler)
    {
        List<Action<object>> lst;
        if (_dictListener.TryGetValue(type, out lst))
        {
            lst.Remove(handler);
        }
    }

    public static void Send(MsgType type, object param = null)
    {
        List<Action<object>> lst;
        if (!_dictListener.TryGetValue(type, out lst) || lst.Count == 0)
        {
            return;
        }
        foreach (var handler in lst.ToArray())
        {
            // A handler removed by an earlier one in this dispatch is skipped.
            if (lst.Contains(handler))
            {
                handler(param);
            }
        }
    }
}
