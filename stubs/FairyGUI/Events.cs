// Stand-in for FairyGUI's event system: EventDispatcher, EventListener, EventContext, InputEvent and
// the callback delegates. Listeners run in the order added; bubbling walks the GObject parent chain.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    public class InputEvent
    {
        public Vector2 position { get; internal set; }

        public InputEvent() { }
        internal InputEvent(Vector2 pos) { position = pos; }
    }

    public class EventContext
    {
        public EventDispatcher sender { get; internal set; }
        public string type;
        public object data;
        public InputEvent inputEvent { get; internal set; }
        internal bool _stopsPropagation;

        public void StopPropagation() { _stopsPropagation = true; }
    }

    public class EventDispatcher
    {
        // Callbacks (EventCallback0 or EventCallback1) per event type, in the order added.
        Dictionary<string, List<Delegate>> _listeners;

        internal List<Delegate> GetList(string type, bool create)
        {
            List<Delegate> lst = null;
            if (_listeners != null) _listeners.TryGetValue(type, out lst);
            if (lst == null && create)
            {
                if (_listeners == null) _listeners = new Dictionary<string, List<Delegate>>();
                lst = new List<Delegate>();
                _listeners[type] = lst;
            }
            return lst;
        }

        internal void AddCallback(string type, Delegate cb)
        {
            if (cb == null) return;
            var lst = GetList(type, true);
            if (!lst.Contains(cb)) lst.Add(cb);
        }

        internal void RemoveCallback(string type, Delegate cb)
        {
            var lst = GetList(type, false);
            if (lst != null) lst.Remove(cb);
        }

        public void DispatchEvent(string strType) { DispatchEvent(strType, null); }

        public void DispatchEvent(string strType, object data)
        {
            CallListeners(NewContext(strType, data, null));
        }

        /// <summary>Calls the listeners of this object, then of each parent, until propagation stops.</summary>
        internal void BubbleEvent(string strType, object data, InputEvent input)
        {
            var context = NewContext(strType, data, input);
            for (var d = this; d != null && !context._stopsPropagation; d = d.bubbleParent)
            {
                d.CallListeners(context);
            }
        }

        /// <summary>The next dispatcher up when bubbling (the parent component for GObjects).</summary>
        internal virtual EventDispatcher bubbleParent { get { return null; } }

        static EventContext NewContext(string type, object data, InputEvent input)
        {
            return new EventContext
            {
                type = type,
                data = data,
                inputEvent = input ?? new InputEvent(Stage.inst.touchPosition)
            };
        }

        // Runs a snapshot, so callbacks added meanwhile wait for the next dispatch and removed ones are skipped.
        void CallListeners(EventContext context)
        {
            var lst = GetList(context.type, false);
            if (lst == null || lst.Count == 0) return;
            context.sender = this;
            // This stub runs every callback in the order it was added, whatever its signature.
            // FairyGUI's own bridge instead calls all EventCallback1 listeners first and then the
            // EventCallback0 ones.
            foreach (var cb in lst.ToArray())
            {
                if (!lst.Contains(cb)) continue;
                var cb1 = cb as EventCallback1;
                if (cb1 != null) cb1(context);
                else ((EventCallback0)cb)();
            }
        }
    }

    public class EventListener
    {
        readonly EventDispatcher _owner;
        readonly string _type;

        public EventListener(EventDispatcher owner, string type)
        {
            _owner = owner;
            _type = type;
        }

        public void Add(EventCallback0 callback) { _owner.AddCallback(_type, callback); }
        public void Add(EventCallback1 callback) { _owner.AddCallback(_type, callback); }
        public void Remove(EventCallback1 callback) { _owner.RemoveCallback(_type, callback); }

        public void Call() { _owner.DispatchEvent(_type, null); }
    }
}
