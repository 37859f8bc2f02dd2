/*
 * Main lobby window: it starts with the coin, invest, ad, quiz and cluster controls hidden, fades
 * them in once the growth list has initialised, and sends bottom-bar clicks to other windows or to
 * tips. OnInit builds the view, wires buttons, a per-second ticker and messages, defers
 * third-party init to DelayInit, then on first install opens the install movie and waits for
 * LOBBY_INSTALL_STORY_END, otherwise it starts the growth sequence at once. InitGrowth blocks
 * touch and schedules the growth fade-in plus a 10 s fallback; the fade timeline's end or that
 * fallback calls OnGrowthItemFadeInEnd, which restores touch and runs the post-start checks. An
 * IPO reset replays the same hide-and-fade path through comGrowth.Init.
 */
using UnityEngine;
using FairyGUI;
using UI.Common;
using UI.Lobby;


public class MainWindow : WindowExtend, IOcclusionFullWin
{
    private UIMainFrame _uiPanel;
    /// <summary>
    /// True when the growth sequence started after the install story; it logs guide_enter and skips
    /// AutoUpdate.
    /// </summary>
    private bool _fromStory;
 
    public MainWindow()
    {
        useModal = true;
        this.fitType = FitScreen.FullScreen;
    }

    public override void Dispose()
    {
        Timers.inst.Remove(DelayInit);
        // The fade-in and its 10 s fallback may still be pending.
        Timers.inst.Remove(OnGrowthItemFadeIn);
        Timers.inst.Remove(OnInitTimeOut);
        ReleaseControl();
        _uiPanel = null;
        base.Dispose();
    }

    public void OnOcclusUpdate(bool show)
    {
        // Returns early when visibility is unchanged, so the home UI state is reset only when the
        // window becomes visible again.
        if (this.visible == show)
        {
            return;
        }
        this.visible = show;
        if (show)
        {
            // 显示主界面时需要更新无界面状态
            UIStacker.UpdateUIState(UI_STATE.HOME);
        }
    }

    protected override void OnInit()
    {
        UIStacker.OcclusionFullWinUpdate(false);
        base.OnInit();
        _uiPanel = this.contentPane as UIMainFrame;
        InitView();
        InitControl();
        // Third-party init runs on a later frame; Dispose removes this callback in case the window
        // goes first.
        Timers.inst.CallLater(DelayInit);
        CheckInstallStoryWindow();
    }

    public override void ReShow(params object[] values)
    {
        base.ReShow(values);
        // 显示主界面时需要更新无界面状态
        OnBackHomePage();
    }

    private void InitView()
    {
        _uiPanel.ctrlCutoutScreen.selectedIndex = ScreenAdaptUtil.IsAS ? 1 : 0;
        InitUiForAnm();
        // Called directly as well as registered in InitControl, so the viewport rectangle is set
        // right away.
        OnAdded2Stage(null);
    }

    private void InitUiForAnm()
    {
        // A stored value of 1 makes FadeMainUI show the bottom bar; until then the bar stays on
        // page 1.
        GlobalDef.isShowBottom = PlayerPrefs.GetInt("show_bottom_ui", 0) == 1;
        _uiPanel.barBottom.ctrlState.selectedIndex = 1;
        _uiPanel.btnAd.visible = false;
        _uiPanel.btnInvest.visible = false;
        _uiPanel.comCoin.visible = false;
        _uiPanel.btnQuiz.visible = false;
        _uiPanel.btnCluster.visible = false;
    }

