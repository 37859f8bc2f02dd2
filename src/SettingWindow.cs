/*
 * Opens a centred modal that shows Application.version and mirrors SoundTool's effect mute on
 * btnSfx. Each click toggles the saved mute and then reads it back to set the button page.
 */
using FairyGUI;
using UI.Lobby;
using UnityEngine;

/// <summary>
/// Settings: the sound-effect switch (btnSfx page 0 on, 1 muted) and the version.
/// </summary>
public class SettingWindow : WindowExtend
{
    UISettingFrame _uiPanel;

    public SettingWindow()
    {
        useModal = true;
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
        _uiPanel = null;
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _uiPanel = contentPane as UISettingFrame;

        _uiPanel.lblVersion.text = Application.version;
        UpdateSfxState();

        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        _uiPanel.btnSfx.onClick.Add(OnSfxClick);
    }

    void UpdateSfxState()
    {
        _uiPanel.btnSfx.ctrlState.selectedIndex = SoundTool.inst.sfxMute ? 1 : 0;
    }

    void OnSfxClick(EventContext context)
    {
        // The page is read back from SoundTool after the switch, not flipped locally, so the
        // button always matches the saved mute state.
        SoundTool.inst.SwitchSfxMute();
        UpdateSfxState();
    }

    void OnCloseClick(EventContext context)
    {
        Close();
    }
}
