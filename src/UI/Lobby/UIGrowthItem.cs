/*
 * Shows one devourer slot, chosen by id, as either locked (unlock price or reputation gate) or
 * unlocked (level, income, level-up button). UpdateInfo binds the DevourerInfo and the model's
 * Devourer, then recalculates in a fixed order. RefreshFitCntInfo sets the target level _fitLv2
 * for the current invest mode, UpdateCurCost prices it into _curCost, and UpdateLvUpOpState
 * enables the controls against the coin balance. Listeners for invest, coin, supervisor and
 * accumulation messages rerun parts of that chain. A tap goes through TryCollectCoin, which
 * unlocks, collects accumulated coin or plays an avatar dialog.
 */
using System.Numerics;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine.Rendering;

// ReSharper disable once CheckNamespace
namespace UI.Lobby{
    public partial class UIGrowthItem : FairyGUI.GComponent, IGuideTgt, IWrapperItem{
        /// <summary>
        /// Defines component's URL.
        /// </summary>
        public const string URL = "ui://q9n2033eiq6gfn";

        public Controller ctrlState;
        public GGraph gpGuideArea;
        public GGraph gpGuidePos;
        public UISceneBgCom imgBg;
        public UIRecyclingAnmCom anmRecycle;
        public GTextField lblName;
        public GLoader imgBlockClick;
        public UIDevourerLevelCom comLv;
        public UIIncomeBar barIncome;
        public UIAvtCom comAvt;
        public UIFirmEftIcon comFirmEft;
        public UIManualCollectTipsCom comCollectTips;
        public UIBtnLvUp btnLevelUp;
        public UIGrowthLockCom comLock;
        public UIAchievePgPop comLvUpPgTips;
        public GLabel lblDevInfo;
        public Transition tlFadeIn;
        public Transition tlFadeUp;
        public Transition tlFadeOut;

        /// <summary>
        /// _inst is null while the devourer is locked; most methods below test it to choose the
        /// locked or unlocked path.
        /// </summary>
        private DevourerInfo _info;
        private Devourer _inst;
        private GameModel _model;
        private UIOpenUpEftCom _comOpenUpEft;
        private UIAd4LvUpEft _comAdLvUpEft;
        /// <summary>
        /// Price of reaching _fitLv2 when unlocked, or the unlock price when locked. The buttons
        /// and click handlers compare coin against this cached value, so it must be refreshed
        /// whenever _fitLv2 changes.
        /// </summary>
        private BigInteger _curCost;
        /// <summary>
        /// Target level of the next level-up; 1 while locked.
        /// </summary>
        private int _fitLv2;
        
        /// <summary>
        /// This method should be called before you use anything in this file.
        /// </summary>
        public static UIGrowthItem CreateInstance(){
            return (UIGrowthItem) UIPackage.CreateObject("Lobby", "GrowthItem");
        }
        public UIGrowthItem() : base(){}
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml){
            base.ConstructFromXML(xml);
            ctrlState = GetController("ctrlState");
            gpGuideArea = (GGraph) GetChild("gpGuideArea");
            gpGuidePos = (GGraph) GetChild("gpGuidePos");
            imgBg = (UISceneBgCom) GetChild("imgBg");
            anmRecycle = (UIRecyclingAnmCom) GetChild("anmRecycle");
            lblName = (GTextField) GetChild("lblName");
            imgBlockClick = (GLoader) GetChild("imgBlockClick");
            comLv = (UIDevourerLevelCom) GetChild("comLv");
            barIncome = (UIIncomeBar) GetChild("barIncome");
            comAvt = (UIAvtCom) GetChild("comAvt");
            comFirmEft = (UIFirmEftIcon) GetChild("comFirmEft");
            comCollectTips = (UIManualCollectTipsCom) GetChild("comCollectTips");
            btnLevelUp = (UIBtnLvUp) GetChild("btnLevelUp");
            comLock = (UIGrowthLockCom) GetChild("comLock");
            comLvUpPgTips = (UIAchievePgPop) GetChild("comLvUpPgTips");
            lblDevInfo = (GLabel) GetChild("lblDevInfo");
            tlFadeIn = GetTransition("tlFadeIn");
            tlFadeUp = GetTransition("tlFadeUp");
            tlFadeOut = GetTransition("tlFadeOut");
        }