    private void InitControl()
    {
        GrowthManager.inst.Init();

        _uiPanel.btnInvest.onClick.Add(OnInvestClick);
        _uiPanel.barBottom.btnReset.onClick.Add(OnIpoClick);
        _uiPanel.barBottom.btnTeach.onClick.Add(OnTrainingClick);
        _uiPanel.barBottom.btnAchieve.onClick.Add(OnAchieveClick);
        _uiPanel.barBottom.btnSetting.onClick.Add(OnSettingClick);
        _uiPanel.barBottom.btnExtend.onClick.Add(OnExtendClick);
        _uiPanel.onAddedToStage.Add(OnAdded2Stage);
        _uiPanel.onSizeChanged.Add(OnSizeChange);
        _uiPanel.btnAd.onClick.Add(OnAdClick);

        _uiPanel.btnQuiz.onClick.Add(OnQuizClick);
        _uiPanel.btnCluster.onClick.Add(OnClusterClick);
        // check tips
        GrowthManager.calleeSecTicker += OnCheckTraining;
        // 开始新手引导监测
        if (!GuideUtil.HasAllGuideFinished())
        {
            GuideManager.inst.Init();
        }

        Message.AddListener(MsgType.GUIDE_REQ_CLK_TRAINING, OnReqClkTrainingGuide);
        Message.AddListener(MsgType.LOBBY_DEVOURER_UNLOCK, OnSceneUnlock);
        Message.AddListener(MsgType.LOBBY_FINISH_ADVICE, OnAdviceUpdate);
        Message.AddListener(MsgType.LOBBY_IPO_RESET, OnIpoReset);
        Message.AddListener(MsgType.LOBBY_SHOW_BOTTOM_UI, OnShowBottomUI);
        Message.AddListener(MsgType.GUIDE_REQ_CLK_IPO, OnReqClkIpo);
        Message.AddListener(MsgType.LOBBY_VIDEO_4_CLUSTER_CHANGE, OnVideoCntChange);
        Message.AddListener(MsgType.LOBBY_ACHIEVE_LV_UP, OnAchieveLvUp);
    }

    private void OnShowBottomUI(object obj)
    {
        // Reveals the bottom bar later when it was hidden during the fade-in.
        _uiPanel.barBottom.ctrlState.selectedIndex = 0;
        _uiPanel.barBottom.tlFadeIn.Play();
    }
    private void OnIpoReset(object obj)
    {
        // Blocks touch, hides the controls, scrolls the growth list to the top and reinitialises
        // it with FadeMainUI as the callback; touch comes back in OnGrowthItemFadeInEnd.
        UIAnmCfg.IPO_ANM_ON = true;
        UIAnmCfg.GROWTH_ITEM_FADE_DUR = 3f;
        this.touchable = false;
        InitUiForAnm();
        _uiPanel.comGrowth.lstGrowth.ScrollToView(0, false);
        // 立即执行更新，防止部分界面尺寸没来得及更新到拖动缩放
        _uiPanel.comGrowth.Init(FadeMainUI);
        _uiPanel.InvalidateBatchingState(true);
        SoundCache.Play(SoundCache.prestige_up);
    }

    private void OnAdviceUpdate(object obj)
    {
    }

    /// <summary>
    /// Mirrors InitControl, so the static ticker and the messages stop calling a disposed window.
    /// </summary>
    private void ReleaseControl()
    {
        GrowthManager.calleeSecTicker -= OnCheckTraining;
        Message.RemoveListener(MsgType.GUIDE_REQ_CLK_TRAINING, OnReqClkTrainingGuide);
        Message.RemoveListener(MsgType.LOBBY_DEVOURER_UNLOCK, OnSceneUnlock);
        Message.RemoveListener(MsgType.LOBBY_FINISH_ADVICE, OnAdviceUpdate);
        Message.RemoveListener(MsgType.LOBBY_IPO_RESET, OnIpoReset);
        Message.RemoveListener(MsgType.LOBBY_SHOW_BOTTOM_UI, OnShowBottomUI);
        Message.RemoveListener(MsgType.GUIDE_REQ_CLK_IPO, OnReqClkIpo);
        Message.RemoveListener(MsgType.LOBBY_VIDEO_4_CLUSTER_CHANGE, OnVideoCntChange);
        Message.RemoveListener(MsgType.LOBBY_ACHIEVE_LV_UP, OnAchieveLvUp);
        // Also removes the install-story listener, which CheckInstallStoryWindow adds only on
        // first install.
        Message.RemoveListener(MsgType.LOBBY_INSTALL_STORY_END, OnInstallStoryEnd);
    }

