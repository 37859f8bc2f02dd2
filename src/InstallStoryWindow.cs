/*
 * Shows the install story. After a 4-second wait it plays three storyboard timelines one after
 * another and closes when the last one ends. The skip button hides the panel and closes at once.
 * Closing fades out over 2 seconds, and disposal cancels the pending start and sends
 * LOBBY_INSTALL_STORY_END.
 */
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class InstallStoryWindow : WindowExtend
{
    private UIInstallSlider _uiPanel;

    public InstallStoryWindow()
    {
        useModal = true;
        modalAlpha = 1;
        closeWhenEscape = true;
        fitType = FitScreen.Center;
        fadeOutDuration = 2;
        fadeOutType = FadeOutType.AlphaOut;
        fadeOutEase = FairyGUI.EaseType.Linear;
    }

    public override void Dispose()
    {
        ReleaseControl();
        
        _uiPanel = null;
        
        base.Dispose();
        
        Message.Send(MsgType.LOBBY_INSTALL_STORY_END, null);
    }
    
    protected override void OnInit ()
    {
        base.OnInit ();
        
        _uiPanel = this.contentPane as UIInstallSlider;
        
        InitView();
        InitControl();
        
        AnalysticsUtil.CollectEvent("story_show");
    }

    private void InitView()
    {
        // One-shot delay before the story starts. ReleaseControl removes it, so a skipped or
        // closed window never starts playing.
        Timers.inst.Add(4.0f, 1, OnDelayPlay);
    }

    /// <summary>
    /// Shows the skip animation, then chains the scenes through each timeline's completion
    /// callback.
    /// </summary>
    private void OnDelayPlay(object param)
    {
        _uiPanel.tlSkip.Play();
        
        _uiPanel.fenjing1.Play(On2Scene);
    }

    private void On2Scene()
    {
        _uiPanel.fenjing2.Play(OnNextScnen);
    }

    private void OnNextScnen()
    {
        _uiPanel.fengjing3.Play(OnPlayEnd);
    }

    private void OnPlayEnd()
    {
        Close();
    }

    private void InitControl()
    {
        _uiPanel.btnSkip.onClick.Add(OnSkipClick);
    }

    /// <summary>
    /// Hiding the panel first keeps the scenes from showing during the 2-second fade-out.
    /// </summary>
    private void OnSkipClick(FairyGUI.EventContext context)
    {
        AnalysticsUtil.CollectEvent("jumpstory_click");
        
        _uiPanel.visible = false;
        
        OnPlayEnd();
    }

    private void ReleaseControl()
    {
        Timers.inst.Remove(OnDelayPlay);
    }
}