        public override void ConstructFromResource(){
            base.ConstructFromResource();
            _model = GameModel.inst;
            InitDevInfo();
            InitControl();
        }

        public override void Dispose(){
            ReleaseControl();
            // A pending effect removal must not run on a disposed item.
            Timers.inst.Remove(OnDelayRemoveLvUpEft);
            _model = null;
            base.Dispose();
        }

        /// <summary>
        /// Each listener added here is removed in ReleaseControl, which Dispose calls.
        /// </summary>
        private void InitControl(){
            btnLevelUp.onClick.Add(OnLevelUpClick);
            imgBlockClick.onClick.Add(OnBlockClick);
            Message.AddListener(MsgType.LOBBY_INVEST_CHANGE, OnInvestChange);
            Message.AddListener(MsgType.LOBBY_SUPERVISOR_LV_UP, OnSupervisorLvUp);
            Message.AddListener(MsgType.LOBBY_DEVOURER_ACCUMULATE_UPDATE, OnAccumulateUpdate);
            Message.AddListener(MsgType.COIN_CHANGE, OnCoinChange);
        }

        private void ReleaseControl(){
            Message.RemoveListener(MsgType.LOBBY_DEVOURER_ACCUMULATE_UPDATE, OnAccumulateUpdate);
            Message.RemoveListener(MsgType.LOBBY_INVEST_CHANGE, OnInvestChange);
            Message.RemoveListener(MsgType.LOBBY_SUPERVISOR_LV_UP, OnSupervisorLvUp);
            Message.RemoveListener(MsgType.COIN_CHANGE, OnCoinChange);
            btnLevelUp.onClick.Remove(OnLevelUpClick);
            imgBlockClick.onClick.Remove(OnBlockClick);
        }

        public void UpdateInfo(int id, bool unlockAnm = false){
            // Set before the info lookup, so the background changes even for an id with no info.
            imgBg.ctrlState.selectedIndex = id;
            _info = DevourerInfoSet.FetchInfo(id);
            // With no info, _inst, the cost cache and the rest of the display keep their previous
            // values.
            if(_info == null){ return;}
            
            // _inst is fetched before the three refresh calls, since each of them branches on it.
            _inst = _model.FetchDevourer(id);
            comFirmEft.InitScene(id);
            RefreshFitCntInfo();
            UpdateCurCost();
            UpdateLvUpOpState();
            if(_inst == null){
                ctrlState.selectedIndex = 1;
                comLock.visible = true;
                comLock.comBrief.lblNameLock.text = _info.name;
                SetUnlockTips(_info, comLock.comBrief);
                comLock.comBrief.iconHead.ctrlType.selectedIndex = _info.id;
            }
            else{
                ctrlState.selectedIndex = 0;
                // During the unlock animation the lock stays visible so tlOpen can play on it; the
                // transition's callback hides it at the end.
                comLock.visible = unlockAnm;
                lblName.text = _info.name;
                comLv.InitInfo(_inst);
                barIncome.InitInfo(_inst);
                anmRecycle.InitAnm(_info.id);
                // Runs the accumulation check directly, so the collect tip matches the current
                // state without waiting for a message.
                OnAccumulateUpdate(_info.id);
            }
            InitAvt();
            if(unlockAnm){
                comLock.tlOpen.Play(() => {
                    if(comLock != null){
                        comLock.visible = false;
                    }
                });
                // The birth animation, open effect and sound play together with the lock's open
                // transition.
                comAvt.PlayBrith();
                PlayOpenEft();
                SoundCache.Play(SoundCache.openshop);
            }
        }
        
        /// <summary>
        /// Acts only while locked. The reputation gate is checked first and blocks without a tip,
        /// while too little coin shows a tip. On success coin is consumed before the model records
        /// the unlock.
        /// </summary>
        private void TryUnlock(){
            var curCoin = _model.coin;
            if(_inst == null){
                if(LimitByIpo(_info)){ return;}
                // BigInteger.Parse throws on a string that is not a number, so strUnlockCost must
                // hold digits.
                var needCoin = BigInteger.Parse(_info.strUnlockCost);
                if(needCoin > curCoin){ 
                    WinTool.FlashTip(GameText.TIPS_5);
                    return;
                }
                _model.ConsumeCoin(needCoin);
                _model.OnDevourerUnlock(_info.id);
                UICustomCoinEftCom.FetchInst().Play();
                Message.Send(MsgType.GUIDE_SEC_UNLOCK_MANUALLY);
            }
        }

