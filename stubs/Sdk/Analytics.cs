// Stand-in for the analytics SDK: each event is written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
    public static class AnalyticsClient
    {
        public static void LogEvent(string name, Dictionary<string, object> parameters = null)
        {
            Debug.Log("[Analytics] " + name + " " + string.Join(",", (parameters ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value)));
        }
    }
}
