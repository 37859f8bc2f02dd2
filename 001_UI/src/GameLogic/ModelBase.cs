using System;
using System.Collections.Generic;

namespace GameLogic
{
    /// <summary>
    /// Base of the models that raise their own events (StoreModel raises StoreEvent values).
    /// Listeners run at once, in registration order, over a snapshot.
    /// </summary>
    public abstract class ModelBase
    {
        private readonly Dictionary<Enum, List<Action<object>>> _dictListener = new Dictionary<Enum, List<Action<object>>>();

        public void AddEventListener(Enum evt, Action<object> handler)
        {
            List<Action<object>> lst;
            if (!_dictListener.TryGetValue(evt, out lst))
            {
                lst = new List<Action<object>>();
                _dictListener.Add(evt, lst);
            }
            lst.Add(handler);
        }

        public void RemoveEventListener(Enum evt, Action<object> handler)
        {
            List<Action<object>> lst;
            if (_dictListener.TryGetValue(evt, out lst))
            {
                lst.Remove(handler);
            }
        }

        protected void SendEvent(Enum evt, object param = null)
        {
            List<Action<object>> lst;
            if (!_dictListener.TryGetValue(evt, out lst))
            {
                return;
            }
            foreach (var handler in lst.ToArray())
            {
                handler(param);
            }
        }
    }
}
