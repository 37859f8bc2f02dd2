/*
 * Full-screen loading window that closes only after the UI packages are loaded and the lobby is
 * ready. Once shown, it closes every other window, waits a frame, and loads the Common and Lobby
 * packages. When the last package completes, it starts loading the Lobby scene and sets
 * _fadeInAniComplete. _sceneLoaded is set either by the LOBBY_INITIALIZED message or by a
 * 10-second fallback timer started on LOBBY_SHOW. Each of these paths calls CloseSelf, and the
 * close runs only when both flags are true.
 */
using FairyGUI;
using System.Collections.Generic;
using UI.Preload;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreloadWindow : WindowExtend
{
    private List<string> _lstPreLoadPackageName;
    private int _packageLoadedCnt;
    private bool _sceneLoaded;
    private bool _fadeInAniComplete;
    UIPreloadFrame _uiPanel;

    public PreloadWindow()
    {
        fitType = FitScreen.FullScreen;
    }

    public override void Dispose()
    {
        // Cancels pending callbacks so they do not run against a disposed window.
        Timers.inst.Remove(DelayClose);
        Timers.inst.Remove(OnTimeOut);

        ReleaseControl();

        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _uiPanel = contentPane as UIPreloadFrame;

        InitControl();

        AnalysticsUtil.CollectEvent("title_show");
    }

    void InitControl()
    {
        Message.AddListener(MsgType.LOBBY_SHOW, OnLobbyShow);
        Message.AddListener(MsgType.LOBBY_INITIALIZED, OnLobbyInitialized);
    }

    void ReleaseControl()
    {
        Message.RemoveListener(MsgType.LOBBY_SHOW, OnLobbyShow);
        Message.RemoveListener(MsgType.LOBBY_INITIALIZED, OnLobbyInitialized);
    }

    void OnLobbyShow(object obj)
    {
        BringToFront();
        // One-shot 10-second timer; if LOBBY_INITIALIZED has not arrived by then, the scene is
        // marked as loaded anyway.
        Timers.inst.Add(10, 1, OnTimeOut);
    }

    void OnTimeOut(object param)
    {
        Debug.Log("@PreloadWindow lobby time out inited!");
        _sceneLoaded = true;
        CloseSelf();
    }

    void OnLobbyInitialized(object obj)
    {
        Debug.Log("@PreloadWindow lobby inited!");
        _sceneLoaded = true;
        CloseSelf();
    }

    protected override void OnShown()
    {
        base.OnShown();
        LangueModel.inst.Init();
        WindowManager.CloseAllWindowWithout(windowId);
        OnInstallUnpacked();
    }

    void OnInstallUnpacked()
    {
        Timers.inst.CallLater((object param) =>
        {
            PreLoadUIPackage();
        });
    }

    void PreLoadUIPackage()
    {
        UITool.RemoveAllPackage();
        _lstPreLoadPackageName = new List<string> { "Common", "Lobby" };
        foreach (var pkgName in _lstPreLoadPackageName)
        {
            UITool.LoadUIPackage(pkgName, OnLoadComplete, true, "");
        }
    }

    void OnLoadComplete()
    {
        _packageLoadedCnt++;
        // Both packages must report back, bringing the count to 2, before the scene load starts.
        if (_packageLoadedCnt == _lstPreLoadPackageName.Count)
        {
            SceneManager.LoadSceneAsync("Lobby");
            OnAniFadeOver();
        }
    }

    void OnAniFadeOver()//动画播完
    {
        _fadeInAniComplete = true;
        Debug.Log("@PreloadWindow fade over!");
        CloseSelf();
    }

    void CloseSelf()
    {
        if (_fadeInAniComplete && _sceneLoaded)
        {
            // The close is deferred to a later frame instead of happening inside the current
            // callback.
            Timers.inst.CallLater(DelayClose);
        }
    }

    void DelayClose(object param)
    {
        Close();
        GameUtil.TryAutoPopVip(SUB_OP_TYPE.APP_START);
        CheckStartProcess();
    }

    void CheckStartProcess()
    { }
}