    private void OnAdded2Stage(EventContext context)
    {
        // Both stage handlers give UIInScreenProbe the current viewport rectangle, so it follows
        // size changes.
        UIInScreenProbe.RectViewPort = (_uiPanel.comViewRect as UIViewRectCom).rectViewPort;
    }

    private void OnSizeChange(EventContext context)
    {
        UIInScreenProbe.RectViewPort = (_uiPanel.comViewRect as UIViewRectCom).rectViewPort;
    }

    private void OnEscapePressed(object obj)
    {
        if (!isTop)
        {
            return;
        }
        WinTool.ShowAsk(GameText.COMMON_7, Application.Quit);
    }

    private void OnBackHomePage()
    {
        if (GlobalDef.back2JoinNext)   // 重连界面返回时 直接进入重连页面
        {
            return;
        }
        if (LobbyUtil.LobbyState == LOBBY_STATE.HOME)
        {
            // The first-time flag is cleared after use, so later returns to the home page pass
            // false.
            GameUtil.OnShowHomePage(GlobalDef.Is1stTimeShowHomePage);
            GlobalDef.Is1stTimeShowHomePage = false;
        }
    }

    private void OnInvestClick(EventContext context)
    {
        int iType = (int)GlobalDef.typeInvest;
        ++iType;
        // Cycles through five invest types: type 4 wraps to 0.
        iType = iType % 5;
        GlobalDef.typeInvest = (INVEST_TYPE)iType;
        _uiPanel.btnInvest.ctrlType.selectedIndex = iType;
        Message.Send(MsgType.LOBBY_INVEST_CHANGE);
    }

    private void OnAdClick(EventContext context)
    {
        WindowManager.Open(WindowId.AD_PROFIT_ASK);
        AnalysticsUtil.CollectEvent("speed_click");
    }

    private void OnResetClick(EventContext context)
    {
        WinTool.FlashTip(GameText.TIPS_76);
    }

    private void OnTrainingClick(EventContext context)
    {
        if (SupervisorUtil.CanOpenTraining())
        {
            WindowManager.Open(WindowId.TRAINING);
        }
        else
        {
            OnNotOpen(context);
        }
    }

    private void OnAchieveClick(EventContext context)
    {
        if (AchieveUtil.CanOpenAchieve())
        {
            WindowManager.Open(WindowId.ACHIEVE);
        }
        else
        {
            OnNotOpen(context);
        }
    }
    private void OnQuizClick(EventContext context)
    {
        AnalysticsUtil.CollectEvent("quiz_click");
        if (_uiPanel.btnQuiz.ctrlState.selectedIndex == 0)
        {
            WindowManager.Open(WindowId.QUIZ_GOING);
        }
        else
        {
            WindowManager.Open(WindowId.QUIZ_CD);
        }
    }

    private void OnClusterClick(EventContext context)
    {
        AnalysticsUtil.CollectEvent("dajun_click");
        WindowManager.Open(WindowId.AD_FLY_CLUSTER_ASK);
    }

    private void OnExtendClick(EventContext context)
    {
        if (!ExpendUtil.CanUseExpend())
        {
            WinTool.FlashTip(GameText.TIPS_125);
            return;
        }
        WindowManager.Open(WindowId.EXPEND_MAP);
    }

    private void OnNotOpen(EventContext context)
    {
        WinTool.FlashTip(GameText.TIPS_76);
    }

    private void OnSettingClick(EventContext context)
    {
        WindowManager.Open(WindowId.SETTING);
    }

    private void OnIpoClick(EventContext context)
    {
        if (IPOUtil.CanOpenIpo())
        {
            GuideUtil.FinishGuide(GUIDE_ID.CLK_IPO_BTN, false);
            WindowManager.Open(WindowId.IPO);
        }
        else
        {
            // The tip shows the coins earned this round, not the target.
            WinTool.FlashTip(string.Format(GameText.TIPS_81, BigNumberUtil.Int2Str(GameModel.instHack.bCoinThisRounds)));
        }
    }

