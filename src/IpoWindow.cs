/*
 * Shows the IPO window: it compares coins earned this round against a target fetched once at init,
 * shows the progress, the reputation values and the next city to unlock, and runs a cooldown page
 * that a rewarded video can clear. OnInit caches the content pane and the target, fills the view,
 * then registers the button handlers, a per-second ticker and an ad-state message; ReleaseControl
 * removes the ticker and the message listener when the window is disposed. Each tick refreshes the
 * progress and countdown, and switches back to the normal page once the cooldown has passed.
 */
using System.Numerics;
using UI.Lobby;
using UnityEngine;

public class IpoWindow : WindowExtend
{
    /// <summary>
    /// Coin target for this round, fetched once in OnInit, so it stays fixed while the window is
    /// open.
    /// </summary>
    private BigInteger _bReq;
    private UIIPOFrame _uiPanel;

    public IpoWindow()
    {
        useModal = true;
        this.closeWhenEscape = true;
        this.fitType = FitScreen.FullScreen;

        this.fadeInType = FadeInType.DownIn;
        this.fadeInEase = FairyGUI.EaseType.SineIn;
        fadeInDuration = 0.3f;
        this.fadeOutType = FadeOutType.DownOut;
        this.fadeOutEase = FairyGUI.EaseType.SineOut;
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
        _uiPanel = this.contentPane as UIIPOFrame;
        // The target must be set before InitView, because UpdatePg reads it for the progress
        // ratio.
        _bReq = IPOUtil.FetchNextTgt();
        InitView();
        InitControl();
    }

    protected override void OnShown()
    {
        base.OnShown();
        // 在此通知飞行金币统一改变目标位置
        Message.Send(MsgType.LOBBY_IPO_OPEN);
    }


    private void InitView()
    {
        this._uiPanel.lblIpoReq.text = string.Format(GameText.TIPS_77, BigNumberUtil.Int2Str(_bReq, true));
        UpdatePg();
        UpdateNewCity();
        // Before the first IPO (ipoRounds 0) page 0 shows a placeholder profit text; after it,
        // page 1 shows the accumulated reputation and the profit rate.
        if (GameModel.instHack.ipoRounds < 1)
        {
            this._uiPanel.comDec.ctrlState.selectedIndex = 0;
            this._uiPanel.comDec.lblCurProfit.text = GameText.TIPS_91;
        }
        else
        {
            this._uiPanel.comDec.ctrlState.selectedIndex = 1;
            this._uiPanel.comDec.lblCurValue.text = "*" + BigNumberUtil.Int2Str(GameModel.instHack.bIpoReputation, false, -1);
            this._uiPanel.comDec.lblCurProfit.text = string.Format(GameText.TIPS_92, BigNumberUtil.Int2Str(GlobalDef.rateReputationProfit, false, -1));
        }
        BigInteger bNextRsw = IPOUtil.FetchIpoReputation(GameModel.instHack.ipoRounds, false);
        this._uiPanel.lblNextValue.text = "*" + BigNumberUtil.Int2Str(bNextRsw, false, -1);
        // Picks the cooldown page or the normal page from ipoNextUtc.
        UpdateState(true);
        UpdateAdState();
    }

    private void InitControl()
    {
        this._uiPanel.btnClose.onClick.Add(OnBackClick);
        this._uiPanel.btnLevelUp.onClick.Add(OnIpoClick);
        this._uiPanel.btnAd4CD.onClick.Add(OnWatchAdClick);
        // Static event: it would keep calling this window after disposal unless ReleaseControl
        // removes it.
        GrowthManager.calleeSecTicker += UpdatePg;
        Message.AddListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
    }

    private void ReleaseControl()
    {
        Message.RemoveListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
        GrowthManager.calleeSecTicker -= UpdatePg;
    }

    private void OnBackClick(FairyGUI.EventContext context)
    {
        this.Close();
    }

