// Stand-in for FairyGUI's SwipeGesture. There is no touch input: the host drives live gestures with
// SwipeGesture.Simulate.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class SwipeGesture : EventDispatcher
    {
        static readonly List<SwipeGesture> _live = new List<SwipeGesture>();

        public GObject host { get; private set; }
        public EventListener onMove { get; private set; }
        public EventListener onEnd { get; private set; }

        public Vector2 delta;

        public SwipeGesture(GObject host)
        {
            this.host = host;
            onMove = new EventListener(this, "onSwipeMove");
            onEnd = new EventListener(this, "onSwipeEnd");
            _live.Add(this);
        }

        public void Dispose()
        {
            _live.Remove(this);
            host = null;
        }

        /// <summary>
        /// Stand-in only (the host's swipe): a swipe of (dx, dy) from target's centre, delivered as
        /// move and end to every live gesture on target or an ancestor.
        /// </summary>
        public static void Simulate(GObject target, float dx, float dy)
        {
            var start = target.LocalToGlobal(new Vector2(target.width / 2, target.height / 2));
            foreach (var g in _live.ToArray())
            {
                if (g.host == null || !IsSelfOrAncestor(g.host, target)) continue;
                g.delta = new Vector2(dx, dy);
                Stage.inst.touchPosition = start + g.delta;
                g.DispatchEvent("onSwipeMove");
                g.DispatchEvent("onSwipeEnd");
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