        private void RefreshFitCntInfo(){
            if(_inst == null){
                _fitLv2 = 1;
                return;
            }
            // The button's controller index follows the invest mode's enum value.
            btnLevelUp.ctrlType.selectedIndex = (int)GlobalDef.typeInvest;
            // For example, at level 5 the x1, x10 and x100 modes target levels 6, 15 and 105;
            // these modes leave lblFitCnt unchanged.
            switch(GlobalDef.typeInvest){
                case INVEST_TYPE.x1:
                    _fitLv2 = _inst.lv + 1;
                    break;
                
                case INVEST_TYPE.x10:
                    _fitLv2 = _inst.lv + 10;
                    break;
                
                case INVEST_TYPE.x100:
                    _fitLv2 = _inst.lv + 100;
                    break;
                
                case INVEST_TYPE.NEXT:
                    _fitLv2 = DevourerUtil.CalNextLv(_info.id, _inst.lv, _inst.aLv);
                    // The label shows how many levels the step adds; level 12 with a target of 25
                    // reads x13.
                    btnLevelUp.lblFitCnt.text = "x" + (_fitLv2 - _inst.lv).ToString();
                    break;
                
                case INVEST_TYPE.FIT:
                    _fitLv2 = DevourerUtil.CalMaxLvWithCurCoin(_info, _inst.lv);
                    // When coin covers no extra level, the target is at or below the current level
                    // and the label falls back to x1; UpdateCurCost then prices that target.
                    if(_fitLv2 <= _inst.lv){
                        btnLevelUp.lblFitCnt.text = "x1";
                    }
                    else{
                        btnLevelUp.lblFitCnt.text = "x" + (_fitLv2 - _inst.lv).ToString();
                    }
                    break;
            }
        }
        
        public void TryCollectCoin(){
            // Does nothing without info; while locked, a tap tries to unlock instead.
            if(_info == null){ return;}
            if(_inst == null){
                TryUnlock();
                return;
            }

            // Coin is collected by hand only when DevourerUtil allows it; otherwise the tap falls
            // through to an avatar dialog.
            if(DevourerUtil.CanCollectByHand(_inst)){
                barIncome.OnCollected();
                // The coin effect starts at gpGuidePos in global coordinates.
                var pos = LocalToGlobal(gpGuidePos.xy);
                UIAdCoinOutEftCom.FetchInst().Play(pos, StringUtil.Format(GameText.TIPS_65, BigNumberUtil.Int2Str(_inst.bUnitIncome, true, 5)));
                _model.OnCollectAccumulateCoin(_inst.id);
                comCollectTips.visible = false;
                return;
            }
            AvtDialog();
        }

        private void OnBlockClick(EventContext context){
            // Keeps clicks on the blocker from reaching ancestor components.
            context.StopPropagation();
        }

        private void OnLevelUpClick(EventContext context){
            // Stopped so that ancestors listening for clicks do not also handle this one.
            context.StopPropagation();
            if(_inst == null){ return;}
            var curCoin = _model.coin;
            // Compares against the cached _curCost, which was computed for _fitLv2 under the
            // current mode.
            if(_curCost > curCoin){
                WinTool.FlashTip(GameText.TIPS_5);
                return;
            }

            // needLv2 is recomputed for each mode except FIT. It matches _fitLv2 as long as the
            // devourer and mode are unchanged since the last refresh.
            var needLv2 = 0;
            switch(GlobalDef.typeInvest){
                case INVEST_TYPE.x1:
                    needLv2 = _inst.lv + 1;
                    break;
                
                case INVEST_TYPE.x10:
                    needLv2 = _inst.lv + 10;
                    break;
                
                case INVEST_TYPE.x100:
                    needLv2 = _inst.lv + 100;
                    break;

                case INVEST_TYPE.FIT:
                    // FIT levels up to _fitLv2, the target that the cached cost was computed for.
                    needLv2 = _fitLv2;
                    break;
                
                case INVEST_TYPE.NEXT:
                    needLv2 = DevourerUtil.CalNextLv(_info.id, _inst.lv, _inst.aLv);
                    break;
            }

            // Coin is taken before the level-up is applied; OnDevourerLevelUp's result is passed
            // on to the progress tip.
            _model.ConsumeCoin(_curCost);
            var isAutoLock = _model.OnDevourerLevelUp(_info.id, needLv2);
            UICustomCoinEftCom.FetchInst().Play(context.inputEvent.position);
            comLvUpPgTips.TryTipPop(_inst, isAutoLock);
            Message.Send(MsgType.GUIDE_SEC_LV_UP_MANUALLY);
        }

