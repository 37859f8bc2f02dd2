/*
 * Asks the player to confirm an IPO and shows its reward and next rates, with and without a
 * watched ad. Confirming, or finishing a rewarded ad, plays the sale timeline. Midway, the
 * timeline's lblSaled hook opens IPORunEftWindow. When the timeline ends, SaleOut applies the IPO
 * with the ad flag and closes this window and the IPO window. The ad placement is loaded on init
 * and reloaded after each video, and the watch button state follows ad availability.
 */
using UI.Lobby;

public class IpoAskWindow : WindowExtend
{
    private UIIPOAskFrame _uiPanel;

    /// <summary>
    /// Set only by a rewarded video; SaleOut passes it to the IPO result and analytics.
    /// </summary>
    private bool _hasAdRwd;

    public IpoAskWindow()
    {
        useModal = true;
        closeWhenEscape = true;
        fitType = FitScreen.Center;
        fadeInType = FadeInType.ScaleIn;
        fadeInEase = FairyGUI.EaseType.BackOut;
        fadeInDuration = 0.3f;
        fadeOutType = FadeOutType.ScaleOut;
        fadeOutEase = FairyGUI.EaseType.BackIn;
        fadeOutDuration = 0.3f;
    }

    public override void Dispose()
    {
        ReleaseControl();
        
        _uiPanel = null;
        
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        
        _uiPanel = this.contentPane as UIIPOAskFrame;
        
        InitView();
        InitControl();
        
        ADTrader.inst.Load("scn_video_keepshop");
    }

    private void InitView()
    {
        // Reputation this IPO gives at the current round. The diamond reward is worked out for the
        // next round, and the text with diamonds is used only when that reward is above zero.
        var count = IPOUtil.FetchIpoReputation(GameModel.instHack.ipoRounds, false);

        var diamondRwd = ExpendUtil.CalDiamondRwdOnIpo(GameModel.instHack.ipoRounds + 1);

        if (diamondRwd > 0)
        {
            _uiPanel.lblTips.text = string.Format(GameText.TIPS_120, BigNumberUtil.Int2Str(count), diamondRwd);
        }
        else
        {
            _uiPanel.lblTips.text = string.Format(GameText.TIPS_80, BigNumberUtil.Int2Str(count));
        }
        
        // The plain rate comes from passing false, the ad rate from the default argument.
        _uiPanel.lblRateNext.text = IPOUtil.CalNextRate(false).ToString();
        _uiPanel.lblRateAdNext.text = IPOUtil.CalNextRate().ToString();

        _uiPanel.ctrlState.selectedIndex = 0;
        
        UpdateAdState();
    }

    private void InitControl()
    {
        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        _uiPanel.btnWatchAd.onClick.Add(OnWatchAdClick);
        _uiPanel.btnIpo.onClick.Add(OnIpoClick);
        
        _uiPanel.tlSale.SetHook("lblSaled", OnSaled);

        // Removed in ReleaseControl, so a disposed window gets no ad updates.
        Message.AddListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
    }

    private void OnSaled()
    {
        ShowIpoTips();
    }

    private void ReleaseControl()
    {
        Message.RemoveListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
    }

    private void OnIpoClick(FairyGUI.EventContext context)
    {
        PlaySaleAnm();
    }
    
    private void OnWatchAdClick(FairyGUI.EventContext context)
    {
        AnalysticsUtil.CollectEvent("video_keepshop");
        
        // If no ad is ready, the click does nothing besides the analytics event.
        if (ADTrader.inst.IsAvaiable("scn_video_keepshop"))
        {
            ADTrader.inst.Show("scn_video_keepshop", OnVideoClose);
            return;
        }
    }

    /// <summary>
    /// Reloads the placement for the next request. An unrewarded close only refreshes the button.
    /// </summary>
    private void OnVideoClose(bool canRwd)
    {
        ADTrader.inst.Load("scn_video_keepshop");
        
        if (canRwd)
        {
            _hasAdRwd = true;
            PlaySaleAnm();
        }
        else
        {
            UpdateAdState();
        }
    }

    private void OnCloseClick(FairyGUI.EventContext context)
    {
        Close();
    }

    private void UpdateAdState()
    {
        if (ADTrader.inst.IsAvaiable("scn_video_keepshop"))
        {
            _uiPanel.btnWatchAd.ctrlState.selectedIndex = 0;
        }
        else
        {
            _uiPanel.btnWatchAd.ctrlState.selectedIndex = 1;
        }
    }
    
    private void OnAdVideoStateChange(object obj)
    {
        UpdateAdState();
    }

    /// <summary>
    /// Touch is turned off so the sale cannot start twice or be closed while it plays.
    /// </summary>
    private void PlaySaleAnm()
    {
        _uiPanel.touchable = false;
        _uiPanel.ctrlState.selectedIndex = 1;
        _uiPanel.tlSale.invalidateBatchingEveryFrame = true; // 设置批处理强制重绘
        _uiPanel.tlSale.Play(SaleOut);
    }

    /// <summary>
    /// Calls OnIpoSucess with the same reputation amount that ShowIpoTips displayed, then closes
    /// both windows.
    /// </summary>
    private void SaleOut()
    {
        IPOUtil.OnIpoSucess(IPOUtil.FetchIpoReputation(GameModel.instHack.ipoRounds, false), _hasAdRwd);
        
        AnalysticsUtil.CollectSold(_hasAdRwd);
        
        Close();
        
        WindowManager.Close(WindowId.IPO, false);
    }

    private void ShowIpoTips()
    {
        // Caches reputation before SaleOut calls OnIpoSucess, because the hook fires before the
        // timeline ends, so the run window starts from the earlier value.
        IPORunEftWindow.lastRptCache = GameModel.instHack.bIpoReputation;
        var lastAppendValue = IPOUtil.FetchIpoReputation(GameModel.instHack.ipoRounds, false);
        WindowManager.Open(WindowId.IPO_RUN, lastAppendValue);
    }
    
    /// <summary>
    /// Sends click_sold1 only the first time on this device, using the IPO_1ST_OPEN key as the
    /// marker.
    /// </summary>
    private void Send1stOpen()
    {
        if (!UnityEngine.PlayerPrefs.HasKey("IPO_1ST_OPEN"))
        {
            UnityEngine.PlayerPrefs.SetInt("IPO_1ST_OPEN", 1);
            
            AnalysticsUtil.CollectEvent("click_sold1");
        }
    }
}
