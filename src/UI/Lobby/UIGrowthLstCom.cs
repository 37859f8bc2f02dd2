/*
 * Shows one scrolling list row per devourer id plus one prestige row, fills the rows lazily and
 * sends lobby messages to the matching row. Init builds _lstDevourerId, whose order decides both
 * what each row shows and which row is the prestige row. It then sets the item count and starts
 * Scroll2Bottom, whose tween ends in FadeInUI and the caller's callback. OnBlockRender gives the
 * prestige row its item after the full fade duration and the other rows theirs after an eased
 * stagger. Message handlers find a row by the id's position in _lstDevourerId, and Dispose undoes
 * the listeners and the dialog timer through ReleaseControl.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UnityEngine;
using DG.Tweening.Plugins.Options;

namespace UI.Lobby
{
    public class UIGrowthLstCom : GComponent
    {
        public GList lstGrowth;
        public const string URL = "ui://q9n2033eiq6gfq";

        public static UIGrowthLstCom CreateInstance()
        {
            return (UIGrowthLstCom)UIPackage.CreateObject("Lobby", "GrowthLstCom");
        }

        /// <summary>
        /// Supplied by Init and invoked in FadeInUI once the scroll-in tween finishes.
        /// </summary>
        private DelegateDef.calleeVoid calleeFadeInEnd;
        private int _totalCnt;
        /// <summary>
        /// Index of the prestige row, set to the last row in Init; the click and row-update
        /// handlers check it so the prestige row is never handled as a UIGrowthItem.
        /// </summary>
        private int _idxPrestige;
        /// <summary>
        /// Row order: a list index equals the position here, and the trailing 0 marks the prestige
        /// row rather than a devourer.
        /// </summary>
        private List<int> _lstDevourerId;

        private UIPrestigeCom _prestige;
        private VListFinger _finger;

        public UIGrowthLstCom()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            lstGrowth = (GList)GetChild("lstGrowth");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            InitView();
            InitControl();
        }

        // Api -------------------------------------------------------
        public override void Dispose()
        {
            ReleaseControl();
            base.Dispose();
        }

        /// <summary>
        /// Example: if FetchIdLst returns [1, 2, 3], the list becomes [0, 1, 2, 3] and then [3, 2,
        /// 1, 0], so _totalCnt is 4 and row 3, holding 0, is the prestige row.
        /// </summary>
        public void Init(DelegateDef.calleeVoid calleeEnd)
        {
            calleeFadeInEnd = calleeEnd;

            var lst = DevourerInfoSet.FetchIdLst();
            _lstDevourerId = new List<int>(lst);
            _lstDevourerId.Insert(0, 0); //先給个0
            _lstDevourerId.Reverse();

            _totalCnt = _lstDevourerId.Count;
            _idxPrestige = _totalCnt - 1;
            // Setting the count makes the list fill its rows through OnBlockRender, so
            // _idxPrestige and the id list must already be set here.
            lstGrowth.numItems = _totalCnt;

            // The prestige row is last, so scrolling to the bottom brings it into view before
            // FadeInUI runs.
            Scroll2Bottom();
        }

        // pravite ---------------------------------------------------
        private void InitView()
        {
            lstGrowth.scrollItemToViewOnClick = false;
            lstGrowth.itemRenderer = OnBlockRender;
        }

        private void InitControl()
        {
            _finger = new VListFinger();
            _finger.InitGesture(lstGrowth, true);
            lstGrowth.onClickItem.Add(OnGrowthItemClick);
            lstGrowth.scrollPane.onScroll.Add(OnScrolling);

            Message.AddListener(MsgType.LOBBY_DEVOURER_UNLOCK, OnGrowthUnlock);
            Message.AddListener(MsgType.LOBBY_DEVOURER_LV_UP, OnLobbyLvUp);
            Message.AddListener(MsgType.LOBBY_SUPERVISOR_LV_UP, OnSupervisorLvUp);

            Message.AddListener(MsgType.GUIDE_REQ_INCOME_GUIDE, OnReqIncomeGuide);
            Message.AddListener(MsgType.GUIDE_REQ_LV_UP_GUIDE, OnReqLvUpGuide);
            Message.AddListener(MsgType.GUIDE_REQ_UNLOCK_GUIDE, OnReqUnlockGuide);

            Message.AddListener(MsgType.LOBBY_SUPERVISOR_PLAY_BRITH, OnPlayBrith);
            Message.AddListener(MsgType.LOBBY_SUPERVISOR_PLAY_LV_UP, OnPlayLvUp);
            Message.AddListener(MsgType.LOBBY_AD_PLAY_LV_UP, OnAdPlayLvUp);

            // Repeats every 5 seconds until ReleaseControl removes it.
            Timers.inst.Add(5f, -1, OnRandomDialog);
        }

        /// <summary>
        /// Each scroll step marks the parent's draw batching as stale so it is rebuilt for the
        /// rows' new positions; nothing happens while the list has no parent.
        /// </summary>
        private void OnScrolling(EventContext context)
        {
            var parent = this.parent;
            if (parent != null)
            {
                parent.InvalidateBatchingState(true);
            }
        }

        /// <summary>
        /// Mirrors InitControl; Dispose calls it so the listeners and the dialog timer don't outlive
        /// the list.
        /// </summary>
        private void ReleaseControl()
        {
            _finger.Dispose();
            _finger = null;

            Message.RemoveListener(MsgType.LOBBY_DEVOURER_UNLOCK, OnGrowthUnlock);
            Message.RemoveListener(MsgType.LOBBY_DEVOURER_LV_UP, OnLobbyLvUp);
            Message.RemoveListener(MsgType.LOBBY_SUPERVISOR_LV_UP, OnSupervisorLvUp);

            Message.RemoveListener(MsgType.GUIDE_REQ_INCOME_GUIDE, OnReqIncomeGuide);
            Message.RemoveListener(MsgType.GUIDE_REQ_LV_UP_GUIDE, OnReqLvUpGuide);
            Message.RemoveListener(MsgType.GUIDE_REQ_UNLOCK_GUIDE, OnReqUnlockGuide);

            Message.RemoveListener(MsgType.LOBBY_SUPERVISOR_PLAY_BRITH, OnPlayBrith);
            Message.RemoveListener(MsgType.LOBBY_SUPERVISOR_PLAY_LV_UP, OnPlayLvUp);
            Message.RemoveListener(MsgType.LOBBY_AD_PLAY_LV_UP, OnAdPlayLvUp);

            Timers.inst.Remove(OnRandomDialog);
        }
        // control----------------------------------------------------
        private void OnGrowthItemClick(EventContext context)
        {
            var wrapper = context.data as UIItemWrapper;
            // Clicks on the prestige row are dropped because its wrapped item is a UIPrestigeCom,
            // not a UIGrowthItem.
            if (wrapper.index == _idxPrestige) return;
            var item = wrapper.GetItem<UIGrowthItem>();
            // A row tapped during the fade-in may not have its item yet.
            if (item == null) return;
            item.TryCollectCoin();
        }

        private void OnGrowthUnlock(object obj)
        {
            var uid = (int)obj;
            LobbyLvUp(uid, true);
        }

        private void OnLobbyLvUp(object obj)
        {
            var uid = (int)obj;
            LobbyLvUp(uid, false);
        }

        /// <summary>
        /// Refreshes a row's info without the unlock flag and without the ad check that LobbyLvUp
        /// adds for devourer level-ups.
        /// </summary>
        private void OnSupervisorLvUp(object obj)
        {
            var id = (int)obj;
            // Finds the row by child position, which relies on the list's children keeping the
            // order of _lstDevourerId.
            var idx = _lstDevourerId.IndexOf(id);
            var wrapper = lstGrowth.GetChildAt(idx) as UIItemWrapper;
            if (wrapper == null) return;
            if (wrapper.index == _idxPrestige) return;
            var item = wrapper.GetItem<UIGrowthItem>();
            item.UpdateInfo(id, false);
        }

        /// <summary>
        /// A row whose wrapper is missing, or the prestige row, is left alone; only a plain
        /// level-up (unlock false) goes on to CheckOpenAd4LvUp.
        /// </summary>
        private void LobbyLvUp(int id, bool unlock)
        {
            var idx = _lstDevourerId.IndexOf(id);
            var wrapper = lstGrowth.GetChildAt(idx) as UIItemWrapper;
            if (wrapper == null) return;
            if (wrapper.index == _idxPrestige) return;
            var item = wrapper.GetItem<UIGrowthItem>();
            item.UpdateInfo(id, unlock);
            if (!unlock)
            { //lvUp
                item.CheckOpenAd4LvUp();
            }
        }

        /// <summary>
        /// Points the click guide at the collect-tips element of the row that holds devourer id 1.
        /// </summary>
        private void OnReqIncomeGuide(object obj)
        {
            const int kDevourerId = 1;
            var idx = _lstDevourerId.IndexOf(kDevourerId);
            var wrapper = lstGrowth.GetChildAt(idx) as UIItemWrapper;
            var item = wrapper.GetItem<UIGrowthItem>();
            GuideUtil.TryShowClkGuide(item.comCollectTips);
        }

        /// <summary>
        /// Same lookup as OnReqIncomeGuide, but the guide targets that row's level-up button.
        /// </summary>
        private void OnReqLvUpGuide(object obj)
        {
            const int kDevourerId = 1;
            var idx = _lstDevourerId.IndexOf(kDevourerId);
            var wrapper = lstGrowth.GetChildAt(idx) as UIItemWrapper;
            var item = wrapper.GetItem<UIGrowthItem>();
            GuideUtil.TryShowClkGuide(item.btnLevelUp);
        }

        /// <summary>
        /// The payload is a list of ids; each id whose row has a wrapper and is not the prestige
        /// row plays its avatar's birth animation.
        /// </summary>
        private void OnPlayBrith(object obj)
        {
            var lstId = obj as List<int>;
            foreach (var uid in lstId)
            {
                var wrapper = lstGrowth.GetChildAt(_lstDevourerId.IndexOf(uid)) as UIItemWrapper;
                if (wrapper == null) continue;
                if (wrapper.index == _idxPrestige) continue;
                var item = wrapper.GetItem<UIGrowthItem>();
                item.comAvt.PlayBrith(false);
            }
        }

        /// <summary>
        /// Same loop as OnPlayBrith, but it plays the level-up animation instead.
        /// </summary>
        private void OnPlayLvUp(object obj)
        {
            var lstId = obj as List<int>;
            foreach (int uid in lstId)
            {
                var wrapper = lstGrowth.GetChildAt(_lstDevourerId.IndexOf(uid)) as UIItemWrapper;
                if (wrapper == null) continue;
                if (wrapper.index == _idxPrestige) continue;
                var item = wrapper.GetItem<UIGrowthItem>();
                item.comAvt.PlayLvUp();
            }
        }

        private void OnAdPlayLvUp(object obj)
        {
            var id = (int)obj;
            var idx = _lstDevourerId.IndexOf(id);
            var wrapper = lstGrowth.GetChildAt(idx) as UIItemWrapper;
            if (wrapper == null) return;
            if (wrapper.index == _idxPrestige) return;
            var item = wrapper.GetItem<UIGrowthItem>();
            item.PlayAdLvUpEft(UIAnmCfg.deltaLvAd4Up);
        }

        /// <summary>
        /// Targets the whole row of devourer id 2 rather than a child element, unlike the other two
        /// guide handlers.
        /// </summary>
        private void OnReqUnlockGuide(object obj)
        {
            const int kDevourerId = 2;
            var idx = _lstDevourerId.IndexOf(kDevourerId);
            var wrapper = lstGrowth.GetChildAt(idx) as UIItemWrapper;
            var item = wrapper.GetItem<UIGrowthItem>();
            GuideUtil.TryShowClkGuide(item);
        }

        private void OnRandomDialog(object param)
        {
            UIAvtCom.RandomInScreenAvtDialog();
        }

        /// <summary>
        /// A row that already holds a UIGrowthItem is refreshed at once; a row without one gets its
        /// item later through DelayWrap and FetchGrowthItem.
        /// </summary>
        private void OnBlockRender(int index, GObject item)
        {
            var wrapper = item as UIItemWrapper;
            wrapper.index = index;
            if (index == _idxPrestige)
            { //prestige
                UIPrestigeCom.CreateInstance();
                wrapper.DelayWrap(UIAnmCfg.GROWTH_ITEM_FADE_DUR, FetchPrestigeItem);
                return;
            }
            var part = wrapper.GetItem<UIGrowthItem>();
            if (part != null)
            {
                UpdateGrowth(index, part);
                return;
            }
            wrapper.DelayWrap(Idx2Delay(index), FetchGrowthItem);
        }

        /// <summary>
        /// Scales the fade duration by the QuadOut ease value for step idx of _totalCnt, so
        /// successive rows start at different, eased delays.
        /// </summary>
        private float Idx2Delay(int idx)
        {
            return UIAnmCfg.GROWTH_ITEM_FADE_DUR * FairyEaseManager.Evaluate(EaseType.QuadOut, idx, _totalCnt);
        }

        /// <summary>
        /// Only positive ids are devourers, so the 0 entry of the prestige row is skipped;
        /// UpdateInfo is called with unlock false.
        /// </summary>
        private void UpdateGrowth(int index, UIGrowthItem item)
        {
            var uid = _lstDevourerId[index];
            if (uid > 0)
            {
                item.UpdateInfo(uid, false);
            }
        }

        private IWrapperItem FetchGrowthItem(UIItemWrapper wrapper)
        {
            var item = UIGrowthItem.CreateInstance();
            UpdateGrowth(wrapper.index, item);
            return item;
        }

        private IWrapperItem FetchPrestigeItem(UIItemWrapper wrapper)
        {
            _prestige = UIPrestigeCom.CreateInstance();
            if (UIAnmCfg.IPO_ANM_ON)
            {
                _prestige.Init(false);
            }
            else
            {
                _prestige.Init(true);
            }
            return _prestige;
        }

        /// <summary>
        /// Tweens percY from its current value to 1, the bottom of the list. With the IPO animation
        /// on, the run effect plays and the scroll lasts the fade duration with InQuad. Otherwise
        /// the scroll waits the fade duration and then runs for 2 seconds with InOutQuad. In both
        /// cases FadeInUI follows.
        /// </summary>
        private void Scroll2Bottom()
        {
            Tweener tw;
            if (UIAnmCfg.IPO_ANM_ON)
            {
                IPORunEftWindow.inst.PlayRun();
                tw = DOTween.To(() => { return lstGrowth.scrollPane.percY; }, (float upPos) =>
                {
                    lstGrowth.scrollPane.percY = upPos;
                }, 1, UIAnmCfg.GROWTH_ITEM_FADE_DUR).SetEase(Ease.InQuad);
            }
            else
            {
                tw = DOTween.To(() => { return lstGrowth.scrollPane.percY; }, (float upPos) =>
                {
                    lstGrowth.scrollPane.percY = upPos;
                }, 1, 2f).SetEase(Ease.InOutQuad).SetDelay(UIAnmCfg.GROWTH_ITEM_FADE_DUR);
            }
            tw.onComplete = FadeInUI;
        }

        /// <summary>
        /// Calls the Init callback first. With the IPO animation on, it then starts the level-up
        /// effect at the prestige row's center, which needs _prestige; that field is set only after
        /// the prestige row's delayed item has been fetched.
        /// </summary>
        private void FadeInUI()
        {
            if (calleeFadeInEnd != null)
            {
                calleeFadeInEnd();
            }
            if (UIAnmCfg.IPO_ANM_ON)
            {
                IPORunEftWindow.inst.PlayLvUp(_prestige.fetchCenterPos(), OnPrestigUp);
            }
        }

        /// <summary>
        /// After the effect finishes, a one-shot timer waits 1 second, then plays the prestige
        /// level-up and closes the effect window.
        /// </summary>
        private void OnPrestigUp()
        {
            Timers.inst.Add(1, 1, (object p) =>
            {
                _prestige.PlayLvUp();
                IPORunEftWindow.inst.Close();
            });
        }
    }
}
