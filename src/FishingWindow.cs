/*
 * Runs the full-screen fishing screen. It wires the operation panel's buttons to the shrimp trap,
 * buoy and boat components through their static inst handles, and it closes after the back
 * animation or the rescued hook. Each netting spends one buoy, and a rewarded video adds five. The
 * window is reachable through the static inst from construction until Dispose, and Dispose shows a
 * confirm dialog once the window is released.
 */
using FairyGUI;
using UI.Lobby;

public class FishingWindow : WindowExtend, IOcclusionFullWin
{
    private UISeaFrame _uiPanel;

    /// <summary>
    /// Set in the constructor and cleared in Dispose.
    /// </summary>
    public static FishingWindow inst { get; private set; }

    public FishingWindow()
    {
        useModal = true;
        modalAlpha = 0;
        closeWhenEscape = true;

        fitType = FitScreen.FullScreen;
        fadeInType = FadeInType.DownIn;
        fadeInEase = EaseType.SineOut;
        fadeInDuration = 0.3f;
        fadeOutType = FadeOutType.DownOut;
        fadeOutEase = EaseType.SineIn;
        fadeOutDuration = 0.3f;

        inst = this;
    }

    public override void Dispose()
    {
        ReleaseControl();
        ReleaseView();

        _uiPanel = null;
        inst = null;
        base.Dispose();
        UIStacker.OcclusionFullWinUpdate(false);

        WinTool.ShowConfirm("一个还未实现的结算","");
    }

    public void OnOcclusUpdate(bool show)
    {
        visible = show;
    }

    protected override void OnInit()
    {
        base.OnInit();

        _uiPanel = contentPane as UISeaFrame;
        InitView();
        InitControl();
    }

    protected override void OnShown()
    {
        base.OnShown();
    }

    private void InitView()
    {
        // Sets the fade-in's labelled value to the window width and the boat's current y before
        // playing it, so the start point follows the window size.
        _uiPanel.layerFishing.tlFadeIn.SetValue("lblFadeInPos", width, _uiPanel.layerFishing.comBoat.y);
        _uiPanel.layerFishing.tlFadeIn.Play();
        UIShrimpInBoart.inst.Init();
    }

    private void ReleaseView()
    {

    }

    private void InitControl()
    {
        _uiPanel.comOp.btnBack.onClick.Add(OnBackClick);
        _uiPanel.comOp.btnNeting.onClick.Add(OnNettingClick);
        _uiPanel.comOp.btnDrag.onClick.Add(OnDragClick);
        _uiPanel.comOp.btnVideo.onClick.Add(OnVideoClick);
        _uiPanel.comOp.gpSetting.onClick.Add(OnSettingClick);
        // The rescued fade-out calls OnResrued at its "evtRescued" label, and that closes the
        // window.
        _uiPanel.layerFishing.comRescued.tlFadeOut.SetHook("evtRescued", OnResrued);
    }

    private void OnSettingClick(EventContext context)
    {
        WindowManager.Open(WindowId.AD_FLY_CLUSTER_CFG);
    }

    private void OnVideoClick(EventContext context)
    {
        // The ad is shown only when available; otherwise the click does nothing.
        if (ADTrader.inst.IsAvaiable("scn_video_diamond"))
        {
            ADTrader.inst.Show("scn_video_diamond", OnVideoColosed);
        }
    }

    public void OnBackClick(EventContext context)
    {
        // The window closes only after the move-out animation finishes.
        _uiPanel.layerFishing.tlMoveOut.Play(OnDelayClose);
    }

    public void UpdatePg(float ratio)
    {

    }

    private void OnDelayClose()
    {
        Close();
    }

    private void OnNettingClick(EventContext context)
    {
        // Netting needs at least one buoy: it spends one, triggers the trap and switches the boat
        // controls to page 1, and OnDragClick pulls the trap in and switches back to page 0.
        if (UIFishBuoyItemCom.inst.cntBuoy > 0)
        {
            UIFishBuoyItemCom.inst.UseBuoyOnce();
            UIShrimpTrapCom.inst.Trap();
            UIBoatOpFrame.inst.ctrlOp.selectedIndex = 1;
        }
        else
        {
            WinTool.ShowConfirm("虾饵不足", "");
        }
    }

    private void OnDragClick(EventContext context)
    {
        UIShrimpTrapCom.inst.Receiving();
        UIBoatOpFrame.inst.ctrlOp.selectedIndex = 0;
    }

    private void ReleaseControl()
    {

    }

    private void OnResrued()
    {
        Close();
    }

    private void OnVideoColosed(bool canRwd)
    {
        // The next ad is loaded whether or not a reward was earned; five buoys are added only when
        // canRwd is true, and the video button is refreshed in both cases.
        ADTrader.inst.Load("scn_video_diamond");
        if (canRwd)
        {
            UIFishBuoyItemCom.inst.AppendBuoy(5);
        }

        _uiPanel.comOp.UpdateVideoBtn();
    }
}
