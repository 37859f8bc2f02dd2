using FairyGUI;
using UI.Lobby;

/// <summary>
/// The pirate sea, the bomb counterpart of FishingWindow. Each bomb dropped from the boat blows up
/// the fish around it, and every fish hit loads a block onto the boat.
/// </summary>
public class PirateFishingWindow : WindowExtend, IOcclusionFullWin
{
    private UIPirateSeaFrame _uiPanel;

    public PirateFishingWindow()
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
    }

    public override void Dispose()
    {
        _uiPanel = null;
        base.Dispose();
        UIStacker.OcclusionFullWinUpdate(false);
    }

    public void OnOcclusUpdate(bool show)
    {
        visible = show;
    }

    protected override void OnInit()
    {
        base.OnInit();

        _uiPanel = contentPane as UIPirateSeaFrame;
        InitView();
        InitControl();
    }

    private void InitView()
    {
        // As in FishingWindow, the layer slides in from the window's right edge at the boat's y.
        _uiPanel.layerFishing.tlFadeIn.SetValue("lblFadeInPos", width, _uiPanel.layerFishing.comBoat.y);
        _uiPanel.layerFishing.tlFadeIn.Play();
    }

    private void InitControl()
    {
        _uiPanel.comOp.btnBack.onClick.Add(OnBackClick);
        _uiPanel.comOp.btnBong.onClick.Add(OnBongClick);
        _uiPanel.comOp.btnVideo.onClick.Add(OnVideoClick);
        _uiPanel.comOp.gpSetting.onClick.Add(OnSettingClick);
    }

    private void OnSettingClick(EventContext context)
    {
        WindowManager.Open(WindowId.PIRATE_CFG);
    }

    private void OnVideoClick(EventContext context)
    {
        if (ADTrader.inst.IsAvaiable("scn_video_diamond"))
        {
            ADTrader.inst.Show("scn_video_diamond", OnVideoColosed);
        }
    }

    private void OnBackClick(EventContext context)
    {
        _uiPanel.layerFishing.tlMoveOut.Play(OnDelayClose);
    }

    private void OnDelayClose()
    {
        Close();
    }

    private void OnBongClick(EventContext context)
    {
        // Each drop uses one bomb; the video button shows once none are left.
        if (UITntItemCom.inst.cntBomb > 0)
        {
            UITntItemCom.inst.UseBombOnce();
            UIPirateSeaWorld.inst.DropBomb();
            _uiPanel.comOp.UpdateVideoBtn();
        }
        else
        {
            WinTool.ShowConfirm("炸弹不足", "");
        }
    }

    private void OnVideoColosed(bool canRwd)
    {
        ADTrader.inst.Load("scn_video_diamond");
        if (canRwd)
        {
            UITntItemCom.inst.AppendBomb(5);
        }

        _uiPanel.comOp.UpdateVideoBtn();
    }
}
