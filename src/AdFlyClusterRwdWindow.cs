/*
 * Pays the coin reward for a fly-cluster round, scaled by the count of correct answers. Closing
 * pays the base amount; a rewarded "scn_video_army" video pays AD_MULTI times it. Both paths go
 * through RwdAndClose, which opens the ask window, plays a coin effect at gpOutputPos, adds the
 * coins and closes. OnInit calls OnAdVideoStateChange(null) once so the confirm button reflects ad
 * availability straight away.
 */
using System.Numerics;
using DG.Tweening;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class AdFlyClusterRwdWindow : WindowExtend  {
  int _cntCorrect;
  BigInteger _bCrtRwd;

  const int AD_MULTI = 4;

  UIAdFlyClusterRwdFrame _uiPanel;

  public AdFlyClusterRwdWindow (int cntCorrect) {
    this._cntCorrect = cntCorrect;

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

  public override void Dispose () {
    ReleaseControl();

    _uiPanel = null;

    base.Dispose();
  }

  protected override void OnInit () {
    base.OnInit();

    _uiPanel = contentPane as UIAdFlyClusterRwdFrame;
    InitModel();
    InitView();
    InitControl();

    OnAdVideoStateChange(null);
  }

  void InitModel () {
    if (_cntCorrect > 100) {
      // -------- 巨无霸奖励公式 --------
      int cnt = Mathf.Min(_cntCorrect, 150);
      // Counts over 100 are capped at 150; with integer division, 150 gives 100*150/75 = 200 and
      // 50 × output × 1200/1000 = 60 × output, while 101 gives 134 and about 56.7 × output.
      _bCrtRwd = 50 * DevourerUtil.CalCurOutputsInSec() * (1000 + 100 * cnt / 75) / 1000;
    } else {
      // Up to 100 correct pays half the count in seconds of output: 40 gives 20 × output, 100
      // gives 50 × output.
      _bCrtRwd = DevourerUtil.CalCurOutputsInSec() * _cntCorrect / 2;
    }
  }

  void InitView () {
    _uiPanel.lblCnt.text = _cntCorrect.ToString();

    _uiPanel.lblRwdValue.text = BigNumberUtil.Int2Str(_bCrtRwd);
    // The confirm button shows the ad-multiplied amount; UpdateCrtAdState rewrites it only while
    // the video is available.
    _uiPanel.btnConfirm.text = BigNumberUtil.Int2Str(_bCrtRwd * AD_MULTI);
  }

  void InitControl () {
    _uiPanel.btnClose.onClick.Add(OnCloseClick);
    _uiPanel.btnConfirm.onClick.Add(OnAdCrtClick);

    Message.AddListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
  }

  void ReleaseControl () {
    _uiPanel.btnClose.onClick.Remove(OnCloseClick);

    Message.RemoveListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
  }

  void OnAdVideoStateChange (object obj) {
    UpdateCrtAdState();
  }

  void OnAdCrtClick (EventContext context) {
    if (ADTrader.inst.IsAvaiable("scn_video_army")) {
      AnalysticsUtil.CollectEvent("video_dajun");
      ADTrader.inst.Show("scn_video_army", OnCrtAdClose);
    } else {
      // When no video is ready, the tap only refreshes the button state.
      UpdateCrtAdState();
    }
  }

  void OnCrtAdClose (bool canRwd) {
    ADTrader.inst.Load("scn_video_army");
    if (canRwd) {
      RwdAndClose(true);
    } else {
      UpdateCrtAdState();
    }
  }

  void OnCloseClick (EventContext context) {
    RwdAndClose(false);
  }

  void RwdAndClose (bool adRwd) {
    // The ask window opens before this one closes, and the effect position is read from _uiPanel
    // while it is still set.
    WindowManager.Open(WindowId.AD_FLY_CLUSTER_ASK);

    // A rewarded video multiplies the payout by 4; a plain close pays it once.
    int multi = (adRwd ? AD_MULTI : 1);

    UIAdCoinOutEftCom eftCom = UIAdCoinOutEftCom.FetchInst();
    eftCom.Play(
      _uiPanel.LocalToGlobal(_uiPanel.gpOutputPos.xy),
      string.Format(GameText.TIPS_65, BigNumberUtil.Int2Str(_bCrtRwd * multi)),
      COIN_OUT_EFT_TYPE.NORMAL
    );

    GameModel.inst.AddCoin(_bCrtRwd * multi);

    Close();
  }

  void UpdateCrtAdState () {
    if (ADTrader.inst.IsAvaiable("scn_video_army")) {
      _uiPanel.btnConfirm.ctrlState.selectedIndex = 0;
      _uiPanel.btnConfirm.text = BigNumberUtil.Int2Str(_bCrtRwd * AD_MULTI);
    } else {
      _uiPanel.btnConfirm.ctrlState.selectedIndex = 1;
    }
  }

}