    private void UpdatePg()
    {
        // Guards tick calls that arrive after disposal or before the pane is cached.
        if (isDisposed || _uiPanel == null)
        {
            return;
        }

        // Progress stays full once this round's coins reach the target.
        float fPg = 1;
        if (GameModel.instHack.bCoinThisRounds < _bReq)
        {
			// Scaling by 10000 before the BigInteger division keeps four decimals of the ratio:
			// 1,234 coins of a 10,000 target gives 1234, so fPg is 0.1234.
			fPg =  (int)((GameModel.instHack.bCoinThisRounds * 10000) / _bReq) * 1f / 10000;
        }
        _uiPanel.imgIpoPg.fillAmount = fPg;
        _uiPanel.lblPg.text = string.Format("{0}%", fPg*100);

        // check cd
        if (GameModel.instHack.ipoNextUtc > TimeUtils.UtcSecond)
        {
            // The subtraction is done only when the end time is still ahead, so the unsigned
            // result never wraps.
            uint uLeftSec = GameModel.instHack.ipoNextUtc - TimeUtils.UtcSecond;
            _uiPanel.lblNextCd.text = TimeTool.FormatSecondToHMS(uLeftSec);
        }
        else if (_uiPanel.ctrlState.selectedIndex == 1)
        {
            // The cooldown has just run out, so the view leaves the cooldown page.
            UpdateState();
        }
    }

    private void OnIpoClick(FairyGUI.EventContext context)
    {
        // The target is checked again at click time, so the confirm window opens only once the
        // coins are enough.
        if (GameModel.instHack.bCoinThisRounds < _bReq)
        {
            WinTool.FlashTip(GameText.TIPS_82);
        }
        else
        {
            WindowManager.Open(WindowId.IPO_ASK);
        }
    }

    private void OnWatchAdClick(FairyGUI.EventContext context)
    {
        const string ad_step = "scn_video_soldcd";
        if (ADTrader.inst.IsAvaiable(ad_step))
        {
            AnalysticsUtil.CollectEvent("video_soldcd");
            ADTrader.inst.Show(ad_step, OnVideoClose);
        }
    }

    private void OnVideoClose(bool rwd)
    {
        // The video slot is reloaded after every show, whether or not it paid out.
        ADTrader.inst.Load("scn_video_soldcd");
        if (rwd)
        {
            OnAd4CleanCd();
        }
    }

    private void OnAd4CleanCd()
    {
        // With the cooldown cleared, UpdateState selects the normal page.
        GameModel.instHack.CleanIpoCd();
        UpdateState(false);
    }

    private void UpdateNewCity()
    {
        // OLD_CITY and NONE show a fixed text; any other city shows its unlock value, passed with
        // a digit argument of 5.
        CITY_TYPE lockedCity = ExpendUtil.Fetch1stLocked();
        // 当旧的开发区没开放完时不显示
        // NONE: every city is already unlocked, so no threshold is left to show.
        if (lockedCity == CITY_TYPE.OLD_CITY || lockedCity == CITY_TYPE.NONE)
        {
            _uiPanel.comUnlock.lblNeed.text = GameText.TIPS_124;
            _uiPanel.comUnlock.iconCity.ctrlCity.selectedIndex = (int)lockedCity;
            return;
        }

        _uiPanel.comUnlock.lblNeed.text = StringUtil.Format(GameText.TIPS_123, BigNumberUtil.Int2Str(CityInfoSet.FetchUnlockValue(lockedCity), false, 5));
        _uiPanel.comUnlock.iconCity.ctrlCity.selectedIndex = (int)lockedCity;
    }

    private void UpdateItem(UIIpoUnlockItem item, int sceneId)
    {
        item.iconHead.ctrlType.selectedIndex = sceneId;
        item.lblName.text = DevourerInfoSet.FetchInfo(sceneId).name;
    }

    private void UpdateState(bool checkAd = false)
    {
        // check cd
        if (GameModel.instHack.ipoNextUtc > TimeUtils.UtcSecond)
        {
            // A video is loaded while the cooldown runs, so the button can offer to clear it.
            ADTrader.inst.Load("scn_video_soldcd");
            _uiPanel.ctrlState.selectedIndex = 1;
        }
        else
        {
            _uiPanel.ctrlState.selectedIndex = 0;
        }
    }

    /// <summary>
    /// Page 0 of the ad button means a video is ready; page 1 means none is.
    /// </summary>
    private void UpdateAdState()
    {
        const string ad_step = "scn_video_soldcd";
        if (ADTrader.inst.IsAvaiable(ad_step))
        {
            _uiPanel.btnAd4CD.ctrlState.selectedIndex = 0;
        }
        else
        {
            _uiPanel.btnAd4CD.ctrlState.selectedIndex = 1;
        }
    }

    private void OnAdVideoStateChange(object obj)
    {
        UpdateAdState();
    }
}
