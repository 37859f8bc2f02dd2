/*
 * Runs a dragger-throwing game over a blurred screenshot of whatever lies beneath the window.
 * Showing the window hides it for one frame, captures the screen into the background texture, and
 * then subscribes a render tick. Each tick copies the reward wheel's rotation to the nail layer
 * and places twelve money bags on the nail positions, ordering them by height. It then moves the
 * flying draggers, tests them against the bags and the wheel, and advances the dropping bags. A
 * launcher click fires one dragger only when none is moving and a bomb remains; otherwise a
 * rewarded video can add four.
 */
using FairyGUI;
using UI.Lobby;
using UI.Common;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DraggerChallengeWindow : WindowExtend, IOcclusionFullWin
{
    int _timeLeft;
    int _cntHit;
    int _cntFlyed;
    int _cntCompleted;

    public int _cntHelp;

    private bool _isOnBreak;

    private UIDraggerChallengeFrame _uiPanel;
    private UIMoneyBagCom[] _lstBag;
    /// <summary>
    /// Holds the same bag objects as _lstBag, but is re-sorted every tick for drawing order, while
    /// _lstBag keeps index i matched to nail i.
    /// </summary>
    private UIMoneyBagCom[] _lstBagSort;
    /// <summary>
    /// Every dragger fired while the window is open stays in this list, moving or not; the per-tick
    /// loops skip stopped ones, and ReleaseView disposes all of them.
    /// </summary>
    private List<UIDraggerCom> _lstDragger = new List<UIDraggerCom>();

    private BlurFilter _filterShadow;
    private Coroutine _crtDrawBg;
    private Texture2D _texBg;
    private float _durMoveInSec;

    private int _faceLeft;

    public DraggerChallengeWindow()
    {
        useModal = true;
        modalAlpha = 0;

        closeWhenEscape = true;

        fitType = FitScreen.FullScreen;

        fadeInType = FadeInType.None;
        fadeInDuration = 0.3f;

        fadeOutType = FadeOutType.AlphaOut;
        fadeOutEase = EaseType.Linear;
        fadeOutDuration = 0.3f;

        SoundCache.InitFeedChallenge();
    }

    public override void Dispose()
    {
        ReleaseControl();
        ReleaseView();

        _uiPanel = null;
        base.Dispose();

        UIStacker.OcclusionFullWinUpdate(false);

        SoundCache.RevertUIBg();
    }

    public void OnOcclusUpdate(bool show)
    {
        visible = show;
    }

    protected override void OnInit()
    {
        base.OnInit();

        _uiPanel = contentPane as UIDraggerChallengeFrame;

        InitView();
        InitControl();

        SoundCache.InitFeedChallenge();

        ADTrader.inst.Load("scn_video_diamond");
    }

    protected override void OnShown()
    {
        base.OnShown();

        InitBackGround();
    }

    private void OnDelayInitBg(object param)
    {
        InitBackGround();
    }

    //==========View=========

    void InitView()
    {

        _filterShadow = new BlurFilter();
        _filterShadow.blurSize = 0.08002f;
        _uiPanel.imgLobbyBack.filter = _filterShadow;

        var cnt = 12;
        _lstBag = new UIMoneyBagCom[cnt];
        for (int i = 0; i < cnt; i++)
        {
            // Children must be named "bag0" through "bag11". A missing one leaves null and makes
            // InitState throw, and UIMoneyBagCom.lstStates needs at least twelve entries.
            _lstBag[i] = _uiPanel.GetChild("bag" + i) as UIMoneyBagCom;
            _lstBag[i].InitState(UIMoneyBagCom.lstStates[i]);
        }

        _lstBagSort = new UIMoneyBagCom[cnt];
        // CopyTo copies the references, so sorting _lstBagSort reorders the same bags without
        // disturbing the nail order kept in _lstBag.
        _lstBag.CopyTo(_lstBagSort, 0);
    }

    void ReleaseView()
    {
        UIBagDropCom.CleanUp();
        Object.Destroy(_texBg);

        foreach (var item in _lstDragger)
        {
            item.Dispose();
        }
    }

    //==========Control=========

    void InitControl()
    {
        _uiPanel.btnClose.onClick.Add(OnCloseClick);

        _uiPanel.comLuncher.onClick.Add(OnLuncherClick);
        _uiPanel.lblRot.onChanged.Add(OnRotChanged);
        _uiPanel.lblSpeed.onChanged.Add(OnSpeedChanged);

        _uiPanel.btnAd4Dragger.onClick.Add(OnAdClick);
    }

    void OnAdClick(EventContext context)
    {
        if (ADTrader.inst.IsAvaiable("scn_video_diamond"))
        {
            ADTrader.inst.Show("scn_video_diamond", OnVideoClose);
        }
        else
        {
            ADTrader.inst.Load("scn_video_diamond");
        }
    }

    void OnVideoClose()
    {
        ADTrader.inst.Load("scn_video_diamond");

        UIDraggerItemCom.inst.AppendBomb(4);

        _uiPanel.btnAd4Dragger.visible = false;
    }

    void OnSpeedChanged(EventContext context)
    {
        float value;
        // Text that is not a number yet, such as a lone "-" or ".", is ignored.
        if (!float.TryParse((context.sender as GObject).text, out value))
        {
            return;
        }

        // speed is set on the UIDraggerCom type, so the new value reaches every dragger, including
        // any already in flight.
        UIDraggerCom.speed = value;
    }

    void OnRotChanged(EventContext context)
    {
        float value;
        // Text that is not a number yet, such as a lone "-" or ".", is ignored.
        if (!float.TryParse((context.sender as GObject).text, out value))
        {
            return;
        }

        UIRwdWheelCom.inst.UpdateRotSpeed(value);
    }

    void OnLuncherClick(EventContext context)
    {
        // Only one dragger flies at a time; a click while any is still moving does nothing.
        foreach (var item in _lstDragger)
        {
            if (item.isMoving)
            {
                return;
            }
        }

        // With no bombs left, a dialog appears and the ad button is revealed; OnVideoClose adds
        // four bombs and hides the button again.
        if (UIDraggerItemCom.inst.cntBomb < 1)
        {
            WinTool.ShowConfirm("飞刀用完了;-<", "");

            _uiPanel.btnAd4Dragger.visible = true;
            return;
        }

        OnLuncherReqloadBullet();
    }

    void ReleaseControl()
    {
        // The coroutine runs on Core.inst rather than on the window, so it and the render tick
        // must be detached here, or they would keep reaching a panel that Dispose has nulled.
        Core.inst.StopCoroutine(_crtDrawBg);
        _crtDrawBg = null;

        Timers.inst.Remove(OnDelayInitBg);

        GrowthManager.calleeRenderTicker -= OnRenderUpdate;
    }

    void InitBackGround()
    {
        //强制关闭界面显示，防止后续获取屏幕纹理错误
        visible = false;
        _crtDrawBg = Core.inst.StartCoroutine(AsyncCaptureScreens2Bg());
    }

    public IEnumerator AsyncCaptureScreens2Bg()
    {
        // Waiting for the end of the frame lets one frame render with the window hidden, so the
        // screenshot shows only what lies beneath it.
        yield return new WaitForEndOfFrame();

        // The capture of an earlier showing is destroyed before the new one takes its place.
        Object.Destroy(_texBg);
        _texBg = ScreenCapture.CaptureScreenshotAsTexture();
        _uiPanel.imgLobbyBack.texture = new NTexture(_texBg);

        visible = true;

        // The render tick starts only after the capture finishes, so the game begins with the
        // background already in place.
        AttackStart();
    }

    void AttackStart()
    {
        UIStacker.OcclusionFullWinUpdate(false);

        SoundCache.Play(SoundCache.feed_begin);

        // Removing before adding keeps a single subscription even when a later showing runs
        // AttackStart again.
        GrowthManager.calleeRenderTicker -= OnRenderUpdate;
        GrowthManager.calleeRenderTicker += OnRenderUpdate;
    }

    void OnCloseClick(EventContext context)
    {
        Close();
    }
    //==========Focus=========
    void OnRenderUpdate()
    {
        _uiPanel.comNails.rotation = _uiPanel.comRwdWheel.rotation;

        OnUpdateBagPos();
        OnProcessMove();

        ProcessHit();

        //drop bags
        UIBagDropCom.OnProcessMove(Time.smoothDeltaTime);
    }

    void OnUpdateBagPos()
    {
        var lstPos = UINailWheelCom.inst.lstNailPos;
        Vector2 v;
        for (int i = 0; i < _lstBag.Length; i++)
        {
            //nail未旋转时根据nailwheel参考定位
            if (_lstBag[i].visible)
            {
                // lstPos[i] is local to the wheel; converting it through global space into panel
                // space keeps bag i on nail i as the wheel turns. lstPos needs at least twelve
                // entries.
                v = lstPos[i].xy;
                //按旋转量计算actor层相对查看层位置
                v = UIRwdWheelCom.inst.LocalToGlobal(v);
                v = _uiPanel.GlobalToLocal(v);

                _lstBag[i].xy = v;
            }
        }

        // Hidden bags sort to the front, equal among themselves, and visible bags sort by ascending
        // y, so lower bags are drawn over higher ones.
        System.Array.Sort(_lstBagSort, (bag1, bag2) =>
        {
            if (!bag1.visible)
            {
                return bag2.visible ? -1 : 0;
            }
            if (!bag2.visible)
            {
                return 1;
            }

            return bag1.y.CompareTo(bag2.y);
        });

        var idx = _uiPanel.numChildren - _lstBagSort.Length - 1;
        for (int i = 0; i < _lstBagSort.Length; i++)
        {
            if (_lstBagSort[i].visible)
            {
                _uiPanel.SetChildIndex(_lstBagSort[i], idx);
            }

            idx++;
        }

        _uiPanel.SetChildIndex(_uiPanel.comNails, _uiPanel.numChildren - 1);

    }

    void OnProcessMove()
    {
        foreach (var item in _lstDragger)
        {
            if (item.isMoving)
            {
                item.ProcessMove(Time.smoothDeltaTime);
            }
        }
    }

    void OnLuncherReqloadBullet()
    {
        var dragger = UIDraggerCom.CreateInstance();
        var v = _uiPanel.comLuncher.FetchLuncherPos();
        // Each shot resets UIBagDropCom.yEnd to the launcher's current y.
        UIBagDropCom.yEnd = v.y;
        dragger.xy = v;

        _uiPanel.AddChild(dragger);

        _lstDragger.Add(dragger);

        dragger.OnFire();
        _uiPanel.comLuncher.tlFire.Play();

        UIDraggerItemCom.inst.UseBombOnce();
    }

    void ProcessHit()
    {
        bool hit;
        for (int i = 0; i < _lstDragger.Count; i++)
        {
            if (_lstDragger[i].isMoving)
            {
                hit = false;

                // The dragger position is converted to global space once, and that same point is
                // tested against every visible bag and against the wheel.
                var p = _uiPanel.LocalToGlobal(_lstDragger[i].xy);

                for (int j = 0; j < _lstBag.Length; j++)
                {
                    // The loop does not stop at the first hit, so CheckHit runs on every visible
                    // bag; hit only records whether any of them returned true.
                    if (_lstBag[j].visible && _lstBag[j].CheckHit(p))
                    {
                        hit = true;
                    }
                }

                if (hit)
                {
                    // The dragger's state switches to 1 on a bag hit and is never set back to 0
                    // here.
                    _lstDragger[i].ctrlState.selectedIndex = 1;
                }

                // The wheel check runs for every moving dragger, whether or not it hit a bag.
                _uiPanel.comRwdWheel.CheckDraggerHit(_lstDragger[i], p);
            }
        }
    }
}
