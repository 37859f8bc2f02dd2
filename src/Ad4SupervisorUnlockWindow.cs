/*
 * Offers to unlock the supervisor of one scene by watching the "scn_video_employ" video. OnInit
 * shows the current unlock cost, picks the background and avatar pages from the scene id, sets the
 * watch button from ad availability and preloads the video. A rewarded close raises the supervisor
 * to level 1, plays the coin effect and upgrade sound, opens SUPERVISOR_UNLOCKED and closes.
 * GameUtil.OnAdEmployOnce runs in Dispose on every close and also inside the reward path.
 */
using System.Numerics;
using DG.Tweening;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class Ad4SupervisorUnlockWindow : WindowExtend {
  int _sceneId;

  UIAd4UnlockSupervisorFrame _uiPanel;

  public Ad4SupervisorUnlockWindow (int sceneId) {
    useModal = true;
    closeWhenEscape = true;

    fitType = FitScreen.Center;
    fadeInType = FadeInType.ScaleIn;
    fadeInEase = EaseType.BackOut;
    fadeInDuration = 0.3f;
    fadeOutType = FadeOutType.ScaleOut;
    fadeOutEase = EaseType.BackIn;
    fadeOutDuration = 0.3f;

    _sceneId = sceneId;
  }

  public override void Dispose () {
    ReleaseControl();

    _uiPanel = null;

    base.Dispose();

    GameUtil.OnAdEmployOnce();
  }

  protected override void OnInit () {
    base.OnInit();

    _uiPanel = contentPane as UIAd4UnlockSupervisorFrame;
    InitModel();
    InitView();
    InitControl();

    AnalysticsUtil.CollectEvent("employ_show");
  }

  void InitModel () {
  }

  void InitView () {
    _uiPanel.lblRwdValue.text = BigNumberUtil.Int2Str(SupervisorUtil.FetchCurCost(_sceneId));
    _uiPanel.comBg.ctrlState.selectedIndex = _sceneId;
    // The two controllers are offset differently: scene 1 selects background page 1 but avatar
    // page 0.
    _uiPanel.imgAvt.ctrlType.selectedIndex = _sceneId - 1;

    UpdateAdState();
    ADTrader.inst.Load("scn_video_employ");
  }

  void InitControl () {
    _uiPanel.btnClose.onClick.Add(OnCloseClick);
    _uiPanel.btnWatchAd.onClick.Add(OnWatchAdClick);
    Message.AddListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
  }

  void ReleaseControl () {
    Message.RemoveListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
  }

  void OnWatchAdClick (EventContext context) {
    if (ADTrader.inst.IsAvaiable("scn_video_employ")) {
      AnalysticsUtil.CollectEvent("video_employ");
      ADTrader.inst.Show("scn_video_employ", OnVideoClose);
    }
  }

  void OnRwd4Unlock () {
    GameUtil.OnAdEmployOnce();

    // Level 1 is passed as the target level; the promotion window passes lv + 1 in the same
    // argument.
    GameModel.instHack.OnSupervisorLvUp(_sceneId, 1);
    UICustomCoinEftCom.FetchInst().Play();
    SoundCache.Play(SoundCache.upgrade);

    WindowManager.Open(WindowId.SUPERVISOR_UNLOCKED, _sceneId);
  }

  void OnVideoClose (bool canRwd) {
    // Reloads the video whether or not a reward was earned, so the next Show has one ready.
    ADTrader.inst.Load("scn_video_employ");
    if (canRwd) {
      OnRwd4Unlock();

      Close();
    } else {
      UpdateAdState();
    }
  }

  void OnCloseClick (EventContext context) {
    Close();
  }

  void UpdateAdState () {
    // Page 0 shows the ready button, page 1 the unavailable state.
    if (ADTrader.inst.IsAvaiable("scn_video_employ")) {
      _uiPanel.btnWatchAd.ctrlState.selectedIndex = 0;
    } else {
      _uiPanel.btnWatchAd.ctrlState.selectedIndex = 1;
    }
  }

  void OnAdVideoStateChange (object obj) {
    UpdateAdState();
  }
}
