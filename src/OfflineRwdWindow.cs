/*
 * Offers the coins earned while the player was away: the base amount is computed in the
 * constructor, and closing the window grants it while a rewarded video grants it times
 * MULTI_OFFLINE_AD. Both paths play the flying-coin effect, add the coins and close the window; a
 * video that does not pay out reloads the slot and refreshes the button instead.
 */
using System.Numerics;
using UI.Lobby;

public class OfflineRwdWindow : WindowExtend
{
    /// <summary>
    /// Base reward, fixed at construction from the per-second output and the seconds away.
    /// </summary>
    private BigInteger _bRwdCoin;
    private uint _deltaSec;
    private UIOfflineRewardFrame _uiPanel;

    public OfflineRwdWindow(uint sec)
    {
        useModal = true;
        this.closeWhenEscape = true;
        this.fitType = FitScreen.Center;

        this.fadeInType = FadeInType.ScaleIn;
        this.fadeInEase = FairyGUI.EaseType.BackOut;
        fadeInDuration = 0.3f;
        this.fadeOutType = FadeOutType.ScaleOut;
        this.fadeOutEase = FairyGUI.EaseType.BackIn;
        fadeOutDuration = 0.3f;

        _deltaSec = sec;
        _bRwdCoin = DevourerUtil.CalCurOutputsInSec(false, true);
        // Capped at one hour of output: 50 per second over 7,200 s gives min(360,000, 180,000) =
        // 180,000.
        _bRwdCoin = BigInteger.Min(_bRwdCoin * _deltaSec, _bRwdCoin * 3600);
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
        _uiPanel = this.contentPane as UIOfflineRewardFrame;
        InitView();
        InitControl();
        AnalysticsUtil.CollectEvent("offline_show");
    }

    private void InitView()
    {
        this._uiPanel.btnWatchAd.text = BigNumberUtil.Int2Str(_bRwdCoin * GlobalDef.MULTI_OFFLINE_AD);
        this._uiPanel.lblOfflineCoin.text = BigNumberUtil.Int2Str(_bRwdCoin);
        this._uiPanel.lblOfflineSec.text = string.Format(GameText.TIPS_85, TimeTool.FormatSecondToBestFit(_deltaSec, GameText.TIPS_71));
    }

    private void InitControl()
    {
        this._uiPanel.btnClose.onClick.Add(OnCloseClick);
        this._uiPanel.btnWatchAd.onClick.Add(OnWatchAdClick);
        Message.AddListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
    }

    private void ReleaseControl()
    {
        Message.RemoveListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
    }

    private void OnWatchAdClick(FairyGUI.EventContext context)
    {
        const string ad_step = "scn_video_offline";
        if (ADTrader.inst.IsAvaiable(ad_step))
        {
            AnalysticsUtil.CollectEvent("video_offline");
            ADTrader.inst.Show(ad_step, OnVideoClose);
        }
    }

    private void OnVideoClose(bool canRwd)
    {
        // The video slot is reloaded after every show, whether or not it paid out.
        ADTrader.inst.Load("scn_video_offline");
        if (canRwd)
        {
            UIFlyAdFrame.OnAdRewardOnce();
            UIAdCoinOutEftCom.FetchInst().Play(_uiPanel.LocalToGlobal(_uiPanel.gpPosFlyMoney.xy)
                , string.Format(GameText.TIPS_65, BigNumberUtil.Int2Str(_bRwdCoin * GlobalDef.MULTI_OFFLINE_AD)));
            GameModel.inst.AddCoin(_bRwdCoin * GlobalDef.MULTI_OFFLINE_AD);

            // Closing after the video reward keeps the close button from also granting the base
            // amount.
            Close();
        }
        else
        {
            // Without a reward the window stays open, so the base amount can still be claimed.
            UpdateAdState();
        }
    }

    private void OnCloseClick(FairyGUI.EventContext context)
    {
        UIAdCoinOutEftCom.FetchInst().Play(_uiPanel.LocalToGlobal(_uiPanel.gpPosFlyMoney.xy)
            , string.Format(GameText.TIPS_65, BigNumberUtil.Int2Str(_bRwdCoin)));
        GameModel.inst.AddCoin(_bRwdCoin);
        Close();
    }

    private void UpdateAdState()
    {
        const string ad_step = "scn_video_offline";
        if (ADTrader.inst.IsAvaiable(ad_step))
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
}