        private void OnCoinChange(object obj){
            if(_info == null){ return;}
            // A coin change recomputes the target and cost only in the FIT and NEXT modes. The
            // fixed multipliers keep both, and only the enabled state is refreshed.
            if(GlobalDef.typeInvest == INVEST_TYPE.FIT || GlobalDef.typeInvest == INVEST_TYPE.NEXT){
                RefreshFitCntInfo();
                UpdateCurCost();
            }
            UpdateLvUpOpState();
        }

        /// <summary>
        /// Offers the ad level-up only when the button is disabled. If the button is enabled or
        /// TryOpenAdLvUp returns false, it tries the ad employ offer instead, so the level-up offer
        /// takes precedence.
        /// </summary>
        public void CheckOpenAd4LvUp(){
            var needTryInvest = false;
            if(!btnLevelUp.enabled){
                needTryInvest = DevourerUtil.TryOpenAdLvUp(_inst);
            }
            if(!needTryInvest){
                DevourerUtil.TryOpenAdEmploy(_inst);
            }
        }

        private void UpdateCurCost(){
            if(_inst != null){
                // Cost from the current level up to _fitLv2, so RefreshFitCntInfo must run first.
                _curCost = DevourerUtil.CalLevelUpCustom(_info, _inst.lv, _fitLv2);
                btnLevelUp.text = BigNumberUtil.Int2Str(_curCost, true, 5);
            }
            else{
                // While locked the button text is left alone; SetUnlockTips shows the price on the
                // lock brief instead.
                _curCost = BigInteger.Parse(_info.strUnlockCost);
            }
        }

        private void UpdateLvUpOpState(){
            if(_inst != null){
                btnLevelUp.SetEnable(GameModel.instHack.coinReadOnly >= _curCost);
                CheckGuideLvUp();
            }
            else{
                // Unlocking needs enough coin and a passed reputation gate; the brief greys itself
                // otherwise.
                comLock.comBrief.UpdateUnlockState(GameModel.instHack.coinReadOnly >= _curCost && !LimitByIpo(_info));
                CheckGuideUnlock();
            }
        }

        private void OnInvestChange(object obj){
            if(_info == null){ return;}
            RefreshFitCntInfo();
            UpdateCurCost();
            UpdateLvUpOpState();
        }

        private void OnSupervisorLvUp(object obj){
            if(_info == null){ return;}
            InitAvt();
        }

        private void OnAccumulateUpdate(object obj){
            // obj must be a boxed int id. Messages for other devourers, and any message while
            // locked, are ignored.
            if(_inst == null || _inst.id != (int)obj){ return;}
            // The collect tip shows only for a devourer without auto-collect that has a positive
            // accumulated balance.
            comCollectTips.visible = !_inst.autoCollect && _inst.bAccumulateCoin > BigInteger.Zero;
        }

        private void InitAvt(){
            comAvt.visible = true;
            comAvt.InitInfo(_info.id);
        }

        private void AvtDialog(){
            if(comAvt.visible){
                comAvt.RandomDialog();
            }
        }

        private void CheckGuideLvUp(){
            // Only the item with id 1 triggers this guide dialog, and only while its level-up
            // button is enabled.
            if(_info.id == 1 && btnLevelUp.enabled){
                GuideUtil.TryShowDialogGuide(GUIDE_ID.DLG_SEC_LV_UP);
            }
        }

