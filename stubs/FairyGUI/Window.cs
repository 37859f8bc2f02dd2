// Stand-in for FairyGUI's Window: a component shown on GRoot with a content pane, a one-time
// OnInit and show/hide hooks.
using System;

namespace FairyGUI
{
    public class Window : GComponent
    {
        GComponent _contentPane;
        bool _inited;

        public bool modal { get; set; }

        /// <summary>Setting it adds the pane as a child and takes its size.</summary>
        public GComponent contentPane
        {
            get { return _contentPane; }
            set
            {
                if (_contentPane == value) return;
                if (_contentPane != null) RemoveChild(_contentPane);
                _contentPane = value;
                if (_contentPane != null)
                {
                    AddChild(_contentPane);
                    SetSize(_contentPane.width, _contentPane.height);
                }
            }
        }

        public bool isShowing { get { return parent != null; } }

        /// <summary>True when this is the top-most window under GRoot.</summary>
        public bool isTop { get { return parent != null && parent is GRoot && ((GRoot)parent).GetTopWindow() == this; } }

        public void Show() { GRoot.inst.ShowWindow(this); }

        public void HideImmediately() { GRoot.inst.HideWindowImmediately(this); }

        public void BringToFront() { GRoot.inst.BringToFront(this); }

        /// <summary>Runs OnInit once.</summary>
        public void Init()
        {
            if (_inited) return;
            _inited = true;
            OnInit();
        }

        protected virtual void OnInit() { }
        protected virtual void OnShown() { }
        protected virtual void OnHide() { }
        protected virtual void DoShowAnimation() { OnShown(); }

        internal void InvokeShowAnimation() { DoShowAnimation(); }
        internal void InvokeOnHide() { OnHide(); }

        public override void Dispose()
        {
            if (isDisposed) return;
            if (isShowing) HideImmediately();
            base.Dispose();
        }
    }
}
