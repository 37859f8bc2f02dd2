/*
 * Offers a level gain for one Devourer in return for watching the "scn_video_upgrade" video.
 * OnInit works out the gain from five minutes of current output, fills the labels, and subscribes
 * to ad state changes so the watch button follows ad availability. A rewarded video close applies
 * the level-up and closes the window. Dispose sends LOBBY_AD_PLAY_LV_UP only when that reward
 * happened, and calls GameUtil.OnAdUpOnce after base disposal on every close.
 */
using System.Numerics;
using DG.Tweening;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class Ad4LvUpWindow : WindowExtend {
  int _lvDelta;
  BigInteger _bRwdCoin;

  Devourer _inst;
  string _strName;
  bool _rewarded;

  UIAd4LvUpFrame _uiPanel;

  public Ad4LvUpWindow (Devourer inst) {
    useModal = true;
    closeWhenEscape = true;

    _inst = inst;

    fitType = FitScreen.Center;
    fadeInType = FadeInType.ScaleIn;
    fadeInEase = EaseType.BackOut;
    fadeInDuration = 0.3f;
    fadeOutType = FadeOutType.ScaleOut;
    fadeOutEase = EaseType.BackIn;
    fadeOutDuration = 0.3f;

    _bRwdCoin = DevourerUtil.CalCurOutputsInSec(false, false);
  }

  public override void Dispose () {
    ReleaseControl();

    _uiPanel = null;

    // Set only by a rewarded video close, so a plain close sends nothing; the id is read here
    // before _inst is cleared below.
    if (_rewarded) {
      Message.Send(MsgType.LOBBY_AD_PLAY_LV_UP, _inst.id);
    }

    _inst = null;

    base.Dispose();

    GameUtil.OnAdUpOnce();
  }

  protected override void OnInit () {
    base.OnInit();

    _uiPanel = contentPane as UIAd4LvUpFrame;
    InitModel();
    InitView();
    InitControl();

    AnalysticsUtil.CollectEvent("angel_show");
  }

  void InitModel () {
    // The budget is five minutes of per-second output (×60 seconds ×5).
    BigInteger bPrice = DevourerUtil.CalCurOutputsInSec(false, false) * 60 * 5;
    DevourerInfo info = DevourerInfoSet.FetchInfo(_inst.id);
    _strName = info.name;
    int maxLv = DevourerUtil.CalMaxLvWithCoin(info, _inst.lv, bPrice);
    // When that budget buys no level, a default of 5 is used before rounding.
    if (maxLv <= _inst.lv) {
      _lvDelta = 5;
    } else {
      _lvDelta = maxLv - _inst.lv;
    }

    // Rounds up past the next multiple of 5 by integer division: 1 → 5, 5 → 10, 7 → 10, 12 → 15,
    // so the fallback of 5 ends as 10.
    _lvDelta = (_lvDelta / 5 + 1) * 5;

    // Stores the same gain where other code can read it.
    UIAnmCfg.deltaLvAd4Up = _lvDelta;
  }

  void InitView () {
    _uiPanel.lblLvupTips.text = string.Format(GameText.TIPS_89, _lvDelta);
    _uiPanel.lblDecTips.text = string.Format(GameText.TIPS_104, _strName, _inst.lv);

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
    if (ADTrader.inst.IsAvaiable("scn_video_upgrade")) {
      AnalysticsUtil.CollectEvent("video_angel");
      ADTrader.inst.Show("scn_video_upgrade", OnVideoClose);
    }
  }

  void OnVideoClose (bool canRwd) {
    ADTrader.inst.Load("scn_video_upgrade");
    if (canRwd) {
      _rewarded = true;

      GameUtil.OnAdUpOnce();
      // The target level passed is the current level plus the rounded gain.
      GameModel.instHack.OnDevourerLevelUp(_inst.id, _inst.lv + _lvDelta);

      Close();
    } else {
      UpdateAdState();
    }
  }

  void OnCloseClick (EventContext context) {
    Close();
  }

  void UpdateAdState () {
    // Controller page 0 marks the button as ready, page 1 as unavailable.
    if (ADTrader.inst.IsAvaiable("scn_video_upgrade")) {
      _uiPanel.btnWatchAd.ctrlState.selectedIndex = 0;
    } else {
      _uiPanel.btnWatchAd.ctrlState.selectedIndex = 1;
    }
  }

  void OnAdVideoStateChange (object obj) {
    UpdateAdState();
  }
  
}
