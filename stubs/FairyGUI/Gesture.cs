// Stand-in for FairyGUI's SwipeGesture. There is no touch input: the host drives live gestures with
// SwipeGesture.Simulate.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class SwipeGesture : EventDispatcher
    {
        /// <summary>Seconds a simulated swipe takes (for velocity).</summary>
        const float SIMULATED_DURATION = 0.2f;
        static readonly List<SwipeGesture> _live = new List<SwipeGesture>();

        public GObject host { get; private set; }
        public EventListener onBegin { get; private set; }
        public EventListener onMove { get; private set; }
        public EventListener onEnd { get; private set; }
        public EventListener onAction { get; private set; }

        public Vector2 position;
        public Vector2 delta;
        public Vector2 velocity;
        public int actionDistance = 50;

        public SwipeGesture(GObject host)
        {
            this.host = host;
            onBegin = new EventListener(this, "onSwipeBegin");
            onMove = new EventListener(this, "onSwipeMove");
            onEnd = new EventListener(this, "onSwipeEnd");
            onAction = new EventListener(this, "onSwipeAction");
            _live.Add(this);
        }

        public void Dispose()
        {
            _live.Remove(this);
            host = null;
        }

        /// <summary>
        /// Stand-in only (the host's swipe): a swipe of (dx, dy) from target's centre, delivered as
        /// begin/move/end (and action when it is long enough) to every live gesture on target or an ancestor.
        /// </summary>
        public static void Simulate(GObject target, float dx, float dy)
        {
            var start = target.LocalToGlobal(new Vector2(target.width / 2, target.height / 2));
            foreach (var g in _live.ToArray())
            {
                if (g.host == null || !IsSelfOrAncestor(g.host, target)) continue;
                Stage.inst.touchPosition = start;
                g.position = start;
                g.delta = Vector2.zero;
                g.velocity = Vector2.zero;
                g.DispatchEvent("onSwipeBegin");
                g.delta = new Vector2(dx, dy);
                g.velocity = g.delta / SIMULATED_DURATION;
                g.position = start + g.delta;
                Stage.inst.touchPosition = g.position;
                g.DispatchEvent("onSwipeMove");
                g.DispatchEvent("onSwipeEnd");
                if (g.delta.magnitude >= g.actionDistance) g.DispatchEvent("onSwipeAction");
            }
        }

        static bool IsSelfOrAncestor(GObject host, GObject target)
        {
            for (var o = target; o != null; o = o.parent)
            {
                if (o == host) return true;
            }
            return false;
        }
    }
}