        private void CheckGuideUnlock(){
            // Only the item with id 2 triggers this guide, while it is locked and its brief says
            // it can be unlocked; canUnlock is current because UpdateUnlockState runs just before.
            if(_info.id == 2 && _inst == null && comLock.comBrief.canUnlock){
                GuideUtil.TryShowDialogGuide(GUIDE_ID.DLG_UNLOCK_SEC);
            }
        }

        #region IGuideTgt
        public GObject objGuidePos => gpGuidePos;
        public GUIDE_ID guideType => GUIDE_ID.CLK_UNLOCK_SEC;
        /// <summary>
        /// The guide's knockout area is gpGuideArea's bounds, converted to global coordinates.
        /// </summary>
        public Rect rectKnockout => this.LocalToGlobal(new Rect(gpGuideArea.xy, gpGuideArea.size));
        #endregion

        #region IWrapperItem
        public GObject obj => this;
        public void OnAdd2Wrapper(){
            tlFadeOut.Play();
        }
        public void OnRemovedWrapper(){
            // Removal from the wrapper ends this item's life; Dispose also drops its listeners and
            // pending timer.
            this.Dispose();
        }
        #endregion

        private static void SetUnlockTips(DevourerInfo info, UIGrowthLockBriefCom holder){
            // The reputation gate takes precedence over the price: lock type 1 shows the
            // reputation needed and type 0 shows the unlock price.
            if(LimitByIpo(info)){
                holder.ctrlLockType.selectedIndex = 1;
                holder.lblSceneUnlock.text = StringUtil.Format(GameText.TIPS_83, info.strUnlockReputation);
                return;
            }
            holder.ctrlLockType.selectedIndex = 0;
            holder.lblPriceUnlock.text = BigNumberUtil.RawStr2Str(info.strUnlockCost);
        }
        
        private static bool LimitByIpo(DevourerInfo info){
            // True while the model's IPO reputation is below the devourer's unlock reputation,
            // which is parsed from its string on every call.
            return GameModel.instHack.bIpoReputation < BigInteger.Parse(info.strUnlockReputation);
        }

        #region Dev
        private void InitDevInfo(){
            lblDevInfo.Dispose();
        }

        private void UpdateDevInfo(){
            
        }
        #endregion
        
        #region FX
        private void PlayOpenEft(){
            // Any previous effect is disposed first, so a fresh instance is always created and
            // placed just beneath comLock in draw order. It disposes itself when tlOpen ends.
            RemoveOpenEft();
            if(_comOpenUpEft == null){
                _comOpenUpEft = UIOpenUpEftCom.CreateInstance();
                var idx = GetChildIndex(comLock);
                AddChildAt(_comOpenUpEft, idx - 1);
            }
            _comOpenUpEft.tlOpen.Play(RemoveOpenEft);
            SoundCache.Play(SoundCache.celebrate);
        }

        private void RemoveOpenEft(){
            if(_comOpenUpEft != null){
                _comOpenUpEft.Dispose();
            }

            _comOpenUpEft = null;
        }

        public void PlayAdLvUpEft(int deltaLv){
            // Removing first also cancels a pending removal timer, so a replay restarts the
            // three-second window.
            RemoveAdLvUpEft();
            if(_comAdLvUpEft == null){
                _comAdLvUpEft = UIAd4LvUpEft.CreateInstance();
                AddChild(_comAdLvUpEft);
            }
            _comAdLvUpEft.lblLvUp2.text = StringUtil.Format(GameText.TIPS_103, UIAnmCfg.deltaLvAd4Up);
            _comAdLvUpEft.tianshiFX.Play();
            // Runs once, after 3 seconds, to dispose the effect.
            Timers.inst.Add(3, 1, OnDelayRemoveLvUpEft);
        }

        private void OnDelayRemoveLvUpEft(object param){
            RemoveAdLvUpEft();
        }

        private void RemoveAdLvUpEft(){
            // Removing the timer means an early removal leaves no callback pending.
            Timers.inst.Remove(OnDelayRemoveLvUpEft);
            if(_comAdLvUpEft != null){
                _comAdLvUpEft.Dispose();
            }

            _comAdLvUpEft = null;
        }
        #endregion
    }
}
