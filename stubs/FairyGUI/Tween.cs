// Stand-in for FairyGUI's tweening (GTween, GTweener, TweenValue, EaseType) and Transition.
// Both run on the Stage frame hook with Time.deltaTime; transitions only keep time (duration, labels,
// hooks), they animate nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// The stub has only these eight curves. FairyGUI's EaseType also has in-out variants and
    /// cubic, quart, circ, elastic, bounce and custom curves, among others.
    /// </summary>
    public enum EaseType
    {
        Linear,
        SineIn, SineOut,
        QuadIn, QuadOut,
        ExpoOut,
        BackIn, BackOut,
    }

    /// <summary>Easing curves: progress 0..1 for a time within a duration.</summary>
    internal static class EaseManager
    {
        const float PI = (float)Math.PI;
        const float BACK = 1.70158f;

        public static float Evaluate(EaseType ease, float time, float duration)
        {
            float t = duration <= 0 ? 1 : Mathf.Clamp01(time / duration);
            switch (ease)
            {
                case EaseType.SineIn: return 1 - Mathf.Cos(t * PI / 2);
                case EaseType.SineOut: return Mathf.Sin(t * PI / 2);
                case EaseType.QuadIn: return t * t;
                case EaseType.QuadOut: return 1 - (1 - t) * (1 - t);
                case EaseType.ExpoOut: return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
                case EaseType.BackIn: return (BACK + 1) * t * t * t - BACK * t * t;
                case EaseType.BackOut: return 1 + (BACK + 1) * Mathf.Pow(t - 1, 3) + BACK * Mathf.Pow(t - 1, 2);
                default: return t;
            }
        }
    }

    public class TweenValue
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector2 vec2 { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }

        public float this[int index]
        {
            get { return index == 0 ? x : index == 1 ? y : index == 2 ? z : w; }
            set
            {
                if (index == 0) x = value;
                else if (index == 1) y = value;
                else if (index == 2) z = value;
                else w = value;
            }
        }
    }

    public delegate void GTweenCallback();

    public class GTweener
    {
        internal bool _killed;
        float _elapsed;
        Action<GTweener> _apply;
        GTweenCallback _onUpdate, _onComplete;

        public TweenValue startValue { get; } = new TweenValue();
        public TweenValue endValue { get; } = new TweenValue();
        public TweenValue value { get; } = new TweenValue();
        public float duration { get; private set; }
        public float delay { get; private set; }
        public EaseType easeType { get; private set; } = EaseType.QuadOut;
        public object target { get; private set; }
        public bool completed { get; private set; }

        internal GTweener(float duration) { this.duration = duration; }

        public GTweener SetEase(EaseType value) { easeType = value; return this; }
        public GTweener SetDelay(float value) { delay = value; return this; }
        public GTweener SetTarget(object value) { target = value; return this; }
        public GTweener OnUpdate(GTweenCallback callback) { _onUpdate = callback; return this; }
        public GTweener OnComplete(GTweenCallback callback) { _onComplete = callback; return this; }

        /// <summary>Applies each new value to a target property (GObject.TweenXxx).</summary>
        internal GTweener Apply(Action<GTweener> apply) { _apply = apply; return this; }

        /// <summary>Stops the tween; with complete it jumps to the end value and calls OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (_killed) return;
            _killed = true;
            if (complete && !completed) Finish();
        }

        internal void Tick(float dt)
        {
            _elapsed += dt;
            if (_elapsed < delay) return;
            float t = _elapsed - delay;
            if (t + 1e-4f >= duration)
            {
                _killed = true;
                Finish();
                return;
            }
            Update(t);
        }

        void Update(float t)
        {
            float r = EaseManager.Evaluate(easeType, t, duration);
            for (int i = 0; i < 4; i++) value[i] = startValue[i] + (endValue[i] - startValue[i]) * r;
            if (_apply != null) _apply(this);
            if (_onUpdate != null) _onUpdate();
        }

        void Finish()
        {
            Update(duration);
            completed = true;
            if (_onComplete != null) _onComplete();
        }
    }

    public static class GTween
    {
        static readonly List<GTweener> _tweens = new List<GTweener>();

        public static GTweener To(float startValue, float endValue, float duration)
        {
            var tw = New(duration);
            tw.startValue.x = tw.value.x = startValue;
            tw.endValue.x = endValue;
            return tw;
        }

        public static GTweener To(Vector2 startValue, Vector2 endValue, float duration)
        {
            var tw = New(duration);
            tw.startValue.vec2 = tw.value.vec2 = startValue;
            tw.endValue.vec2 = endValue;
            return tw;
        }

        static GTweener New(float duration)
        {
            var tw = new GTweener(duration);
            _tweens.Add(tw);
            StageEngine.Ensure();
            return tw;
        }

        public static void Kill(object target, bool complete)
        {
            foreach (var tw in _tweens.ToArray())
            {
                if (tw.target == target) tw.Kill(complete);
            }
        }

        // Tweens created during this tick start on the next one.
        internal static void Tick(float dt)
        {
            foreach (var tw in _tweens.ToArray())
            {
                if (!tw._killed) StageEngine.Guard(() => tw.Tick(dt));
            }
            _tweens.RemoveAll(tw => tw._killed);
        }
    }

    public delegate void PlayCompleteCallback();
    public delegate void TransitionHook();

    /// <summary>A timeline of a component: duration and labels; hooks fire as playback passes their labels.</summary>
    public class Transition
    {
        readonly Dictionary<string, float> _labels = new Dictionary<string, float>();
        readonly Dictionary<string, TransitionHook> _hooks = new Dictionary<string, TransitionHook>();
        readonly Dictionary<string, object[]> _values = new Dictionary<string, object[]>();
        PlayCompleteCallback _onComplete;
        float _delayLeft, _loopTime;
        int _timesLeft, _version;
        bool _reversed;

        public string name { get; private set; }
        public GComponent owner { get; private set; }
        public float duration { get; private set; }
        public bool playing { get; private set; }
        public bool autoPlay { get; private set; }
        public int autoPlayTimes { get; private set; }
        public float autoPlayDelay { get; private set; }
        public float timeScale { get; set; } = 1f;
        public bool invalidateBatchingEveryFrame;

        internal Transition(GComponent owner, XElement el)
        {
            this.owner = owner;
            name = PackageXml.Str(el, "name");
            duration = PackageXml.Float(el, "duration", 0.5f);
            autoPlay = PackageXml.Bool(el, "autoPlay", false);
            autoPlayTimes = -1;
            foreach (var lbl in el.Elements("label"))
            {
                _labels[PackageXml.Str(lbl, "name")] = PackageXml.Float(lbl, "time", 0);
            }
        }

        public void Play() { Play(1, 0, null); }
        public void Play(PlayCompleteCallback onComplete) { Play(1, 0, onComplete); }

        /// <summary>Plays times times (-1 or 0 = forever) after delay seconds, then calls onComplete.</summary>
        public void Play(int times, float delay = 0, PlayCompleteCallback onComplete = null) { Start(times, delay, onComplete, false); }

        void Start(int times, float delay, PlayCompleteCallback onComplete, bool reversed)
        {
            Stop(false, false);
            _timesLeft = times;
            _delayLeft = delay;
            _onComplete = onComplete;
            _reversed = reversed;
            _loopTime = -1;
            _version++;
            playing = true;
            StageEngine.transitions.Add(this);
            StageEngine.Ensure();
        }

        /// <summary>Stops without calling the completion callback.</summary>
        public void Stop() { Stop(true, false); }

        /// <summary>
        /// setToComplete changes nothing in this stub, because no item is animated. In FairyGUI a
        /// true value moves the transition's items to their end state before it stops.
        /// </summary>
        public void Stop(bool setToComplete, bool processCallback)
        {
            if (!playing) return;
            playing = false;
            _version++;
            StageEngine.transitions.Remove(this);
            var cb = _onComplete;
            _onComplete = null;
            if (processCallback && cb != null) cb();
        }

        public void SetHook(string label, TransitionHook callback)
        {
            if (!_labels.ContainsKey(label)) throw new ArgumentException("Label '" + label + "' not found in transition '" + name + "' of " + owner);
            if (callback == null) _hooks.Remove(label);
            else _hooks[label] = callback;
        }

        /// <summary>
        /// The stub only stores the values and never applies them. In FairyGUI they set the value
        /// of the transition item that sits at that label.
        /// </summary>
        public void SetValue(string label, params object[] aParams)
        {
            if (!_labels.ContainsKey(label)) throw new ArgumentException("Label '" + label + "' not found in transition '" + name + "' of " + owner);
            _values[label] = aParams;
        }

        // Advances the loop time, firing the hooks whose label time it passes; at most one loop end a tick.
        internal void Tick(float dt)
        {
            dt *= timeScale;
            if (_delayLeft > 0)
            {
                _delayLeft -= dt;
                if (_delayLeft > 0) return;
                dt = -_delayLeft;
                _delayLeft = 0;
            }
            int version = _version;
            float prev = _loopTime;
            float now = Math.Min(Math.Max(prev, 0) + dt, duration);
            _loopTime = now;
            foreach (var kv in _labels)
            {
                float t = _reversed ? duration - kv.Value : kv.Value;
                TransitionHook hook;
                if (t > prev && t <= now && _hooks.TryGetValue(kv.Key, out hook))
                {
                    hook();
                    if (version != _version) return;
                }
            }
            if (now + 1e-4f < duration) return;
            if (_timesLeft > 0 && --_timesLeft == 0) Stop(true, true);
            else _loopTime = -1;
        }
    }
}
