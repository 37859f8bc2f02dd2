// Stand-in for FairyGUI's display layer (DisplayObject, GoWrapper, NGraphics, NTexture, filters),
// Stage and Timers. Nothing is drawn: a display object is a UnityEngine GameObject that follows its
// owner's global position. One "Stage" GameObject ticks timers, tweens, transitions and clips.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// Empty in this stub, unlike FairyGUI's Margin, which carries left, right, top and bottom.
    /// </summary>
    public struct Margin
    {
    }

    /// <summary>
    /// No members here; FairyGUI's IFilter declares target, Update and Dispose, which each filter
    /// class implements.
    /// </summary>
    public interface IFilter
    {
    }

    public class BlurFilter : IFilter
    {
        public float blurSize = 1f;
    }

    public class NTexture
    {
        public Texture nativeTexture { get; private set; }

        public NTexture(Texture texture) { nativeTexture = texture; }

        /// <summary>
        /// alphaTexture is ignored in this stub; FairyGUI's Reload also keeps it as the texture's
        /// alpha texture.
        /// </summary>
        public void Reload(Texture nativeTexture, Texture alphaTexture)
        {
            this.nativeTexture = nativeTexture;
        }
    }

    public class NGraphics
    {
        public NTexture texture { get; set; }
    }

    public class DisplayObject
    {
        GameObject _go;
        bool _disposed;
        readonly List<int> _paintRequestors = new List<int>();

        /// <summary>Called every frame while painting mode is on.</summary>
        public EventCallback0 onPaint;

        /// <summary>The GObject this belongs to; its global position is the transform's position.</summary>
        public GObject gOwner { get; internal set; }

        public NGraphics paintingGraphics { get; protected set; }

        public GameObject gameObject
        {
            get
            {
                if (_go == null && !_disposed)
                {
                    _go = new GameObject(gOwner != null && !string.IsNullOrEmpty(gOwner.name) ? gOwner.name : GetType().Name);
                    UnityEngine.Object.DontDestroyOnLoad(_go);
                }
                SyncPosition();
                return _go;
            }
            protected set { _go = value; }
        }

        public Transform cachedTransform
        {
            get { return gameObject.transform; }
            protected set { }
        }

        void SyncPosition()
        {
            if (_go != null && gOwner != null)
            {
                var p = gOwner.LocalToGlobal(Vector2.zero);
                _go.transform.position = new Vector3(p.x, p.y, 0);
            }
        }

        /// <summary>
        /// extend is ignored and nothing is rendered into the RenderTexture, which only takes the
        /// owner's width and height (at least 1 by 1); FairyGUI renders the object into its
        /// painting texture and enlarges it by extend.
        /// </summary>
        public void EnterPaintingMode(int requestorId, Margin? extend)
        {
            if (_paintRequestors.Contains(requestorId)) return;
            _paintRequestors.Add(requestorId);
            if (_paintRequestors.Count == 1)
            {
                int w = gOwner != null ? Math.Max(1, (int)gOwner.width) : 1;
                int h = gOwner != null ? Math.Max(1, (int)gOwner.height) : 1;
                paintingGraphics = new NGraphics { texture = new NTexture(new RenderTexture(w, h, 0)) };
                StageEngine.painting.Add(this);
                StageEngine.Ensure();
            }
        }

        public void LeavePaintingMode(int requestorId)
        {
            if (!_paintRequestors.Remove(requestorId) || _paintRequestors.Count > 0) return;
            StageEngine.painting.Remove(this);
            paintingGraphics = null;
        }

        internal void Paint()
        {
            if (onPaint != null) onPaint();
        }

        public virtual void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            StageEngine.painting.Remove(this);
            _paintRequestors.Clear();
            if (_go != null) UnityEngine.Object.Destroy(_go);
        }
    }

    /// <summary>Holds a GameObject (a 3D model or effect) inside the UI tree.</summary>
    public class GoWrapper : DisplayObject
    {
        public GoWrapper() { }
        /// <summary>
        /// Passing go here has no effect, since SetWrapTarget ignores both arguments; FairyGUI's
        /// constructor puts the target under the wrapper.
        /// </summary>
        public GoWrapper(GameObject go) { SetWrapTarget(go, false); }

        /// <summary>Nothing is drawn, so the wrapped GameObject stays its owner's business.</summary>
        public void SetWrapTarget(GameObject target, bool cloneMaterial)
        {
        }
    }

    public class Stage
    {
        static Stage _inst;

        public static Stage inst { get { return _inst ?? (_inst = new Stage()); } }

        /// <summary>The last touch position; the host sets it when it taps (stand-in-only setter).</summary>
        public Vector2 touchPosition { get; set; }
    }

    /// <summary>The frame hook: its Update ticks Timers, tweens, transitions, movie clips and painters.</summary>
    internal sealed class StageEngine : MonoBehaviour
    {
        static StageEngine _inst;
        internal static readonly List<Transition> transitions = new List<Transition>();
        internal static readonly List<GMovieClip> clips = new List<GMovieClip>();
        internal static readonly List<DisplayObject> painting = new List<DisplayObject>();

        internal static void Ensure()
        {
            if (_inst != null) return;
            var go = new GameObject("Stage");
            DontDestroyOnLoad(go);
            _inst = go.AddComponent<StageEngine>();
        }

        void Update()
        {
            float dt = Time.deltaTime;
            Timers.inst.Tick(dt);
            GTween.Tick(dt);
            foreach (var t in transitions.ToArray()) Guard(() => t.Tick(dt));
            foreach (var c in clips.ToArray()) Guard(() => c.Tick(dt));
            foreach (var p in painting.ToArray())
            {
                if (painting.Contains(p)) p.Paint();
            }
        }

    /// <summary>A callback that throws is logged and the frame goes on, as in the player.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public delegate void TimerCallback(object param);

    public class Timers
    {
        class Entry
        {
            public TimerCallback callback;
            public object param;
            public float interval;
            public int repeat;
            public float elapsed;
            public int addedFrame;
            public bool dead;
        }

        static Timers _inst;
        readonly List<Entry> _items = new List<Entry>();

        public static Timers inst { get { return _inst ?? (_inst = new Timers()); } }

        /// <summary>Calls back after each interval; repeat &lt;= 0 means forever. Re-adding a callback updates it.</summary>
        public void Add(float interval, int repeat, TimerCallback callback) { Add(interval, repeat, callback, null); }

        public void Add(float interval, int repeat, TimerCallback callback, object callbackParam)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            var e = Find(callback);
            if (e == null)
            {
                e = new Entry { callback = callback };
                _items.Add(e);
            }
            e.interval = interval;
            e.repeat = repeat;
            e.param = callbackParam;
            e.elapsed = 0;
            e.addedFrame = Time.frameCount;
            StageEngine.Ensure();
        }

        public void CallLater(TimerCallback callback) { Add(0, 1, callback, null); }
        public void AddUpdate(TimerCallback callback) { Add(0, 0, callback, null); }

        public void Remove(TimerCallback callback)
        {
            var e = Find(callback);
            if (e != null)
            {
                e.dead = true;
                _items.Remove(e);
            }
        }

        Entry Find(TimerCallback callback)
        {
            foreach (var e in _items)
            {
                if (e.callback == callback) return e;
            }
            return null;
        }

        // Entries added during this frame start counting on the next one.
        internal void Tick(float dt)
        {
            int frame = Time.frameCount;
            foreach (var e in _items.ToArray())
            {
                if (e.dead || e.addedFrame >= frame) continue;
                e.elapsed += dt;
                if (e.elapsed + 1e-4f < e.interval) continue;
                e.elapsed = e.interval > 0 ? Math.Max(0, e.elapsed - e.interval) % e.interval : 0;
                if (e.repeat > 0 && --e.repeat == 0)
                {
                    e.dead = true;
                    _items.Remove(e);
                }
                StageEngine.Guard(() => e.callback(e.param));
            }
        }
    }
}
