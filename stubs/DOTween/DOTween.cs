// Stand-in for DOTween (DG.Tweening): value tweens over getter/setter pairs, sequences, and the
// extension methods the game chains on them. A "[DOTween]" object kept across scenes updates every
// live tween each frame by Time.deltaTime (unscaled with SetUpdate(true)).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;
        public TweenCallback onStepComplete;

        internal Ease ease;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool independentUpdate;
        internal bool playing = true;
        internal bool killed;
        internal bool completed;
        internal bool isSequenced;
        internal int createdFrame;
        float _delayed;
        bool _started;
        float _position;
        int _doneLoops;

        /// <summary>Full length: delay plus every loop (infinite loops count once).</summary>
        internal float FullDuration { get { return delay + duration * Math.Max(1, loops); } }

        /// <summary>Captures the start values, when the tween first runs after its delay.</summary>
        internal virtual void Startup() { }

        /// <summary>Shows the state at share f (0..1) of the loop with this index.</summary>
        internal abstract void Render(int loop, float f);

        internal void Update(float dt)
        {
            if (killed || completed || !playing) return;
            if (_delayed < delay)
            {
                _delayed += dt;
                if (_delayed < delay) return;
                dt = _delayed - delay;
            }
            Goto(_position + dt);
        }

        /// <summary>Moves to time t after the delay (only forward), firing the callbacks it passes.</summary>
        internal void Goto(float t)
        {
            if (killed || completed) return;
            if (!_started)
            {
                _started = true;
                Startup();
            }
            _position = t;
            while (true)
            {
                bool last = loops >= 0 && _doneLoops >= loops - 1;
                float inLoop = _position - _doneLoops * duration;
                if (inLoop < duration)
                {
                    Render(_doneLoops, inLoop / duration);
                    if (!killed) Fire(onUpdate);
                    return;
                }
                Render(_doneLoops, 1f);
                if (killed) return;
                _doneLoops++;
                Fire(onUpdate);
                Fire(onStepComplete);
                if (killed) return;
                if (last)
                {
                    completed = true;
                    Fire(onComplete);
                    return;
                }
                if (duration <= 0) return;
            }
        }

        /// <summary>Back to the start of the first loop, keeping the captured start values.</summary>
        internal void Rewind()
        {
            _position = 0;
            _doneLoops = 0;
            completed = false;
        }

        /// <summary>Jumps to the end (not for infinite loops) and completes.</summary>
        internal void Complete()
        {
            if (killed || completed || loops < 0) return;
            _delayed = delay;
            Goto(duration * loops);
        }

        // A callback that throws is logged, as DOTween's safe mode does, so other tweens keep running.
        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try
            {
                cb();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            internal float start;
            internal Tween tween;
            internal TweenCallback callback;
            internal bool fired;
        }

        readonly List<Item> _items = new List<Item>();
        int _renderedLoop;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal void Add(float start, Tween tween, TweenCallback callback)
        {
            if (tween != null) tween.isSequenced = true;
            _items.Add(new Item { start = start, tween = tween, callback = callback });
            duration = Math.Max(duration, start + (tween == null ? 0 : tween.FullDuration));
        }

        // The sequence's ease maps its time; a new loop replays its items from the start.
        internal override void Render(int loop, float f)
        {
            // Loops only replay from the start here. The loop type is never read, so a Yoyo
            // sequence does not play backwards as it does in DOTween.
            if (loop != _renderedLoop)
            {
                _renderedLoop = loop;
                foreach (var it in _items)
                {
                    it.fired = false;
                    if (it.tween != null) it.tween.Rewind();
                }
            }
            float time = Easing.Evaluate(ease, f) * duration;
            foreach (var it in _items)
            {
                if (killed) return;
                if (time < it.start) continue;
                if (it.callback != null)
                {
                    if (!it.fired)
                    {
                        it.fired = true;
                        Fire(it.callback);
                    }
                }
                else if (time - it.start >= it.tween.delay)
                {
                    it.tween.Goto(time - it.start - it.tween.delay);
                }
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static DOTweenComponent _component;

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        /// <summary>Int tweens round to the nearest int.</summary>
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t)));
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (_component == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _component = go.AddComponent<DOTweenComponent>();
            }
            t.createdFrame = Time.frameCount;
            _tweens.Add(t);
            return t;
        }

        // A tween starts moving in the frame after the one it was made in.
        internal static void Step()
        {
            foreach (var t in _tweens.ToArray())
            {
                if (t.isSequenced || t.createdFrame == Time.frameCount) continue;
                t.Update(t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                if (t.completed) t.killed = true;
            }
            _tweens.RemoveAll(t => t.killed || t.isSequenced);
        }
    }

    /// <summary>The frame hook: lives on the "[DOTween]" object.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Step();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Add(s.duration, null, callback);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete, first jumps to its end and fires onComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete) t.Complete();
            t.killed = true;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.playing = true;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Moves the local x only; y and z stay as they are.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, v =>
            {
                var p = target.localPosition;
                p.x = snapping ? (float)Math.Round(v.x) : v.x;
                target.localPosition = p;
            }, new Vector3(endValue, 0, 0), duration);
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> _getter;
        readonly DOSetter<T1> _setter;
        readonly Func<T2, T2, float, T1> _lerp;
        public T2 startValue;
        public T2 endValue;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T2, T2, float, T1> lerp)
        {
            _getter = getter;
            _setter = setter;
            _lerp = lerp;
            this.endValue = endValue;
            this.duration = duration;
            ease = Ease.OutQuad;
        }

        internal override void Startup()
        {
            startValue = (T2)(object)_getter();
        }

        // Yoyo plays odd loops backwards.
        internal override void Render(int loop, float f)
        {
            // LoopType.Incremental behaves like Restart here. DOTween instead shifts the values by
            // the change on each loop.
            bool back = loopType == LoopType.Yoyo && loop % 2 == 1;
            float e = Easing.Evaluate(ease, back ? 1 - f : f);
            _setter(_lerp(startValue, endValue, e));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }

    /// <summary>
    /// These structs are empty here, whereas DOTween's FloatOptions and VectorOptions carry
    /// snapping settings.
    /// </summary>
    public struct FloatOptions
    {
    }

    public struct VectorOptions
    {
    }
}
