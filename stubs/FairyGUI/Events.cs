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
        public float x { get { return position.x; } }
        public float y { get { return position.y; } }
        public int touchId { get; internal set; }

        public InputEvent() { }
        internal InputEvent(Vector2 pos, int touchId) { position = pos; this.touchId = touchId; }
    }

    public class EventContext
    {
        public EventDispatcher sender { get; internal set; }
        public object initiator { get; internal set; }
        public string type;
        public object data;
        public InputEvent inputEvent { get; internal set; }
        internal bool _stopsPropagation;
        internal bool _defaultPrevented;

        public void StopPropagation() { _stopsPropagation = true; }
        public bool isPropagationStopped { get { return _stopsPropagation; } }
        public void PreventDefault() { _defaultPrevented = true; }
        public bool isDefaultPrevented { get { return _defaultPrevented; } }
        public void CaptureTouch() { }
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

        public void AddEventListener(string strType, EventCallback0 callback) { AddCallback(strType, callback); }
        public void AddEventListener(string strType, EventCallback1 callback) { AddCallback(strType, callback); }
        public void RemoveEventListener(string strType, EventCallback0 callback) { RemoveCallback(strType, callback); }
        public void RemoveEventListener(string strType, EventCallback1 callback) { RemoveCallback(strType, callback); }

        public void RemoveEventListeners() { _listeners = null; }

        public void RemoveEventListeners(string strType)
        {
            var lst = GetList(strType, false);
            if (lst != null) lst.Clear();
        }

        public bool hasEventListeners(string strType)
        {
            var lst = GetList(strType, false);
            return lst != null && lst.Count > 0;
        }

        public bool DispatchEvent(string strType) { return DispatchEvent(strType, null, null); }
        public bool DispatchEvent(string strType, object data) { return DispatchEvent(strType, data, null); }

        public bool DispatchEvent(string strType, object data, object initiator)
        {
            var context = NewContext(strType, data, initiator ?? this, null);
            CallListeners(context);
            return context._defaultPrevented;
        }

        public bool BubbleEvent(string strType, object data) { return BubbleEvent(strType, data, null); }

        /// <summary>Calls the listeners of this object, then of each parent, until propagation stops.</summary>
        internal bool BubbleEvent(string strType, object data, InputEvent input)
        {
            var context = NewContext(strType, data, this, input);
            for (var d = this; d != null && !context._stopsPropagation; d = d.bubbleParent)
            {
                d.CallListeners(context);
            }
            return context._defaultPrevented;
        }

        /// <summary>The next dispatcher up when bubbling (the parent component for GObjects).</summary>
        internal virtual EventDispatcher bubbleParent { get { return null; } }

        static EventContext NewContext(string type, object data, object initiator, InputEvent input)
        {
            return new EventContext
            {
                type = type,
                data = data,
                initiator = initiator,
                inputEvent = input ?? new InputEvent(Stage.inst.touchPosition, 0)
            };
        }

        // Runs a snapshot, so callbacks added meanwhile wait for the next dispatch and removed ones are skipped.
        void CallListeners(EventContext context)
        {
            var lst = GetList(context.type, false);
            if (lst == null || lst.Count == 0) return;
            context.sender = this;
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

        public string type { get { return _type; } }
        public EventDispatcher owner { get { return _owner; } }
        public bool isEmpty { get { return !_owner.hasEventListeners(_type); } }

        public void Add(EventCallback0 callback) { _owner.AddCallback(_type, callback); }
        public void Add(EventCallback1 callback) { _owner.AddCallback(_type, callback); }
        public void Remove(EventCallback0 callback) { _owner.RemoveCallback(_type, callback); }
        public void Remove(EventCallback1 callback) { _owner.RemoveCallback(_type, callback); }

        public void Set(EventCallback0 callback)
        {
            Clear();
            Add(callback);
        }

        public void Set(EventCallback1 callback)
        {
            Clear();
            Add(callback);
        }

        public void Clear() { _owner.RemoveEventListeners(_type); }

        public bool Call() { return _owner.DispatchEvent(_type, null); }
        public bool Call(object data) { return _owner.DispatchEvent(_type, data); }
        public bool BubbleCall() { return _owner.BubbleEvent(_type, null); }
        public bool BubbleCall(object data) { return _owner.BubbleEvent(_type, data); }
    }
}
