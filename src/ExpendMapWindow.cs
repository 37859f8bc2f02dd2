/*
 * Shows the city map in a centred modal with an opaque backdrop that slides in and out.
 * Initialising it marks every city as seen and wires the close button, and each showing sends a
 * map_show analytics event. Dispose tells UIStacker the full-screen occlusion is cleared, and
 * OnOcclusUpdate lets that stacker hide or show the window.
 */
using FairyGUI;
using DG.Tweening;
using UI.Lobby;
using UI.Common;
using System.Numerics;

public class ExpendMapWindow : WindowExtend, IOcclusionFullWin
{
    UICityMapFrame _uiPanel;

    public ExpendMapWindow()
    {
        useModal = true;
        modalAlpha = 1f;
        closeWhenEscape = true;

        fitType = FitScreen.Center;

        fadeInType = FadeInType.DownIn;
        fadeInEase = EaseType.SineIn;
        fadeInDuration = 0.30f;

        fadeOutType = FadeOutType.DownOut;
        fadeOutEase = EaseType.SineOut;
        fadeOutDuration = 0.30f;
    }
    public override void Dispose()
    {
        ReleaseControl();
        ReleaseView();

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
        
        _uiPanel = contentPane as UICityMapFrame;

        InitView();
        InitControl();

        //一次性红点去除
        ExpendModel.instHack.AllCityImpressioned();
    }

    protected override void OnShown()
    {
        base.OnShown();
        
        AnalysticsUtil.CollectEvent("map_show");
    }

    //==========View=========

    void InitView()
    {     
    }

    void ReleaseView()
    {
    }

    //==========Control=========

    void InitControl()
    {
        // Close is wired directly as the click handler, and nothing removes it on release.
        _uiPanel.btnClose.onClick.Add(Close);
    }
    
    void ReleaseControl()
    {
        
    }

    void InitBackGround()
    {         
    }

    void OnFishingClick(EventContext context)
    {
    }

}
