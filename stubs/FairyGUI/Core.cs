// Stand-in for FairyGUI's object tree: GObject, GComponent, GRoot, Controller and ScrollPane.
// Global coordinates are the sums of x/y up the parent chain, each turned by its rotation about its
// pivot (scale is ignored).
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI
{
    public class GObject : EventDispatcher
    {
        public string name = string.Empty;
        public object data;
        public PackageItem packageItem;

        float _x, _y, _width, _height;
        float _scaleX = 1, _scaleY = 1, _rotation, _pivotX, _pivotY, _alpha = 1;
        bool _visible = true, _touchable = true, _grayed, _disposed;
        internal bool gearShown = true;
        EventListener _onClick, _onAdded, _onRemoved, _onPosChanged, _onSizeChanged;

        public GObject()
        {
            CreateDisplayObject();
            if (displayObject != null) displayObject.gOwner = this;
        }

        public GComponent parent { get; internal set; }
        public DisplayObject displayObject { get; protected set; }

        protected virtual void CreateDisplayObject()
        {
            displayObject = new DisplayObject();
        }

        internal void SetDisplayObject(DisplayObject obj)
        {
            displayObject = obj;
            if (obj != null) obj.gOwner = this;
        }

        internal override EventDispatcher bubbleParent { get { return parent; } }

        public EventListener onClick { get { return _onClick ?? (_onClick = new EventListener(this, "onClick")); } }
        public EventListener onAddedToStage { get { return _onAdded ?? (_onAdded = new EventListener(this, "onAddedToStage")); } }
        public EventListener onRemovedFromStage { get { return _onRemoved ?? (_onRemoved = new EventListener(this, "onRemovedFromStage")); } }
        public EventListener onPositionChanged { get { return _onPosChanged ?? (_onPosChanged = new EventListener(this, "onPositionChanged")); } }
        public EventListener onSizeChanged { get { return _onSizeChanged ?? (_onSizeChanged = new EventListener(this, "onSizeChanged")); } }

        public float x { get { return _x; } set { SetXY(value, _y); } }
        public float y { get { return _y; } set { SetXY(_x, value); } }
        public Vector2 xy { get { return new Vector2(_x, _y); } set { SetXY(value.x, value.y); } }
        public Vector3 position { get { return new Vector3(_x, _y, 0); } set { SetXY(value.x, value.y); } }

        public void SetXY(float xv, float yv)
        {
            if (_x == xv && _y == yv) return;
            _x = xv;
            _y = yv;
            DispatchEvent("onPositionChanged");
        }

        public float width { get { return _width; } set { SetSize(value, _height); } }
        public float height { get { return _height; } set { SetSize(_width, value); } }
        public Vector2 size { get { return new Vector2(_width, _height); } set { SetSize(value.x, value.y); } }

        public void SetSize(float wv, float hv)
        {
            if (_width == wv && _height == hv) return;
            _width = wv;
            _height = hv;
            DispatchEvent("onSizeChanged");
        }

        /// <summary>Sets the size without events (construction).</summary>
        internal void InitSize(float wv, float hv)
        {
            _width = wv;
            _height = hv;
        }

        public float scaleX { get { return _scaleX; } set { _scaleX = value; } }
        public float scaleY { get { return _scaleY; } set { _scaleY = value; } }
        public Vector2 scale { get { return new Vector2(_scaleX, _scaleY); } set { SetScale(value.x, value.y); } }

        public void SetScale(float sx, float sy)
        {
            _scaleX = sx;
            _scaleY = sy;
        }

        public float rotation { get { return _rotation; } set { _rotation = value; } }

        /// <summary>The pivot as a fraction of the size; rotation turns about it.</summary>
        public void SetPivot(float xv, float yv, bool asAnchor = false)
        {
            // asAnchor is ignored in this stub, so x and y always stay the top-left corner; in
            // FairyGUI, asAnchor makes the pivot point the one that x and y place.
            _pivotX = xv;
            _pivotY = yv;
        }

        public float alpha { get { return _alpha; } set { _alpha = value; } }
        /// <summary>False while the object's own flag is off or a display gear of its view hides it on
        /// the current page.</summary>
        public bool visible { get { return _visible && gearShown; } set { _visible = value; } }
        public bool touchable { get { return _touchable; } set { _touchable = value; } }
        public bool grayed { get { return _grayed; } set { _grayed = value; } }

        /// <summary>Disabled means grayed and untouchable.</summary>
        public bool enabled
        {
            get { return !_grayed && _touchable; }
            set
            {
                grayed = !value;
                touchable = value;
            }
        }

        public virtual string text { get { return null; } set { } }

        public string resourceURL { get { return packageItem != null ? packageItem.url : null; } }

        public bool isDisposed { get { return _disposed; } }

        /// <summary>True when the object is in GRoot's tree.</summary>
        public bool onStage
        {
            get
            {
                for (var o = this; o != null; o = o.parent)
                {
                    if (o is GRoot) return ReferenceEquals(o, GRoot._inst);
                }
                return false;
            }
        }

        public GComponent asCom { get { return this as GComponent; } }
        public GMovieClip asMovieClip { get { return this as GMovieClip; } }

        public Vector2 LocalToGlobal(Vector2 pt)
        {
            for (var o = this; o != null; o = o.parent)
            {
                pt = o.Turn(pt, o._rotation);
                pt.x += o._x;
                pt.y += o._y;
                // A list lays its items out in one column and scrolls them.
                var list = o.parent as GList;
                if (list != null) pt.y += list.ItemTop(o) - list.scrollPane.posY;
            }
            return pt;
        }

        public Vector2 GlobalToLocal(Vector2 pt)
        {
            var chain = new List<GObject>();
            for (var o = this; o != null; o = o.parent)
            {
                chain.Add(o);
            }
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                pt.x -= chain[i]._x;
                pt.y -= chain[i]._y;
                pt = chain[i].Turn(pt, -chain[i]._rotation);
            }
            return pt;
        }

        /// <summary>Turns a local point about the pivot, clockwise on screen (y points down).</summary>
        Vector2 Turn(Vector2 pt, float degrees)
        {
            if (degrees == 0) return pt;
            float px = _pivotX * _width, py = _pivotY * _height;
            double rad = degrees * Math.PI / 180, cos = Math.Cos(rad), sin = Math.Sin(rad);
            float dx = pt.x - px, dy = pt.y - py;
            return new Vector2(px + (float)(dx * cos - dy * sin), py + (float)(dx * sin + dy * cos));
        }

        public Rect LocalToGlobal(Rect rect)
        {
            return new Rect(LocalToGlobal(rect.position), rect.size);
        }

        public Rect GlobalToLocal(Rect rect)
        {
            return new Rect(GlobalToLocal(rect.position), rect.size);
        }

        public Vector2 LocalToRoot(Vector2 pt, GRoot r)
        {
            pt = LocalToGlobal(pt);
            return r != null ? r.GlobalToLocal(pt) : pt;
        }

        public void Center() { Center(false); }

        public void Center(bool restraint)
        {
            // The restraint argument is ignored here, so the object is centred once; in FairyGUI,
            // restraint also adds relations that keep it centred when the parent is resized.
            GComponent r = parent ?? GRoot.inst;
            SetXY((int)((r.width - width) / 2), (int)((r.height - height) / 2));
        }

        public void MakeFullScreen()
        {
            SetSize(GRoot.inst.width, GRoot.inst.height);
        }

        public void RemoveFromParent()
        {
            if (parent != null) parent.RemoveChild(this);
        }

        public GTweener TweenMove(Vector2 endValue, float duration)
        {
            return GTween.To(xy, endValue, duration).SetTarget(this).Apply(t => xy = t.value.vec2);
        }

        public GTweener TweenScale(Vector2 endValue, float duration)
        {
            return GTween.To(scale, endValue, duration).SetTarget(this).Apply(t => scale = t.value.vec2);
        }

        public GTweener TweenResize(Vector2 endValue, float duration)
        {
            return GTween.To(size, endValue, duration).SetTarget(this).Apply(t => size = t.value.vec2);
        }

        public GTweener TweenFade(float endValue, float duration)
        {
            return GTween.To(_alpha, endValue, duration).SetTarget(this).Apply(t => alpha = t.value.x);
        }

        /// <summary>Builds the object from its package item; components override it.</summary>
        public virtual void ConstructFromResource()
        {
        }

        public virtual void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            RemoveFromParent();
            GTween.Kill(this, false);
            if (displayObject != null) displayObject.Dispose();
        }

        /// <summary>Called on each object of a subtree entering or leaving the stage, before the event.</summary>
        internal virtual void OnStageChanged(bool added)
        {
        }

        internal void FireStage(bool added)
        {
            // Children added by a handler get their own event from AddChildAt.
            var com = this as GComponent;
            var children = com != null ? com._children.ToArray() : null;
            OnStageChanged(added);
            DispatchEvent(added ? "onAddedToStage" : "onRemovedFromStage");
            if (children == null) return;
            foreach (var c in children)
            {
                if (c.parent == com) c.FireStage(added);
            }
        }

        /// <summary>
        /// Stand-in only (the host's tap): bubbles onClick from this object up the parent chain at its
        /// global centre. Returns false when the object or an ancestor is disposed, invisible or
        /// untouchable (disabled).
        /// </summary>
        public bool SimulateClick()
        {
            for (var o = this; o != null; o = o.parent)
            {
                if (o._disposed || !o.visible || !o._touchable) return false;
            }
            var pos = LocalToGlobal(new Vector2(_width / 2, _height / 2));
            Stage.inst.touchPosition = pos;
            BubbleEvent("onClick", null, new InputEvent(pos));
            return true;
        }

        public override string ToString()
        {
            return GetType().Name + " '" + name + "'";
        }
    }

    public class GComponent : GObject
    {
        internal readonly List<GObject> _children = new List<GObject>();
        readonly List<Controller> _controllers = new List<Controller>();
        readonly List<Transition> _transitions = new List<Transition>();

        public bool opaque { get; set; }
        public ScrollPane scrollPane { get; protected set; }
        public List<Controller> controllers { get { return _controllers; } }
        public int numChildren { get { return _children.Count; } }

        public GObject AddChild(GObject child)
        {
            return AddChildAt(child, _children.Count);
        }

        public virtual GObject AddChildAt(GObject child, int index)
        {
            if (child == null) throw new ArgumentNullException("child");
            if (child.parent == this)
            {
                SetChildIndex(child, index);
                return child;
            }
            if (index < 0 || index > _children.Count) throw new ArgumentOutOfRangeException("index", "Invalid child index " + index + " in " + this);
            child.RemoveFromParent();
            _children.Insert(index, child);
            child.parent = this;
            if (onStage) child.FireStage(true);
            return child;
        }

        public GObject RemoveChild(GObject child) { return RemoveChild(child, false); }

        public GObject RemoveChild(GObject child, bool dispose)
        {
            int i = _children.IndexOf(child);
            if (i != -1) RemoveChildAt(i, dispose);
            return child;
        }

        public virtual GObject RemoveChildAt(int index, bool dispose)
        {
            if (index < 0 || index >= _children.Count) throw new ArgumentOutOfRangeException("index", "Invalid child index " + index + " in " + this);
            var child = _children[index];
            bool staged = onStage;
            _children.RemoveAt(index);
            child.parent = null;
            if (staged) child.FireStage(false);
            if (dispose) child.Dispose();
            return child;
        }

        public GObject GetChild(string name)
        {
            foreach (var c in _children)
            {
                if (c.name == name) return c;
            }
            return null;
        }

        public GObject GetChildAt(int index)
        {
            if (index < 0 || index >= _children.Count) throw new ArgumentOutOfRangeException("index", "Invalid child index " + index + " in " + this);
            return _children[index];
        }

        public int GetChildIndex(GObject child) { return _children.IndexOf(child); }

        public void SetChildIndex(GObject child, int index)
        {
            int old = _children.IndexOf(child);
            if (old == -1) throw new ArgumentException("Not a child of " + this);
            _children.RemoveAt(old);
            _children.Insert(Math.Max(0, Math.Min(index, _children.Count)), child);
        }

        public Controller GetController(string name)
        {
            foreach (var c in _controllers)
            {
                if (c.name == name) return c;
            }
            return null;
        }

        public void AddController(Controller controller)
        {
            controller.parent = this;
            _controllers.Add(controller);
        }

        public Transition GetTransition(string name)
        {
            foreach (var t in _transitions)
            {
                if (t.name == name) return t;
            }
            return null;
        }

        /// <summary>
        /// Empty in this stub; FairyGUI uses this call to mark the container's batching for a
        /// rebuild.
        /// </summary>
        public void InvalidateBatchingState(bool childChanged) { }

        /// <summary>
        /// Builds the children, controllers and transitions of this object's package item in file order,
        /// links the children's gears, then calls ConstructFromXML(null) and starts the auto-play
        /// transitions.
        /// </summary>
        public override void ConstructFromResource()
        {
            if (packageItem != null && packageItem.xml != null)
            {
                var elements = new Dictionary<GObject, XElement>();
                foreach (var el in packageItem.xml.Elements())
                {
                    switch (el.Name.LocalName)
                    {
                        case "controller":
                            AddController(new Controller(PackageXml.Str(el, "name"), Math.Max(1, PackageXml.Int(el, "pages", 1)), PackageXml.Int(el, "selected", 0)));
                            break;
                        case "transition":
                            _transitions.Add(new Transition(this, el));
                            break;
                        default:
                            var child = UIPackage.CreateChild(el, packageItem.owner);
                            _children.Add(child);
                            child.parent = this;
                            elements[child] = el;
                            break;
                    }
                }
                foreach (var pair in elements) AddGears(pair.Key, pair.Value);
            }
            ConstructFromXML(null);
            foreach (var t in _transitions)
            {
                if (t.autoPlay) t.Play(t.autoPlayTimes, t.autoPlayDelay, null);
            }
        }

        public virtual void ConstructFromXML(Utils.XML xml)
        {
        }

        /// <summary>
        /// A child's gears in the view: show="ctrl=0,2" shows it only on those pages of a controller of
        /// this component, texts="ctrl=a|b|c" gives its text on each page (none past the last).
        /// </summary>
        void AddGears(GObject child, XElement el)
        {
            foreach (var attr in new[] { "show", "texts" })
            {
                var s = PackageXml.Str(el, attr);
                if (s == null) continue;
                int eq = s.IndexOf('=');
                var c = eq > 0 ? GetController(s.Substring(0, eq)) : null;
                if (c == null) throw new InvalidOperationException("Child '" + child.name + "' of " + this + " has no controller for " + attr + "=\"" + s + "\"");
                var values = s.Substring(eq + 1).Split(attr == "show" ? ',' : '|');
                Action apply;
                if (attr == "show") apply = () => child.gearShown = Array.IndexOf(values, c.selectedPage) >= 0;
                else apply = () => child.text = c.selectedIndex >= 0 && c.selectedIndex < values.Length ? values[c.selectedIndex] : "";
                c.gears.Add(apply);
                apply();
            }
        }

        public override void Dispose()
        {
            if (isDisposed) return;
            RemoveFromParent();
            foreach (var t in _transitions) t.Stop(false, false);
            foreach (var c in _children.ToArray()) c.Dispose();
            base.Dispose();
        }
    }

    public class GRoot : GComponent
    {
        internal static GRoot _inst;
        GGraph _modalLayer;

        public static GRoot inst
        {
            get
            {
                if (_inst == null) _inst = new GRoot();
                return _inst;
            }
        }

        public GRoot()
        {
            name = "GRoot";
            InitSize(Screen.width, Screen.height);
        }

        /// <summary>A full-screen graph kept right under the top-most modal window; not on stage when none is shown.</summary>
        public GGraph modalLayer
        {
            get
            {
                if (_modalLayer == null)
                {
                    _modalLayer = new GGraph();
                    _modalLayer.name = "modalLayer";
                    _modalLayer.InitSize(width, height);
                }
                return _modalLayer;
            }
        }

        public void ShowWindow(Window win)
        {
            if (win.parent == this)
            {
                BringToFront(win);
                return;
            }
            // Added first, so a window that opens another one from its OnInit stays below it.
            AddChild(win);
            win.Init();
            AdjustModalLayer();
            win.InvokeShowAnimation();
        }

        public void HideWindowImmediately(Window win) { HideWindowImmediately(win, false); }

        public void HideWindowImmediately(Window win, bool dispose)
        {
            if (win.parent == this)
            {
                RemoveChild(win);
                AdjustModalLayer();
                win.InvokeOnHide();
            }
            if (dispose) win.Dispose();
        }

        public void BringToFront(Window win)
        {
            if (win.parent != this) return;
            SetChildIndex(win, _children.Count - 1);
            AdjustModalLayer();
        }

        /// <summary>The top-most window under GRoot, or null.</summary>
        public Window GetTopWindow()
        {
            for (int i = _children.Count - 1; i >= 0; i--)
            {
                var w = _children[i] as Window;
                if (w != null) return w;
            }
            return null;
        }

        void AdjustModalLayer()
        {
            var layer = modalLayer;
            if (layer.parent == this) RemoveChild(layer);
            for (int i = _children.Count - 1; i >= 0; i--)
            {
                var w = _children[i] as Window;
                if (w != null && w.modal)
                {
                    layer.SetSize(width, height);
                    AddChildAt(layer, i);
                    return;
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            if (_inst == this) _inst = null;
        }
    }

    public class Controller : EventDispatcher
    {
        int _selectedIndex;
        readonly int _pageCount;
        EventListener _onChanged;

        public string name;
        public GComponent parent { get; internal set; }
        /// <summary>The gears of the view that follow the page, applied on every change.</summary>
        internal readonly List<Action> gears = new List<Action>();

        public Controller(string name, int pageCount, int selectedIndex)
        {
            this.name = name;
            _pageCount = pageCount;
            _selectedIndex = pageCount > 0 ? Math.Max(0, Math.Min(selectedIndex, pageCount - 1)) : -1;
        }

        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); } }

        /// <summary>Setting a different page fires onChanged.</summary>
        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex == value) return;
                SetSelectedIndex(value);
                DispatchEvent("onChanged");
            }
        }

        /// <summary>Changes the page without firing onChanged.</summary>
        public void SetSelectedIndex(int value)
        {
            if (value < -1 || value >= _pageCount)
            {
                throw new ArgumentOutOfRangeException("value", "Invalid selected index " + value + " for controller '" + name + "' (" + _pageCount + " pages) of " + parent);
            }
            _selectedIndex = value;
            foreach (var g in gears) g();
        }

        /// <summary>Pages are named by their index.</summary>
        public string selectedPage
        {
            get { return _selectedIndex >= 0 ? _selectedIndex.ToString() : null; }
            // A page name that is not a number throws FormatException in this stub; FairyGUI looks
            // the name up among the page names and falls back to the first page when the name is
            // not found.
            set { selectedIndex = int.Parse(value); }
        }
    }

    /// <summary>Scroll state of a list: percentages and positions over a single-column layout, no real scrolling.</summary>
    public class ScrollPane : EventDispatcher
    {
        readonly GComponent _owner;
        float _percX, _percY;
        EventListener _onScroll;

        public ScrollPane(GComponent owner) { _owner = owner; }

        public EventListener onScroll { get { return _onScroll ?? (_onScroll = new EventListener(this, "onScroll")); } }

        public float viewWidth { get { return _owner.width; } }
        public float viewHeight { get { return _owner.height; } }

        /// <summary>The sum of the children's heights (invisible ones fold when the list says so).</summary>
        public float contentHeight
        {
            get
            {
                var lst = _owner as GList;
                float h = 0;
                foreach (var c in _owner._children)
                {
                    if (c.visible || lst == null || !lst.foldInvisibleItems) h += c.height;
                }
                return h;
            }
        }

        public float contentWidth
        {
            get
            {
                float w = 0;
                foreach (var c in _owner._children) w = Math.Max(w, c.x + c.width);
                return w;
            }
        }

        float overlapX { get { return Math.Max(0, contentWidth - viewWidth); } }
        float overlapY { get { return Math.Max(0, contentHeight - viewHeight); } }

        public float percY { get { return _percY; } set { SetPercY(value, false); } }

        public void SetPercX(float value, bool ani)
        {
            // The ani argument is ignored here, so the scroll jumps at once, and onScroll fires
            // only once; FairyGUI scrolls with a tween when ani is true.
            value = Mathf.Clamp01(value);
            if (value == _percX) return;
            _percX = value;
            DispatchEvent("onScroll");
        }

        public void SetPercY(float value, bool ani)
        {
            value = Mathf.Clamp01(value);
            if (value == _percY) return;
            _percY = value;
            DispatchEvent("onScroll");
        }

        public float posX { get { return _percX * overlapX; } set { SetPosX(value, false); } }
        public float posY { get { return _percY * overlapY; } set { SetPosY(value, false); } }

        public void SetPosX(float value, bool ani) { float o = overlapX; SetPercX(o > 0 ? value / o : 0, ani); }
        public void SetPosY(float value, bool ani) { float o = overlapY; SetPercY(o > 0 ? value / o : 0, ani); }

        /// <summary>Scrolls so that the child starts at the top of the view when it can.</summary>
        internal void ScrollToView(GObject obj, bool ani)
        {
            var lst = _owner as GList;
            float top = 0;
            foreach (var c in _owner._children)
            {
                if (c == obj) break;
                if (c.visible || lst == null || !lst.foldInvisibleItems) top += c.height;
            }
            // FairyGUI scrolls only when the child is out of view, and for a child below the view
            // it scrolls just far enough to show the child's bottom; here the child's top is
            // always moved to the view's top, clamped to the end of the content.
            SetPosY(Math.Min(top, overlapY), ani);
        }
    }
}
