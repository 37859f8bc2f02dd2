/*
 * Offers to promote an existing supervisor one level by watching the "scn_video_promotion" video.
 * OnInit shows the current and next level, the name and effect text for the next level and the
 * cost, then preloads the video. A rewarded close applies lv + 1, plays the coin effect and sound,
 * and closes. Both the video close and Dispose push GlobalDef.secNextAd4Promot to AD_PROMOT_IVT
 * past the current real time, so the next prompt waits from whenever this window ends.
 */
using System.Numerics;
using DG.Tweening;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class Ad4SupervisorUpWindow : WindowExtend {
  Supervisor _inst;

  UIAd4SupervisorUpFrame _uiPanel;

  public Ad4SupervisorUpWindow (Supervisor inst) {
    useModal = true;
    closeWhenEscape = true;

    fitType = FitScreen.Center;
    fadeInType = FadeInType.ScaleIn;
    fadeInEase = EaseType.BackOut;
    fadeInDuration = 0.3f;
    fadeOutType = FadeOutType.ScaleOut;
    fadeOutEase = EaseType.BackIn;
    fadeOutDuration = 0.3f;

    _inst = inst;
  }

  public override void Dispose () {
    ReleaseControl();

    _inst = null;
    _uiPanel = null;

    base.Dispose();

    // Time.realtimeSinceStartup keeps counting when Time.timeScale is changed, so the wait is in
    // real seconds.
    GlobalDef.secNextAd4Promot = Time.realtimeSinceStartup + GlobalDef.AD_PROMOT_IVT;
  }

  protected override void OnInit () {
    base.OnInit();

    _uiPanel = contentPane as UIAd4SupervisorUpFrame;
    InitModel();
    InitView();
    InitControl();

    AnalysticsUtil.CollectEvent("promotion_show");
    ADTrader.inst.Load("scn_video_promotion");
  }

  void InitModel () {
  }

  void InitView () {
    // Avatar pages start at 0 while supervisor ids start at 1 here.
    _uiPanel.comAvt.ctrlType.selectedIndex = _inst.id - 1;

    _uiPanel.lblDecTips.text = StringUtil.Format(
      GameText.TIPS_122, _inst.lv, _inst.lv + 1
    );
    // The supervisor id is also used as the DevourerInfoSet key for the name, and the effect text
    // is taken for the next level.
    _uiPanel.lblLvupTips.text = string.Format(
      "{0} {1}",
      DevourerInfoSet.FetchInfo(_inst.id).name, SupervisorUtil.FetchEftDec(_inst.id, _inst.lv + 1)
    );
    _uiPanel.lblCostValue.text = BigNumberUtil.Int2Str(SupervisorUtil.FetchCurCost(_inst.id));

    UpdateAdState();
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
    if (ADTrader.inst.IsAvaiable("scn_video_promotion")) {
      AnalysticsUtil.CollectEvent("video_promotion");
      ADTrader.inst.Show("scn_video_promotion", OnVideoClose);
    }
  }

  void OnRwd4Up () {
    GameModel.instHack.OnSupervisorLvUp(_inst.id, _inst.lv + 1);
    UICustomCoinEftCom.FetchInst().Play();
    SoundCache.Play(SoundCache.upgrade);
  }

  void OnVideoClose (bool canRwd) {
    // Set before checking the reward, so a skipped video also delays the next prompt.
    GlobalDef.secNextAd4Promot = Time.realtimeSinceStartup + GlobalDef.AD_PROMOT_IVT;

    ADTrader.inst.Load("scn_video_promotion");
    if (canRwd) {
      OnRwd4Up();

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
    if (ADTrader.inst.IsAvaiable("scn_video_promotion")) {
      _uiPanel.btnWatchAd.ctrlState.selectedIndex = 0;
    } else {
      _uiPanel.btnWatchAd.ctrlState.selectedIndex = 1;
    }
  }

  void OnAdVideoStateChange (object obj) {
    UpdateAdState();
  }
}
