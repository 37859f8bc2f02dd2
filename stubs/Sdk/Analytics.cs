// Stand-in for the analytics SDK: each event is written to the log and kept in a list tests read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
    public class AnalyticsEvent
    {
        public string name;
        public Dictionary<string, object> parameters;
    }

    public static class AnalyticsClient
    {
        public static readonly List<AnalyticsEvent> events = new List<AnalyticsEvent>();

        public static void LogEvent(string name, Dictionary<string, object> parameters = null)
        {
            var evt = new AnalyticsEvent { name = name, parameters = parameters ?? new Dictionary<string, object>() };
            events.Add(evt);
            Debug.Log("[Analytics] " + name + " " + string.Join(",", evt.parameters.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
