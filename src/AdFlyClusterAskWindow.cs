/*
 * Shows progress toward CNT_ONCE watched videos and lets the player start the fly-cluster play
 * once that count is reached. Multi-touch is switched on in the constructor and off again in
 * Dispose. Confirming closes this window without its fade, counts one play, then opens
 * AD_FLY_CLUSTER or, before the MV_SWEEP_AD guide is finished, shows that guide instead.
 */
using DG.Tweening;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class AdFlyClusterAskWindow : WindowExtend {
  const int CNT_ONCE = 5;

  UIAdFlyClusterAskFrame _uiPanel;

  public AdFlyClusterAskWindow () {
    useModal = true;
    closeWhenEscape = true;

    fitType = FitScreen.Center;
    fadeInType = FadeInType.ScaleIn;
    fadeInEase = EaseType.BackOut;
    fadeOutType = FadeOutType.ScaleOut;
    fadeOutEase = EaseType.BackIn;
    fadeOutDuration = 0.3f;

    Input.multiTouchEnabled = true;
  }

  public override void Dispose () {
    Input.multiTouchEnabled = false;

    ReleaseControl();
    ReleaseView();

    _uiPanel = null;

    base.Dispose();
  }

  protected override void OnInit () {
    base.OnInit();

    _uiPanel = contentPane as UIAdFlyClusterAskFrame;
    InitView();
    InitControl();
  }

  void InitView () {
    // The float cast avoids integer division (3/5 would be 0); 3 videos give 0.6, and 7 are capped
    // at 1.
    float fillAmt = Mathf.Min(GameModel.instHack.cntVideo4Cluster / (float)CNT_ONCE, 1);

    _uiPanel.imgPg.fillAmount = fillAmt;
    _uiPanel.lblPg.text = string.Format(GameText.COMMON_10, GameModel.instHack.cntVideo4Cluster, CNT_ONCE);

    // The tip shows the total count only when FlyClusterCfg.isCnt4End is set.
    _uiPanel.lblFlyTips.text = FlyClusterCfg.isCnt4End ?
      string.Format(GameText.TIPS_101, FlyClusterCfg.totalCnt) : GameText.TIPS_102;

    // Exact comparison holds because Mathf.Min returns exactly 1 once the count is 5 or more.
    _uiPanel.btnConfirm.enabled = (fillAmt == 1);
  }

  void ReleaseView () {
  }

  void InitControl () {
    _uiPanel.btnClose.onClick.Add(OnCloseClick);
    _uiPanel.btnConfirm.onClick.Add(OnConfirmClick);
  }

  void ReleaseControl () {
  }

  void OnCloseClick (EventContext context) {
    Close();
  }

  void OnConfirmClick (EventContext context) {
    // Dropping the fade-out lets the next window or guide appear without this window scaling away
    // over it.
    fadeOutType = FadeOutType.None;
    Close();

    GameModel.instHack.OnClusterPlayOnce();

    if (GuideUtil.HasFinished(GUIDE_ID.MV_SWEEP_AD)) {
      WindowManager.Open(WindowId.AD_FLY_CLUSTER);
    } else {
      GuideUtil.TryShowDialogGuide(GUIDE_ID.MV_SWEEP_AD);
    }
  }

}
