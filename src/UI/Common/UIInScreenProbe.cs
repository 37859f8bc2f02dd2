/*
 * Reports when a component moves into or out of a shared viewport rectangle. While on the stage,
 * each probe registers its check in a static ticker list, and each call to OnCheckTimeTicker runs
 * every registered check. A check compares the probe's world position, and that of its bottom
 * marker, with the static RectViewPort, and calls the callback passed to Init only when the
 * in-view state flips.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Common
{
    public class UIInScreenProbe : GComponent
    {
        /// <summary>
        /// Shared by all probes and set from outside; while it stays Rect.zero, a zero-size rect,
        /// no point is inside it and every probe reads as out of view.
        /// </summary>
        public static Rect RectViewPort = Rect.zero;
        private static List<DelegateDef.calleeVoid> lstTickerCallees = new List<DelegateDef.calleeVoid>();
        /// <summary>
        /// Probes update only when this is called; each call runs the check of every probe that is
        /// on the stage at that moment.
        /// </summary>
        public static void OnCheckTimeTicker()
        {
            foreach (var callee in lstTickerCallees)
            {
                callee();
            }
        }

        /// <summary>
        /// The Contains test keeps a probe from being registered twice when it is added to the
        /// stage again.
        /// </summary>
        private static void Add2Ticker(DelegateDef.calleeVoid callee)
        {
            if (!lstTickerCallees.Contains(callee))
			    lstTickerCallees.Add(callee);
        }
        
        private static void RmInTicker(DelegateDef.calleeVoid callee)
        {
            if (lstTickerCallees.Contains(callee))
			    lstTickerCallees.Remove(callee);
        }

        public GGraph gpBottomProbe;
        public const string URL = "ui://qkml7bqkn6ogic";

        private bool _inView;

        /// <summary>
        /// 当前这个probe全局坐标，与视野窗口匹配进行响应
        /// </summary>
        private Vector3 _lastPos;

        private DelegateDef.calleeBool2Void calleeStateChange;

        public static UIInScreenProbe CreateInstance()
        {
            return (UIInScreenProbe)UIPackage.CreateObject("Common", "InScreenProbe");
        }

        public UIInScreenProbe()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            gpBottomProbe = (GGraph)GetChild("gpBottomProbe");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            InitControl();
        }

        public override void Dispose()
        {
            ReleaseControl();
            RmInTicker(OnCheckTicker);
            // Reporting out-of-view before the callback is cleared lets the owner receive false
            // for a probe that was visible when it is disposed.
            OnScrollOutView();
            calleeStateChange = null;
            base.Dispose();
        }

        private void InitControl()
        {
            onAddedToStage.Add(OnAdd2Stage);
            onRemovedFromStage.Add(OnRemoveStage);
        }

        private void ReleaseControl()
        {
            onRemovedFromStage.Remove(OnRemoveStage);
            onAddedToStage.Remove(OnAdd2Stage);
        }

        public void Init(DelegateDef.calleeBool2Void onStateChange)
        {
            calleeStateChange = onStateChange;
        }

        public bool InView
        {
            get { return _inView; }
        }

        /// <summary>
        /// 当前界面滚动状态，如果需要获得响应信息，建议采用calleeStateChange，如果需要实时信息建议使用InView属性
        /// </summary>
        public bool CheckInScreen()
        {
            // Forces a check now instead of waiting for the ticker, but it still returns the
            // cached state when the position has not changed.
            OnCheckInView();
            return _inView;
        }

        private void OnCheckTicker()
        {
            OnCheckInView();
        }

        private void OnCheckInView()
        {
            var vec3Global = displayObject.cachedTransform.position;
            // Skips all work when the probe has not moved since the last check, so a change to
            // RectViewPort alone is not seen until the probe moves.
            if (this._lastPos == vec3Global) return;
            this._lastPos = vec3Global;
            // Rect.Contains reads only x and y. Either the probe's origin or its bottom marker
            // being inside counts as in view, so a tall item whose top has scrolled above the rect
            // while its bottom is still inside stays in view.
            if (RectViewPort.Contains(vec3Global) ||
                RectViewPort.Contains(gpBottomProbe.displayObject.cachedTransform.position))
            {
                OnScrollInView();
            }
            else
            {
                OnScrollOutView();
            }
        }

        private void OnScrollInView()
        {
            // Both transitions return early when the state has not changed, so the callback fires
            // once per flip, not once per check.
            if (this._inView) return;
            this._inView = true;
            calleeStateChange?.Invoke(this._inView);
        }

        private void OnScrollOutView()
        {
            if (!this._inView) return;
            this._inView = false;
            calleeStateChange?.Invoke(this._inView);
        }

        private void OnRemoveStage(EventContext context)
        {
            RmInTicker(OnCheckTicker);
        }
        
        private void OnAdd2Stage(EventContext context)
        {
            Add2Ticker(OnCheckTicker);
        }
    }
}
