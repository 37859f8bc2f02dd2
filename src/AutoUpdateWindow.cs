/*
 * An update dialog. It shows the brief and the size from AutoUpdater.inst.lastUpdateInfo, and on
 * confirm it downloads the APK, showing the progress as a percentage on every frame. Page 0 shows
 * the information, page 1 the download and page 2 the install step. The install starts on its own
 * only when permission is already granted; otherwise the user can open the settings and then press
 * install, which reuses the saved path.
 */
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class AutoUpdateWindow : WindowExtend
{
    /// <summary>
    /// Passed to AutoUpdater.FetchAutoUpdateUrlRoot to choose the root that is put in front of
    /// relative URLs.
    /// </summary>
    bool _internalCheck;
    UIAutoUpdateFrame _uiPanel;

    string _strLocalPath;

    public AutoUpdateWindow(bool internalCheck)
    {
        _internalCheck = internalCheck;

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
        _uiPanel = contentPane as UIAutoUpdateFrame;

        InitView();
        InitControl();
    }

    void InitView()
    {
        var info = AutoUpdater.inst.lastUpdateInfo;

        // An empty brief falls back to the default text TIPS_107.
        if (string.IsNullOrEmpty(info.brief))
        {
            _uiPanel.comDec.lblDec.text = GameText.TIPS_107;
        }
        else
        {
            _uiPanel.comDec.lblDec.text = info.brief;
        }

        // If the size is empty, the size label keeps its designed text.
        if (!string.IsNullOrEmpty(info.size))
        {
            _uiPanel.lblSize.text = StringUtil.Format(GameText.TIPS_108, info.size);
        }
        
        _uiPanel.ctrlState.selectedIndex = 0;
    }

    void InitControl()
    {
        _uiPanel.btnConfirm.onClick.Add(OnConfirmClick);
        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        _uiPanel.btnInstall.onClick.Add(OnInstallClick);
        _uiPanel.btnSetting.onClick.Add(OnSettingClick);
    }

    void ReleaseControl()
    {
        Timers.inst.Remove(OnPgUpdate);
    }

    void OnCloseClick(EventContext context)
    {
        Close();
    }

    void OnSfxClick(EventContext context)
    {
        SoundTool.inst.SwitchSfxMute();
    }

    void OnConfirmClick(EventContext context)
    {
        // Without a network, confirm does nothing and the dialog stays on page 0.
        if (!NetworkUtil.IsNetworkAvaiable(true))
        {
            return;
        }

        var info = AutoUpdater.inst.lastUpdateInfo;

        string url = "";
        // A URL that contains an http or https scheme is used as it is. Anything else is treated
        // as relative, so "apk/game.apk" becomes the root followed by "apk/game.apk".
        if (info.url.Contains("https:/") || info.url.Contains("http:/"))
        {
            url = info.url;
        }
        else
        {
            url = AutoUpdater.FetchAutoUpdateUrlRoot(_internalCheck) + info.url;
        }

        AutoUpdater.inst.LoadApk(url, OnApkLoaded);

        _uiPanel.ctrlState.selectedIndex = 1;
        _uiPanel.lblPg.text = "";
        Timers.inst.AddUpdate(OnPgUpdate);
    }

    void OnPgUpdate(object param)
    {
        // The progress fraction becomes a whole percent, truncated by the cast: 0.375 shows as
        // "37%".
        _uiPanel.lblPg.text = string.Format("{0}%", (int)(LoaderCluster.inst.CurProgress * 100));
    }

    void OnApkLoaded(string pathApk)
    {
        // The progress updates stop first in both cases. An empty path means the download failed,
        // so an error dialog opens and this window closes.
        Timers.inst.Remove(OnPgUpdate);
        if (string.IsNullOrEmpty(pathApk))
        {
            WinTool.ShowConfirm(GameText.TIPS_22, "");
            Close();
            return;
        }

        _strLocalPath = pathApk;
        _uiPanel.ctrlState.selectedIndex = 2;

        // With permission granted, installation starts at once. Otherwise the dialog stays on page
        // 2 so the settings and install buttons can be used.
        if (AutoUpdater.inst.CheckInstallPermission())
        {
            AutoUpdater.inst.InstallApk(pathApk);
        }
    }

    void OnInstallClick(EventContext context)
    {
        // Pressing install does nothing until a download has succeeded and stored its path.
        if (!string.IsNullOrEmpty(_strLocalPath))
        {
            AutoUpdater.inst.InstallApk(_strLocalPath);
        }
    }

    void OnSettingClick(EventContext context)
    {
        AndroidRuntimePermissions.OpenSettings();
    }
}
