/*
 * Shows a centered dialog for one scene's firm in a city, with its current and next-level effect,
 * and lets the player set or unset it. The constructor fetches the city instance and the scene's
 * firm level from ExpendModel.instHack, and InitView then uses these to fill the labels. The set
 * and unset buttons pass the scene id back to that model and close the dialog.
 */
using FairyGUI;
using UI.Lobby;

public class FirmOpWindow : WindowExtend
{
    private CityInst _instCity;
    private CITY_TYPE _typeCity;
    private int _sceneId;
    private int _curFirmLv;
    private UIFirmOpFrame _uiPanel;
    private bool _isSet;

    public FirmOpWindow(CITY_TYPE type, int sceneId, bool isSet)
    {
        useModal = true;
        modalAlpha = 0;
        closeWhenEscape = true;

        fitType = FitScreen.Center;
        fadeInType = FadeInType.ScaleIn;
        fadeInEase = EaseType.BackOut;
        fadeInDuration = 0.3f;
        fadeOutType = FadeOutType.ScaleOut;
        fadeOutEase = EaseType.BackIn;
        fadeOutDuration = 0.3f;

        _sceneId = sceneId;
        _typeCity = type;
        _isSet = isSet;
        // Fetched here, before OnInit, because InitView reads _curFirmLv and OnSetClick reads
        // _instCity.
        _instCity = ExpendModel.instHack.FetchCityInst(type);
        _curFirmLv = ExpendModel.instHack.FetchFirmLv(_sceneId);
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

        _uiPanel = contentPane as UIFirmOpFrame;
        InitView();
        InitControl();

        // Opening this dialog completes the CLK_EXPEND_FIRM guide step.
        GuideUtil.FinishGuide(GUIDE_ID.CLK_EXPEND_FIRM, false, false);
    }

    protected override void OnShown()
    {
        base.OnShown();
    }

    private void InitView()
    {
        _uiPanel.ctrlState.selectedIndex = _isSet ? 0 : 1;
        _uiPanel.lblSceneName.text = DevourerInfoSet.FetchInfo(_sceneId).name;
        _uiPanel.itemFirm.UpdateInfo(_sceneId);
        // The two labels show CalFirmMultiEft at the current level and one level higher, for
        // example levels 2 and 3.
        _uiPanel.lblCurEffect.text = StringUtil.Format(GameText.TIPS_115, ExpendUtil.CalFirmMultiEft(_sceneId, _curFirmLv));
        _uiPanel.lblNextEffect.text = StringUtil.Format(GameText.TIPS_112, ExpendUtil.CalFirmMultiEft(_sceneId, _curFirmLv + 1));
    }

    private void InitControl()
    {
        _uiPanel.btnClose.onClick.Add(Close);
        _uiPanel.btnSet.onClick.Add(OnSetClick);
        _uiPanel.btnUnset.onClick.Add(OnUnSetClick);
    }

    private void ReleaseControl()
    {

    }

    private void OnUnSetClick(EventContext context)
    {
        ExpendModel.instHack.OnFirmUnSet(_sceneId);
        Close();
    }

    private void OnSetClick(EventContext context)
    {
        // OnFirmSet gets false when firmFree is 0, or else true when firmAd is 0, and each of
        // these plays the slot-in animation; if both are nonzero only a tip is flashed. The dialog
        // closes in every case.
        if (_instCity.firmFree == 0)
        {
            ExpendModel.instHack.OnFirmSet(_typeCity, _sceneId, false);
            CityExpendWindow.inst.PlaySlotIn(_sceneId);
        }
        else if (_instCity.firmAd == 0)
        {
            ExpendModel.instHack.OnFirmSet(_typeCity, _sceneId, true);
            CityExpendWindow.inst.PlaySlotIn(_sceneId);
        }
        else
        {
            WinTool.FlashTip(GameText.TIPS_113);
        }

        Close();
    }
}
