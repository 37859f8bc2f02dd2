/*
 * A coin-reward dialog for the rewarded-video placement "scn_video_drone". Closing it pays the
 * base reward, while a rewarded video pays five times that amount. The watch button's page follows
 * ad availability and is refreshed on AD_VIDEO_STATE_CHANGE messages and after each video. The
 * message listener added in InitControl is removed when the window is disposed.
 */
using System.Numerics;
using FairyGUI;
using UI.Lobby;

public class AdMultiRwdAskWindow : WindowExtend
{
    private BigInteger _bRwdCoin;
    UIAdMultiRwdAskFrame _uiPanel;
    public AdMultiRwdAskWindow(BigInteger rwdCoin)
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

        _bRwdCoin = rwdCoin;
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
        _uiPanel = contentPane as UIAdMultiRwdAskFrame;

        InitView();
        InitControl();
    }

    void InitView()
    {
        // The button shows the multiplied amount and the label the base amount. For a reward of
        // 1000, the button reads 5000 and the label 1000.
        _uiPanel.btnWatchAd.text = BigNumberUtil.Int2Str(_bRwdCoin * 5,true);
        _uiPanel.lblCoin.text = BigNumberUtil.Int2Str(_bRwdCoin,true);
        UpdateAdState();
    }

    void InitControl()
    {
        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        _uiPanel.btnWatchAd.onClick.Add(OnWatchAdClick);

        Message.AddListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
    }

    void ReleaseControl()
    {
        Message.RemoveListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
    }

    void OnWatchAdClick(EventContext context)
    {
        // Nothing happens while no video is available. UpdateAdState has already switched the
        // button to its unavailable page in that case.
        if (ADTrader.inst.IsAvaiable("scn_video_drone"))
        {
            AnalysticsUtil.CollectEvent("video_uav");
            ADTrader.inst.Show("scn_video_drone", OnVideoClose);
        }
    }

    void OnVideoClose(bool canRwd)
    {
        // Loads the next video after every close, rewarded or not, so a new one can become
        // available.
        ADTrader.inst.Load("scn_video_drone");

        if (canRwd)
        {
            // Coins, the coin effect and the timer changes below are applied only when the video
            // reports that it may reward.
            UIFlyAdFrame.OnAdRewardOnce();

            UIAdCoinOutEftCom.FetchInst().Play(
                UIFlyAdFrame.posFlyClick,
                string.Format(GameText.TIPS_65, BigNumberUtil.Int2Str(_bRwdCoin * 5, true)),
                COIN_OUT_EFT_TYPE.FLY_AD
            );

            GameModel.inst.AddCoin(_bRwdCoin * 5);

            GlobalDef.secNextAd4LvUp += 60;
            GlobalDef.secNextAd4Employ += 60;
            Close();
        }

        UpdateAdState();
    }

    /// <summary>
    /// Closing without a video still plays the coin effect and pays the base reward once.
    /// </summary>
    void OnCloseClick(EventContext context)
    {
        UIAdCoinOutEftCom.FetchInst().Play(
            UIFlyAdFrame.posFlyClick,
            string.Format(GameText.TIPS_65, BigNumberUtil.Int2Str(_bRwdCoin, true)),
            COIN_OUT_EFT_TYPE.FLY_AD
        );

        GameModel.inst.AddCoin(_bRwdCoin);

        Close();
    }

    /// <summary>
    /// Page 0 means a video can be shown now and page 1 means it cannot.
    /// </summary>
    void UpdateAdState()
    {
        if (ADTrader.inst.IsAvaiable("scn_video_drone"))
        {
            _uiPanel.btnWatchAd.ctrlState.selectedIndex = 0;
        }
        else
        {
            _uiPanel.btnWatchAd.ctrlState.selectedIndex = 1;
        }
    }

    void OnAdVideoStateChange(object obj)
    {
        UpdateAdState();
    }
}