    private void OnCheckTraining()
    {
        // The training flag latches: once true it is not checked again.
        if (!GlobalDef.isTrainingOpen)
        {
            GlobalDef.isTrainingOpen = SupervisorUtil.CanOpenTraining();
        }
        _uiPanel.barBottom.btnTeach.UpdateTips(SupervisorUtil.CanTrainning());
        _uiPanel.barBottom.btnReset.UpdateTips(IPOUtil.CanIpo());
        _uiPanel.barBottom.btnExtend.UpdateTips(ExpendModel.instHack.NeedTipCityExpend());
    }

    private void OnReqClkTrainingGuide(object obj)
    {
        GuideUtil.TryShowClkGuide(_uiPanel.barBottom.btnTeach);
    }

    private void OnReqClkIpo(object obj)
    {
        GuideUtil.TryShowClkGuide(_uiPanel.barBottom.btnReset);
    }

    /// <summary>
    /// The payload is a business id, or 0 for the global level; the toast shows the level reached.
    /// A level that fell to 0 has no info, and PopTips ignores it.
    /// </summary>
    private void OnAchieveLvUp(object obj)
    {
        int id = (int)obj;
        int aLv = id == AchieveInfoSet.GLOBAL_ACHIEVE_ID ? GameModel.instHack.globalAchieveLv : GameModel.instHack.FetchDevourer(id).aLv;
        _uiPanel.comAchievePop.PopTips(AchieveInfoSet.FetchAchieveInfo(id, aLv));
    }

    private void OnVideoCntChange(object obj)
    {
        UpdateClustCnt();
    }

    private void UpdateClustCnt()
    {
        CheckClustUnlocked();
        if (!_uiPanel.btnCluster.visible)
        {
            return;
        }
        // Five videos fill the bar: 3 watched gives 0.6 on page 0, and 7 is capped at 1.0 on page
        // 1.
        int iNeedCnt = 5;
        float fPg = Mathf.Min((GameModel.instHack.cntVideo4Cluster * 1.0f / iNeedCnt), 1);
        _uiPanel.btnCluster.imgPg.fillAmount = fPg;
        _uiPanel.btnCluster.lblPg.text = string.Format(GameText.COMMON_10, GameModel.instHack.cntVideo4Cluster, iNeedCnt);

        if (fPg < 1)
        {
            _uiPanel.btnCluster.comTips.tlTips.Stop();
            _uiPanel.btnCluster.ctrlAvaiable.selectedIndex = 0;
        }
        else
        {
            _uiPanel.btnCluster.ctrlAvaiable.selectedIndex = 1;
            // The looping tip animation starts only if it is not already playing, so each update
            // does not restart it.
            if (!_uiPanel.btnCluster.comTips.tlTips.playing)
            {
                _uiPanel.btnCluster.comTips.tlTips.Play(-1, 0, null);
            }
        }
    }

    private void CheckClustUnlocked()
    {
        // Once shown the button stays; the check repeats only until some video has been watched.
        if (_uiPanel.btnCluster.visible)
        {
            return;
        }
        bool bUnloked = GameModel.instHack.cntVideoAll > 0;
        _uiPanel.btnCluster.visible = bUnloked;
        if (bUnloked)
        {
            _uiPanel.btnCluster.tlBounceOut.Play();
        }
    }

    private void OnSceneUnlock(object obj)
    {
        // Each button is shown once, with a bounce, the first time its condition holds after an
        // unlock.
        if (!_uiPanel.btnAd.visible && GameUtil.CanShowMultiDurAd())
        {
            _uiPanel.btnAd.visible = true;
            _uiPanel.btnAd.tlBounceOut.Play();
        }

        if (!_uiPanel.btnQuiz.visible && GameUtil.CanShowQuiz())
        {
            _uiPanel.btnQuiz.visible = true;
            _uiPanel.btnQuiz.tlBounceOut.Play();
        }

        // The drone starts once enough businesses are open, or after the first IPO.
        _uiPanel.comAdFly.CheckActive();

        // The payload is the unlocked scene id; only the city-unlock scene triggers the city tips.
        if ((int)obj == GlobalDef.UNLOCK_CITY_SECNE_ID)
        {
            ExpendUtil.CheckingUnlockCityTips();
        }
    }


