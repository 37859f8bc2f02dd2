/*
 * A modal tip, with no window fade, announcing that a city has been unlocked. It uses its own
 * cityIn and cityOut transitions. Close and Join both disable touch, play cityOut, and schedule
 * OnDelayClose once after 0.4 s. Join also sets a flag so the expansion map opens before this
 * window closes.
 */
using FairyGUI;
using UI.Lobby;
using UnityEngine;

/// <summary>
/// 解锁城市提示窗口
/// </summary>
public class CityUnlockTipWindow : WindowExtend
{
    CITY_TYPE _typeCity;
    private UICityUnlockTipsFrame _uiPanel;

    private bool _joinAfterDelayClose;
    public CityUnlockTipWindow(CITY_TYPE type) : base()
    {
        this.useModal = true;
        this.modalAlpha = 0.6f;
        this.closeWhenEscape = true;

        fitType = FitScreen.Center;
        fadeInType = FadeInType.None;
        fadeOutType = FadeOutType.None;
        this._typeCity = type;
    }

    public override void Dispose()
    {
        // Cancels a pending delayed close so it cannot fire on a disposed window.
        Timers.inst.Remove(OnDelayClose);
        _uiPanel = null;
        base.Dispose();

    }

    protected override void OnInit()
    {
        base.OnInit();
        _uiPanel = this.contentPane as UICityUnlockTipsFrame;
        InitView();
        InitControl();
    }

    protected override void OnShown()
    {
        base.OnShown();
    }

    private void InitView()
    {
        // The controller page is the city enum's integer value.
        _uiPanel.ctrlCity.selectedIndex = (int)_typeCity;
        _uiPanel.lblTips.text = StringUtil.Format(GameText.TIPS_114, _uiPanel.lblCity.text);
        _uiPanel.cityIn.Play();
    }

    private void InitControl()
    {
        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        _uiPanel.btnJoin.onClick.Add(OnJoinClick);
    }

    private void OnJoinClick(EventContext context)
    {
        // Disabling touch stops further clicks from scheduling a second timer during the out
        // animation.
        _uiPanel.touchable = false;
        _uiPanel.cityOut.Play();
        _joinAfterDelayClose = true;
        Timers.inst.Add(0.4f, 1, OnDelayClose);
    }
    private void OnJoinClose(object param)
    {
        this.Close();
    }

    private void OnCloseClick(EventContext context)
    {
        _uiPanel.touchable = false;
        _uiPanel.cityOut.Play();
        Timers.inst.Add(0.4f, 1, OnDelayClose);
    }

    private void OnDelayClose(object param)
    {
        if (_joinAfterDelayClose)
        {
            WindowManager.Open(WindowId.EXPEND_MAP);
        }
        Close();
    }
}
