// Stand-in for FairyGUI's widgets: text fields, images, graphs, loaders, movie clips, groups, buttons,
// labels, progress/scroll bars, combo boxes and lists. They hold their state; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// AlignType stops at Center in this stub. FairyGUI's AlignType also has Right.
    /// </summary>
    public enum AlignType { Left, Center }
    /// <summary>
    /// The stub has no Radio value, which FairyGUI's ButtonMode has. GButton's click handler treats
    /// any mode other than Common and Check as a radio button.
    /// </summary>
    public enum ButtonMode { Common, Check }
    /// <summary>
    /// FairyGUI's ListSelectionMode also has Multiple_SingleClick, which this stub does not have.
    /// </summary>
    public enum ListSelectionMode { Single, Multiple, None }

    public class GTextField : GObject
    {
        string _text = string.Empty;

        public AlignType align { get; set; }

        public override string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }

    public class GRichTextField : GTextField
    {
    }

    public class GTextInput : GTextField
    {
        EventListener _onChanged;

        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); } }

        /// <summary>Stand-in only (the host's typing): sets the text and fires onChanged, as typing does.</summary>
        public void Type(string value)
        {
            text = value;
            DispatchEvent("onChanged");
        }
    }

    public class GImage : GObject
    {
        public float fillAmount { get; set; } = 1f;
    }

    public class GGraph : GObject
    {
        /// <summary>Makes the given object this graph's display object (e.g. a GoWrapper).</summary>
        public void SetNativeObject(DisplayObject obj)
        {
            if (displayObject == obj) return;
            if (displayObject != null) displayObject.Dispose();
            SetDisplayObject(obj);
        }
    }

    public class GGroup : GObject
    {
    }

    public class GLoader : GObject
    {
        IFilter _filter;

        public NTexture texture { get; set; }
        public Material material { get; set; }

        public IFilter filter { get { return _filter; } set { _filter = value; } }
    }

    /// <summary>A frame animation: frames*interval seconds a play, ticked while on stage.</summary>
    public class GMovieClip : GObject
    {
        int _frame, _start, _end = -1, _times, _endAt = -1, _frameCount;
        float _interval = 0.1f, _elapsed;
        bool _ended;
        EventListener _onPlayEnd;

        public bool playing { get; set; } = true;

        public EventListener onPlayEnd { get { return _onPlayEnd ?? (_onPlayEnd = new EventListener(this, "onPlayEnd")); } }

        public int frame
        {
            get { return _frame; }
            set
            {
                _frame = _frameCount > 0 ? Math.Max(0, Math.Min(value, _frameCount - 1)) : 0;
                _elapsed = 0;
            }
        }

        public override void ConstructFromResource()
        {
            if (packageItem != null)
            {
                _frameCount = packageItem.frames;
                _interval = packageItem.interval;
            }
        }

        /// <summary>Plays from start to end (-1 = last frame) times times (0 = forever), then rests on endAt.</summary>
        public void SetPlaySettings(int start, int end, int times, int endAt)
        {
            _start = start;
            _end = end;
            _times = times;
            _endAt = endAt;
            _ended = false;
            frame = start;
        }

        int lastFrame { get { return _end < 0 || _end >= _frameCount ? _frameCount - 1 : _end; } }

        internal override void OnStageChanged(bool added)
        {
            if (added)
            {
                if (!StageEngine.clips.Contains(this)) StageEngine.clips.Add(this);
                StageEngine.Ensure();
            }
            else StageEngine.clips.Remove(this);
        }

        internal void Tick(float dt)
        {
            if (!playing || _ended || _frameCount == 0 || _interval <= 0) return;
            _elapsed += dt;
            while (_elapsed + 1e-4f >= _interval && !_ended)
            {
                _elapsed -= _interval;
                if (_frame < lastFrame)
                {
                    _frame++;
                    continue;
                }
                if (_times > 0 && --_times == 0)
                {
                    _ended = true;
                    _frame = _endAt < 0 ? lastFrame : Math.Min(_endAt, _frameCount - 1);
                    DispatchEvent("onPlayEnd");
                }
                else _frame = _start;
            }
        }

        public override void Dispose()
        {
            StageEngine.clips.Remove(this);
            base.Dispose();
        }
    }

    /// <summary>What labels and buttons share: a title shown in a "title" child.</summary>
    public abstract class GTitledComponent : GComponent
    {
        string _title;
        GTextField _titleObject;

        public string title
        {
            get { return _title; }
            set
            {
                _title = value;
                if (_titleObject != null) _titleObject.text = value;
            }
        }

        public override string text { get { return title; } set { title = value; } }

        public override void ConstructFromXML(Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            _titleObject = GetChild("title") as GTextField;
            if (_titleObject == null) return;
            if (_title != null) _titleObject.text = _title;
            else _title = _titleObject.text;
        }
    }

    public class GLabel : GTitledComponent
    {
    }

    public class GButton : GTitledComponent
    {
        bool _selected;

        public ButtonMode mode { get; set; }
        public bool changeStateOnClick { get; set; } = true;

        public GButton()
        {
            onClick.Add(OnClickSelf);
        }

        public bool selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        // Check buttons toggle and radio buttons select on click, then fire onChanged.
        void OnClickSelf(EventContext context)
        {
            if (!changeStateOnClick || mode == ButtonMode.Common) return;
            if (mode == ButtonMode.Check) _selected = !_selected;
            else if (!_selected) _selected = true;
            else return;
            DispatchEvent("onChanged");
        }
    }

    /// <summary>
    /// The body is empty in this stub. FairyGUI's GProgressBar has value, min and max, and it
    /// redraws its bar and title when they change.
    /// </summary>
    public class GProgressBar : GComponent
    {
    }

    public class GScrollBar : GComponent
    {
    }

    public class GComboBox : GComponent
    {
        string[] _items = new string[0];
        int _selectedIndex = -1;
        EventListener _onChanged;

        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); } }

        public string[] items
        {
            get { return _items; }
            set
            {
                _items = value ?? new string[0];
                if (_items.Length == 0) _selectedIndex = -1;
                else if (_selectedIndex < 0 || _selectedIndex >= _items.Length) _selectedIndex = 0;
            }
        }

        /// <summary>Setting it does not fire onChanged (only a user's choice does).</summary>
        public int selectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value >= 0 && value < _items.Length ? value : -1; }
        }

        public override string text
        {
            get { return _selectedIndex >= 0 ? _items[_selectedIndex] : string.Empty; }
            set { selectedIndex = Array.IndexOf(_items, value); }
        }

        /// <summary>Stand-in only (the host picking an entry): selects it and fires onChanged.</summary>
        public void Choose(int index)
        {
            if (index == _selectedIndex) return;
            selectedIndex = index;
            DispatchEvent("onChanged");
        }
    }

    public delegate void ListItemRenderer(int index, GObject item);

    public class GList : GComponent
    {
        readonly List<GObject> _pool = new List<GObject>();
        EventListener _onClickItem;

        public string defaultItem;
        public ListItemRenderer itemRenderer;
        public bool foldInvisibleItems;
        public bool scrollItemToViewOnClick = true;
        public ListSelectionMode selectionMode;

        public GList()
        {
            scrollPane = new ScrollPane(this);
        }

        public EventListener onClickItem { get { return _onClickItem ?? (_onClickItem = new EventListener(this, "onClickItem")); } }

        /// <summary>Setting it creates or pools items from defaultItem and renders each one.</summary>
        public int numItems
        {
            get { return numChildren; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                while (numChildren < value) AddItemFromPool();
                if (numChildren > value) RemoveChildrenToPool(value, -1);
                if (itemRenderer != null)
                {
                    for (int i = 0; i < value && i < numChildren; i++) itemRenderer(i, GetChildAt(i));
                }
            }
        }

        public GObject GetFromPool(string url)
        {
            url = string.IsNullOrEmpty(url) ? defaultItem : url;
            for (int i = 0; i < _pool.Count; i++)
            {
                if (url == null || _pool[i].resourceURL == url)
                {
                    var obj = _pool[i];
                    _pool.RemoveAt(i);
                    return obj;
                }
            }
            if (string.IsNullOrEmpty(url)) throw new InvalidOperationException("GList '" + name + "' has no defaultItem");
            return UIPackage.CreateObjectFromURL(url);
        }

        /// <summary>The item's offset in the column: the heights of the items above it.</summary>
        internal float ItemTop(GObject item)
        {
            float top = 0;
            foreach (var c in _children)
            {
                if (c == item) break;
                if (c.visible || !foldInvisibleItems) top += c.height;
            }
            return top;
        }

        public GObject AddItemFromPool() { return AddChild(GetFromPool(null)); }

        public void RemoveChildToPool(GObject child)
        {
            RemoveChild(child);
            _pool.Add(child);
        }

        public void RemoveChildrenToPool(int beginIndex, int endIndex)
        {
            if (endIndex < 0 || endIndex >= numChildren) endIndex = numChildren - 1;
            for (int i = beginIndex; i <= endIndex; i++) RemoveChildToPool(GetChildAt(beginIndex));
        }

        /// <summary>Items are registered on add: their clicks select them and fire onClickItem.</summary>
        public override GObject AddChildAt(GObject child, int index)
        {
            bool isNew = child.parent != this;
            base.AddChildAt(child, index);
            if (isNew)
            {
                var btn = child as GButton;
                if (btn != null)
                {
                    btn.selected = false;
                    btn.changeStateOnClick = false;
                }
                child.onClick.Add(OnClickItem);
            }
            return child;
        }

        public override GObject RemoveChildAt(int index, bool dispose)
        {
            GetChildAt(index).onClick.Remove(OnClickItem);
            return base.RemoveChildAt(index, dispose);
        }

        void OnClickItem(EventContext context)
        {
            var item = context.sender as GObject;
            if (item == null || item.parent != this) return;
            var btn = item as GButton;
            if (btn != null && selectionMode != ListSelectionMode.None)
            {
                if (selectionMode == ListSelectionMode.Single)
                {
                    ClearSelectionExcept(btn);
                    btn.selected = true;
                }
                else btn.selected = !btn.selected;
            }
            if (scrollItemToViewOnClick) scrollPane.ScrollToView(item, false);
            DispatchEvent("onClickItem", item);
        }

        void ClearSelectionExcept(GObject keep)
        {
            foreach (var c in _children)
            {
                var b = c as GButton;
                if (b != null && b != keep) b.selected = false;
            }
        }

        public List<int> GetSelection()
        {
            var result = new List<int>();
            for (int i = 0; i < _children.Count; i++)
            {
                var b = _children[i] as GButton;
                if (b != null && b.selected) result.Add(i);
            }
            return result;
        }

        public void ScrollToView(int index, bool ani) { ScrollToView(index, ani, false); }

        /// <summary>
        /// setFirst is ignored in this stub, so the item is only scrolled into view. In FairyGUI a
        /// true value scrolls the item to the top or left of the view.
        /// </summary>
        public void ScrollToView(int index, bool ani, bool setFirst)
        {
            scrollPane.ScrollToView(GetChildAt(index), ani);
        }

        public override void Dispose()
        {
            if (isDisposed) return;
            foreach (var obj in _pool) obj.Dispose();
            _pool.Clear();
            base.Dispose();
        }
    }
}