    private void DelayInit(object param)
    {
        // When third-party init finishes, OnInitOver broadcasts LOBBY_INITIALIZED.
        ThirdInit.inst.Init(OnInitOver);
    }

    private void OnInitOver()
    {
        Message.Send(MsgType.LOBBY_INITIALIZED);
    }

    private void CheckInstallStoryWindow()
    {
        // On first install, growth waits until the install movie sends its end message.
        if (GameModel.instHack.Is1stInitall)
        {
            Message.AddListener(MsgType.LOBBY_INSTALL_STORY_END, OnInstallStoryEnd);
            WindowManager.Open(WindowId.INSTALL_MOVIE);
        }
        else
        {
            InitGrowth();
        }
    }

    private void InitGrowth(bool fromStory = false)
    {
        // A 10 s fallback ends the sequence if the fade never completes; OnGrowthItemFadeInEnd
        // cancels it.
        Timers.inst.Add(10.0f, 1, OnInitTimeOut);
        this.touchable = false;
        _fromStory = fromStory;
        GameUtil.PlayNormal();
        // After the story the growth list starts after 0.1 s, otherwise after 1.5 s.
        var delayTime = fromStory == true ? 0.1f : 1.5f;
        Timers.inst.Add(delayTime, 1, OnGrowthItemFadeIn);
    }

    private void OnInitTimeOut(object param)
    {
        OnGrowthItemFadeInEnd();
    }

    private void OnInstallStoryEnd(object obj)
    {
        InitGrowth(true);
    }


    private void OnGrowthItemFadeIn(object param)
    {
        // FadeMainUI runs as the growth list's completion callback.
        _uiPanel.comGrowth.Init(FadeMainUI);
    }

    private void FadeMainUI()
    {
        UpdateClustCnt();
        _uiPanel.btnAd.visible = GameUtil.CanShowMultiDurAd();
        _uiPanel.btnInvest.visible = true;
        _uiPanel.btnQuiz.visible = GameUtil.CanShowQuiz();
        _uiPanel.comCoin.visible = true;

        // These timelines redraw batched objects on every frame while they animate.
        _uiPanel.btnInvest.tlBounceOut.invalidateBatchingEveryFrame = true;
        _uiPanel.barBottom.tlFadeIn.invalidateBatchingEveryFrame = true;
        _uiPanel.btnQuiz.tlBounceOut.invalidateBatchingEveryFrame = true;
        _uiPanel.btnCluster.tlBounceOut.invalidateBatchingEveryFrame = true;
        // The stored preference picks the timeline; both end in OnGrowthItemFadeInEnd.
        if (GlobalDef.isShowBottom)
        {
            _uiPanel.barBottom.ctrlState.selectedIndex = 0;
            _uiPanel.tlUIFadeInFromBottom.invalidateBatchingEveryFrame = true;
            _uiPanel.tlUIFadeInFromBottom.Play(OnGrowthItemFadeInEnd);
        }
        else
        {
            _uiPanel.tlUIFadeInFromCoin.Play(OnGrowthItemFadeInEnd);
            _uiPanel.tlUIFadeInFromCoin.invalidateBatchingEveryFrame = true;
        }
        if (_fromStory)
        {
            AnalysticsUtil.CollectEvent("guide_enter");
        }
    }

    private void OnGrowthItemFadeInEnd()
    {
        // Cancels the 10 s fallback, since the fade reached its end.
        Timers.inst.Remove(OnInitTimeOut);
        GuideUtil.TryShowDialogGuide(GUIDE_ID.DLG_FIRST);
        GameUtil.TryOpenOfflineRwd();
        SoundCache.Init();
        ExpendUtil.CheckingUnlockCityTips();
        if (!_fromStory)
        {
            AutoUpdater.inst.AutoUpdate();
        }
        // Restores the touch that InitGrowth or OnIpoReset turned off.
        this.touchable = true;
    }
}
