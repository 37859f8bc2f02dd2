/*
 * Shows a full-screen list with one row per id from DevourerInfoSet.FetchIdLst, and opens the
 * ACHIEVE_BRIEF window for a tapped row or for the global achievement. OnInit binds the panel,
 * fills the list, wires the click handlers, then sends LOBBY_ACHIEVE_OPENED. The renderer and the
 * item-click handler index the same id list, so row positions and ids stay paired.
 */
using System.Collections.Generic;
using FairyGUI;
using UI.Lobby;

public class AchieveWindow : WindowExtend {
  IList<int> _lstDevourserId;

  UIAchieveFrame _uiPanel;

  public AchieveWindow () {
    useModal = true;
    closeWhenEscape = true;

    fitType = FitScreen.FullScreen;
    fadeInType = FadeInType.DownIn;
    fadeInEase = EaseType.SineIn;
    fadeInDuration = 0.3f;
    fadeOutType = FadeOutType.DownOut;
    fadeOutEase = EaseType.SineOut;
    fadeOutDuration = 0.3f;
  }

  public override void Dispose () {
    ReleaseControl();

    _uiPanel = null;

    base.Dispose();
  }

  protected override void OnInit () {
    base.OnInit();

    _uiPanel = contentPane as UIAchieveFrame;
    InitView();
    InitControl();

    Message.Send(MsgType.LOBBY_ACHIEVE_OPENED);
  }

  void InitView () {
    _lstDevourserId = DevourerInfoSet.FetchIdLst();

    _uiPanel.lstAchieve.itemRenderer = OnItemRender;
    // In FairyGUI, setting numItems after itemRenderer makes the list create that many items and
    // call OnItemRender for each index, so the renderer must be assigned first.
    _uiPanel.lstAchieve.numItems = _lstDevourserId.Count;
  }

  void InitControl () {
    _uiPanel.btnClose.onClick.Add(OnBackClick);
    _uiPanel.lstAchieve.onClickItem.Add(OnItemClick);
    _uiPanel.comGlobalAchieve.onClick.Add(OnGlobalClick);
  }

  void ReleaseControl () {
  }

  void OnBackClick (EventContext context) {
    Close();
  }

  void OnItemRender (int index, GObject item) {
    (item as UIAchieveItem).InitInfo(_lstDevourserId[index]);
  }

  void OnItemClick (EventContext context) {
    // The clicked item's child position is used as the index into the same id list the renderer
    // used.
    int idx = _uiPanel.lstAchieve.GetChildIndex(context.data as GObject);
    WindowManager.Open(WindowId.ACHIEVE_BRIEF, _lstDevourserId[idx]);
  }

  void OnGlobalClick (EventContext context) {
    WindowManager.Open(WindowId.ACHIEVE_BRIEF, AchieveInfoSet.GLOBAL_ACHIEVE_ID);
  }

}
