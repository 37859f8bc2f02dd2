using FairyGUI;
using UI.Lobby;

/// <summary>
/// Shows the supervisor of one scene that was just unlocked: avatar, name and description.
/// </summary>
public class SupervisorUnlockTipWindow : WindowExtend {
  int _sceneId;

  UISupervisorUnlockTipFrame _uiPanel;

  public SupervisorUnlockTipWindow (int sceneId) {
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
    _uiPanel = null;

    base.Dispose();
  }

  protected override void OnInit () {
    base.OnInit();

    _uiPanel = contentPane as UISupervisorUnlockTipFrame;
    InitView();
    InitControl();
  }

  void InitView () {
    // Avatar and name types are indexed by sceneId - 1, as in the unlock window.
    _uiPanel.comAvt.ctrlType.selectedIndex = _sceneId - 1;
    _uiPanel.comName.ctrlType.selectedIndex = _sceneId - 1;
    _uiPanel.lblDec.text = TrainingInfoSet.FetchInfo(_sceneId).dec;
  }

  void InitControl () {
    _uiPanel.btnClose.onClick.Add(OnCloseClick);
    _uiPanel.btnConfirm.onClick.Add(OnCloseClick);
  }

  void OnCloseClick (EventContext context) {
    Close();
  }
}
