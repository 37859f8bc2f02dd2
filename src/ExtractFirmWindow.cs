/*
 * Plays a draw that spins through the firm icons, lands on a random firm and applies it, unlocking
 * a new firm or levelling up an owned one. When the approach timeline ends, ExtractOp picks the id
 * and tweens a counter with easing, and each update shows the counter modulo totalCnt as the icon.
 * On completion OnExtracted applies the result and shows the effect text. Closing either ends at
 * once or first flies the result to its place in CityExpendWindow, and Dispose broadcasts an
 * extract price change.
 */
using FairyGUI;
using UI.Lobby;
using DG.Tweening;

public class ExtractFirmWindow : WindowExtend
{
    const int CNT_PER_SEC = 16;

    int _helpIdx;
    Tween _tEnd;
    int _extractId;
    
    UIExtractFirmFrame _uiPanel;
    public ExtractFirmWindow()
    {
        useModal = true;
        modalAlpha = 0.6f;

        closeWhenEscape = true;

        fitType = FitScreen.Center;

        fadeInType = FadeInType.None;
        fadeInEase = EaseType.SineIn;
        fadeInDuration = 0f;

        fadeOutType = FadeOutType.None;
        fadeOutEase = EaseType.SineOut;
        fadeOutDuration = 0f;
    }
    public override void Dispose()
    {
        ReleaseControl();
        ReleaseView();

        _uiPanel = null;
        base.Dispose();

        Message.Send(MsgType.EXPEND_EXTRACT_PRICE_CHANGE, null);
    }

    protected override void OnInit()
    {
        base.OnInit();

        _uiPanel = contentPane as UIExtractFirmFrame;

        InitView();
        InitControl();

        _uiPanel.itemFirmNew.ctrlIcon.selectedIndex = 1;
        _uiPanel.tlApproach.Play(ExtractOp);
    }

    protected override void OnShown()
    {
        base.OnShown();
    }

    //==========View=========

    void InitView()
    {
        _uiPanel.ctrlState.selectedIndex = 0;
    }

    void ReleaseView()
    {
        
    }

    void InitControl()
    {
        _uiPanel.tlLvUp.SetHook("evtChangeNewLv", OnChangeNewLv);
        _uiPanel.tlLvUpEnd.SetHook("lblEndPos", OnFlyEnd);

        _uiPanel.btnClose.onClick.Add(OnCloseClick);
    }

    void ExtractOp()
    {
        _helpIdx = 0;
        _extractId = DevourerInfoSet.RandomExpendId();

        // The counter makes six full laps and stops where OnChangFirm shows the chosen id, which
        // must lie in 1..totalCnt. For example, totalCnt 10 and id 3 give endV 62; 62 % 10 + 1 =
        // 3, and the duration is 62 / 16 = 3.875 s.
        var endV = DevourerInfoSet.totalCnt * 6 + _extractId - 1;
        _tEnd = DOTween.To(()=>_helpIdx, (value)=>
        {
            _helpIdx = value;
        }, endV, (endV + 0f) / CNT_PER_SEC).SetEase(Ease.OutExpo).OnUpdate(OnChangFirm).OnComplete(OnExtracted);
        // This call shows the first icon before the tween's first update arrives.
        OnChangFirm();

        _uiPanel.itemFirmNew.ctrlIcon.selectedIndex = 0;
    }

    void OnExtracted()
    {
        OnChangFirm();
        
        // A null item means the firm is not owned; OnExpendOnce creates it, so it is fetched again
        // afterwards to read eftValue.
        if (ExpendModel.instHack.FetchFirmItem(_extractId) == null)
        {
            _uiPanel.ctrlState.selectedIndex = 0;
            _uiPanel.tlNew.Play();

            ExpendModel.instHack.OnExpendOnce(_extractId);

            _uiPanel.itemFirmOld.UpdateInfo(_extractId);

            _uiPanel.lblEftValue.text = StringUtil.Format(GameText.TIPS_117, ExpendModel.instHack.FetchFirmItem(_extractId).eftValue);
        }
        else
        {
            _uiPanel.ctrlState.selectedIndex = 1;
            
            _uiPanel.tlLvUp.Play();

            _uiPanel.itemFirmOld.UpdateInfo(_extractId);
            var firmInfo = ExpendModel.instHack.FetchFirmItem(_extractId);
            var preEftValue = firmInfo.eftValue;
            ExpendModel.instHack.OnExpendOnce(_extractId);

            // firmInfo is read again after OnExpendOnce, so the difference shows the gain from
            // this level as long as that same object is updated in place.
            _uiPanel.lblEftValue.text = StringUtil.Format(GameText.TIPS_118, firmInfo.eftValue, firmInfo.eftValue - preEftValue);
        }

    }

    void OnFlyEnd()
    {
        Close();
    }

    void OnChangFirm()
    {
        _uiPanel.itemFirmNew.iconScene.ctrlType.selectedIndex = _helpIdx % DevourerInfoSet.totalCnt + 1;
    }

    void OnChangeNewLv()
    {
        _uiPanel.itemFirmOld.UpdateInfo(_extractId);
    }

    void OnCloseClick(EventContext context)
    {
        // The handler is removed at once so that a second click cannot restart the fly-out.
        _uiPanel.btnClose.onClick.Remove(OnCloseClick);

        var v = CityExpendWindow.inst.ValitifyFirmExtrectPos(_extractId);
        // A zero vector from CityExpendWindow means there is no target, so the window closes
        // directly. Otherwise the fly timeline is aimed at the target, and its lblEndPos hook
        // closes the window through OnFlyEnd.
        if (v == UnityEngine.Vector2.zero)
        {
            Close();
            return;
        }

        v = _uiPanel.GlobalToLocal(v);
        _uiPanel.tlLvUpEnd.SetValue("lblEndPos", v.x, v.y);
        _uiPanel.tlLvUpEnd.Play();
    }

    void ReleaseControl()
    {
        // A draw still spinning when the window closes is completed, so the paid draw is applied
        // before the panel goes.
        if (_tEnd != null)
        {
            _tEnd.Kill(true);
        }
    }

    void InitBackGround()
    {         
    }
}
