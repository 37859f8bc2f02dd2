/*
 * A dialog for a timed profit boost whose end time is stored in GameModel.instHack.adMultiEndUtc.
 * It copies the remaining seconds into _timeLeft and counts them down once per second for display.
 * The page shown, boost active or expired, is decided by comparing the stored end time with the
 * current UTC second. A rewarded "scn_video_multiple" video calls DevourerUtil.UpdateAdProfit and
 * reads the remaining time again.
 */
using FairyGUI;
using UI.Lobby;

public class AdProfitAskWIndow : WindowExtend
{
    /// <summary>
    /// Remaining seconds, used only for the countdown label.
    /// </summary>
    uint _timeLeft;
    UIAdProfitAskFrame _uiPanel;
    public AdProfitAskWIndow()
    {
        useModal = true;
        closeWhenEscape = true;
        fitType = FitScreen.Center;
        fadeInType = FadeInType.ScaleIn;
        fadeInEase = EaseType.BackOut;
        fadeInDuration = 0.3f;
        fadeOutType = FadeOutType.ScaleOut;
        fadeOutEase = EaseType.BackIn;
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
        _uiPanel = contentPane as UIAdProfitAskFrame;

        InitView();
        InitControl();

        // Starts loading a video as soon as the dialog opens.
        ADTrader.inst.Load("scn_video_multiple");
    }

    void InitView()
    {
        UpdateDeltaTime();
        UpdateState();
        UpdateAdState();
    }

    void InitControl()
    {
        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        _uiPanel.btnWatchAd.onClick.Add(OnWatchAdClick);

        GrowthManager.calleeSecTicker += OnSecTicker;

        Message.AddListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdStateChange);
    }

    void ReleaseControl()
    {
        Message.RemoveListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdStateChange);

        GrowthManager.calleeSecTicker -= OnSecTicker;
    }

    void OnSecTicker()
    {
        // The check stops at zero because decrementing an unsigned value below zero would wrap
        // around to its maximum.
        if (_timeLeft > 0)
        {
            _timeLeft--;
        }

        UpdateState();
        // The button text follows the state, so it is refreshed when the time runs out.
        UpdateAdState();
    }

    void OnWatchAdClick(EventContext context)
    {
        if (ADTrader.inst.IsAvaiable("scn_video_multiple"))
        {
            AnalysticsUtil.CollectEvent("video_speed");
            ADTrader.inst.Show("scn_video_multiple", OnVideoClose);
        }
    }

    void OnVideoClose(bool canRwd)
    {
        ADTrader.inst.Load("scn_video_multiple");

        if (canRwd)
        {
            // After the boost is updated, the remaining time is read again from the model instead
            // of the local countdown.
            DevourerUtil.UpdateAdProfit(true);

            UpdateDeltaTime();
            UpdateState();
        }

        UpdateAdState();
    }

    void OnAdStateChange(object obj)
    {
        UpdateAdState();
    }

    void OnCloseClick(EventContext context)
    {
        Close();
    }

    void UpdateState()
    {
        // Page 0 means the boost has expired. Page 1 shows the locally counted _timeLeft, not a
        // value read fresh from the clock.
        if (GameModel.instHack.adMultiEndUtc <= TimeUtils.UtcSecond)
        {
            _uiPanel.ctrlState.selectedIndex = 0;
        }
        else
        {
            _uiPanel.ctrlState.selectedIndex = 1;
            _uiPanel.lblTimeLeft.text = string.Format(GameText.TIPS_72,
                                                      TimeTool.FormatSecondToBestFit(_timeLeft, GameText.TIPS_71));
        }
    }

    /// <summary>
    /// Copies the time left into _timeLeft, or zero once it has passed. An end time of 1000 with
    /// the clock at 940 gives 60.
    /// </summary>
    void UpdateDeltaTime()
    {
        if (GameModel.instHack.adMultiEndUtc > TimeUtils.UtcSecond)
        {
            _timeLeft = GameModel.instHack.adMultiEndUtc - TimeUtils.UtcSecond;
            _timeLeft = GameModel.instHack.adMultiEndUtc - TimeUtils.UtcSecond;
        }
        else
        {
            _timeLeft = 0;
        }
    }

    /// <summary>
    /// The button text depends on ctrlState, so UpdateState must run before this method, as
    /// InitView does. It shows TIPS_73 when the boost has expired, TIPS_75 while it runs and
    /// TIPS_74 when no video is available.
    /// </summary>
    void UpdateAdState()
    {
        if (ADTrader.inst.IsAvaiable("scn_video_multiple"))
        {
            _uiPanel.btnWatchAd.ctrlState.selectedIndex = 0;
            _uiPanel.btnWatchAd.text = _uiPanel.ctrlState.selectedIndex == 0
                                       ? GameText.TIPS_73
                                       : GameText.TIPS_75;
        }
        else
        {
            _uiPanel.btnWatchAd.ctrlState.selectedIndex = 1;
            _uiPanel.btnWatchAd.text = GameText.TIPS_74;
        }
    }
}
