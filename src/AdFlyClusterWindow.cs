/*
 * A full-screen tap mini-game. When the window is shown, it captures the screen as a blurred
 * backdrop, fades it in and runs a three-second countdown. A DOTween tween then raises a counter
 * from 1 to totalCnt, and every step of that counter launches one pooled UIAdWingman across the
 * screen. On each frame, touch positions are converted to FairyGUI coordinates and checked against
 * every flying wingman, and wingmen report back through OnWingManEnd, which counts hits and
 * returns them to the pool. The round ends when the per-second countdown reaches zero or, with
 * isCnt4End, when as many wingmen have finished as totalCnt, and the reward window then opens with
 * the hit count.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class AdFlyClusterWindow : WindowExtend, IOcclusionFullWin
{
    /// <summary>
    /// Seconds left in timed mode, counted down by OnSecTicker.
    /// </summary>
    int _timeLeft = 0;
    int _cntHit = 0;
    int _cntFlyed = 0;
    int _cntCompleted = 0;
    
    /// <summary>
    /// Counter driven by _tlAtk. OnAtkUpdate compares it with _cntFlyed to decide how many wingmen
    /// to launch.
    /// </summary>
    public int _cntHelp = 0; // tween obj

    /// <summary>
    /// Shared buffer that FetchCurTouchPos clears and refills on each call instead of allocating a
    /// new list.
    /// </summary>
    static List<Vector2> _lstCurTouchPosInFGUI = new List<Vector2>();

    UIAdFlyClusterFrame _uiPanel;

    bool _isOnBreak = false;

    Tweener _tlAtk;

    /// <summary>
    /// Wingmen in flight. CycleWingMan moves them into _lstCached, FetchWingMan takes them back
    /// out, and ReleaseView disposes both lists.
    /// </summary>
    List<UIAdWingman> _lstOnAttack = new List<UIAdWingman>();
    List<UIAdWingman> _lstCached = new List<UIAdWingman>();
    int _cntCreate = 0;

    BlurFilter _filterShadow;

    private Coroutine _crtDrawBg;

    public AdFlyClusterWindow()
    {
        useModal = true;
        modalAlpha = 0f;
        closeWhenEscape = true;
        fitType = FitScreen.FullScreen;
        fadeInType = FadeInType.None;
        fadeInDuration = 0.3f;
        fadeOutType = FadeOutType.AlphaOut;
        fadeOutEase = EaseType.Linear;
        fadeOutDuration = 0.3f;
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
        _uiPanel = contentPane as UIAdFlyClusterFrame;
        InitView();
        InitControl();
    }

    protected override void OnShown()
    {
        base.OnShown();

        // The capture starts on every show, not only on the first init.
        InitBackGround();
    }


    void OnDelayInitBg(object param)
    {
        InitBackGround();
    }

    void InitView()
    {
        _uiPanel.ctrlCoutoutScreen.selectedIndex = ScreenAdaptUtil.IsAS ? 1 : 0;

        //防止拷背景图减层
        _filterShadow = new BlurFilter();
        _filterShadow.blurSize = 0.08002f;
        _uiPanel.imgLobbyBack.filter = _filterShadow;
    }

    void ReleaseView()
    {
        foreach (var item in _lstCached)
        {
            item.Dispose();
        }

        foreach (var item in _lstOnAttack)
        {
            item.Dispose();
        }
    }

    void InitControl()
    {
        Input.multiTouchEnabled = true;

        GameInit.inst.calleeMonoUpdate += ProcessHit;
    }

    void ReleaseControl()
    {
        if (_tlAtk != null)
        {
            _tlAtk.Kill();
        }

        GameInit.inst.calleeMonoUpdate -= ProcessHit;

        // Stops the capture coroutine if the window goes away before it resumes, because after the
        // yield it writes to _uiPanel, which Dispose sets to null.
        Core.inst.StopCoroutine(_crtDrawBg);
        _crtDrawBg = null;

        Timers.inst.Remove(OnAttack);
        Timers.inst.Remove(OnDelayInitBg);
        GrowthManager.calleeSecTicker -= OnSecTicker;
        // Turns multi-touch back off after InitControl enabled it for this window.
        Input.multiTouchEnabled = false;
    }

    void InitBackGround()
    {
        _uiPanel.ctrlState.selectedIndex = 0;
        _crtDrawBg = Core.inst.StartCoroutine(AsyncCaptureScreens2Bg());
    }

    public IEnumerator AsyncCaptureScreens2Bg()
    {
        // ScreenCapture.CaptureScreenshotAsTexture needs a fully rendered frame, so the capture
        // waits until the end of the frame.
        yield return new WaitForEndOfFrame();
        Texture2D tx = ScreenCapture.CaptureScreenshotAsTexture();
        _uiPanel.imgLobbyBack.texture = new NTexture(tx);
        // The countdown begins only after the backdrop fade-in timeline has finished.
        _uiPanel.tlBgFadeIn.Play(1, 0, AttackCountDown);

        SoundCache.InitCluster();
    }

    void AttackCountDown()
    {
        UIStacker.OcclusionFullWinUpdate(false);
        SoundCache.PlayUIBg(SoundCache.cluster_begin);

        _uiPanel.ctrlState.selectedIndex = 1;
        _uiPanel.tlCountDown.Play();
        // One-shot timer: OnAttack runs once, 3 seconds after the countdown animation starts.
        Timers.inst.Add(3f, 1, OnAttack);
    }

    void OnAttack(object param)
    {
        _cntCompleted = 0;
        _cntFlyed = 0;
        _cntHit = 0;
        // The counter starts at 1 while _cntFlyed is 0, so the first tween update launches one
        // wingman. With totalCnt 200, the counter climbs to 200 and exactly 200 wingmen are
        // launched, the same number CheckEnd waits for.
        _cntHelp = 1;
        _timeLeft = FlyClusterCfg.secTotalActive;

        // Page 3 is for count mode and page 2 for timed mode.
        _uiPanel.ctrlState.selectedIndex = FlyClusterCfg.isCnt4End ? 3 : 2;

        _tlAtk = DOTween.To(
                () => { return _cntHelp; },
                value => { _cntHelp = value; },
                FlyClusterCfg.totalCnt,
                FlyClusterCfg.durAllAtk
            ).SetEase(FlyClusterCfg.easeTotal)
            .OnUpdate(OnAtkUpdate);

        if (!FlyClusterCfg.isCnt4End)
        {
            // Adds one second and ticks immediately, so the label shows the full time at once: 30
            // becomes 31, and the tick brings it back to 30. Removing the handler before adding it
            // keeps the ticker from being subscribed twice.
            _timeLeft += 1;
            OnSecTicker();
            GrowthManager.calleeSecTicker -= OnSecTicker;
            GrowthManager.calleeSecTicker += OnSecTicker;
        }
    }

    /// <summary>
    /// Runs once per second. Above 5 it updates the label; at exactly 5 it plays the last-five
    /// timeline; from 4 to 1 it does nothing; at 0 it stops the round; below 0 it unsubscribes
    /// itself.
    /// </summary>
    void OnSecTicker()
    {
        _timeLeft--;

        if (_timeLeft > 5)
        {
            _uiPanel.lblTimeLeft.text = _timeLeft.ToString();
            return;
        }

        if (_timeLeft == 5)
        {
            _uiPanel.tlLast5.Play();
            return;
        }

        if (_timeLeft == 0)
        {
            // From here on OneAttack makes each newly launched wingman untouchable.
            _isOnBreak = true;
            OnDelayStopAttack();
            return;
        }

        if (_timeLeft < 0)
        {
            //防止出错
            GrowthManager.calleeSecTicker -= OnSecTicker;
        }
    }

    /// <summary>
    /// Launches as many wingmen as the counter has risen since the last update. If it jumps from 10
    /// to 13, three are launched. Because easeTotal is InSine, early updates often add nothing and
    /// later updates add several.
    /// </summary>
    void OnAtkUpdate()
    {
        int cnt = _cntHelp - _cntFlyed;
        _cntFlyed = _cntHelp;

        if (cnt == 0)
        {
            return;
        }

        for (int i = 0; i < cnt; i++)
        {
            OneAttack();
        }
    }

    void OneAttack()
    {
        var atk = FetchWingMan();

        // Inserts each wingman below the panel's top six children, so those children stay drawn
        // above it.
        int toInsert = _uiPanel.numChildren - 6;
        _uiPanel.AddChildAt(atk, toInsert);

        FLY_DIRECTION dir = FlyClusterCfg.RandomDir();
        // Uses the window's own size as the area in which the start position is chosen.
        Vector2 startPos = FlyClusterCfg.RandomPos(size, dir);

        if (_isOnBreak)
        {
            atk.touchable = false;
        }

        atk.Attack(
            startPos,
            dir,
            OnWingManEnd,
            FlyClusterCfg.RandomDur(),
            FlyClusterCfg.randomOffset,
            FlyClusterCfg.RandomEase()
        );

        _lstOnAttack.Add(atk);
    }

    /// <summary>
    /// Runs when a wingman finishes. In timed mode the ticker ends the round, so the completed
    /// count matters only when isCnt4End is set.
    /// </summary>
    void OnWingManEnd(bool isHit, UIAdWingman atk)
    {
        if (isHit)
        {
            _cntHit++;
        }

        _cntCompleted++;

        CycleWingMan(atk);

        if (FlyClusterCfg.isCnt4End)
        {
            CheckEnd();
        }
    }

    void CheckEnd()
    {
        if (_cntCompleted < FlyClusterCfg.totalCnt)
        {
            return;
        }

        End();
    }

    void End()
    {
        // The reward window receives the number of wingmen that were hit.
        WindowManager.Open(WindowId.AD_FLY_CLUSTER_RWD, _cntHit);
        Close();
    }

    void OnDelayStopAttack()
    {
        if (_tlAtk != null)
        {
            _tlAtk.Kill();
        }

        OnBreakingAttack();

        _uiPanel.ctrlState.selectedIndex = 4;
        // Switches to page 4 and opens the reward window only when the out timeline has finished.
        _uiPanel.tlOut.Play(End);
    }

    void OnBreakingAttack()
    {
        // Calls Break on every wingman still in flight. They stay in _lstOnAttack until each one
        // reports through OnWingManEnd.
        foreach (var item in _lstOnAttack)
        {
            item.Break();
        }
    }

    /// <summary>
    /// Takes the first pooled wingman if one exists and creates a new one otherwise. _cntCreate
    /// counts only the newly created ones.
    /// </summary>
    UIAdWingman FetchWingMan()
    {
        UIAdWingman res;
        if (_lstCached.Count > 0)
        {
            res = _lstCached[0];
            _lstCached.Remove(res);
        }
        else
        {
            _cntCreate++;
            res = UIAdWingman.CreateInstance();
        }

        return res;
    }

    void CycleWingMan(UIAdWingman item)
    {
        _lstOnAttack.Remove(item);
        _lstCached.Add(item);
    }

    static List<Vector2> FetchCurTouchPos()
    {
        _lstCurTouchPosInFGUI.Clear();

        Vector2 pos;
        foreach (var item in Input.touches)
        {
            pos = item.position;
            // Unity measures touch y from the bottom and FairyGUI from the top, so y is flipped.
            // On a screen 1920 high, a touch at y 100 becomes 1820.
            pos.y = Screen.height - pos.y;

            _lstCurTouchPosInFGUI.Add(pos);
        }

        return _lstCurTouchPosInFGUI;
    }

    void ProcessHit()
    {
        FetchCurTouchPos();

        int cnt = _lstOnAttack.Count;

        if (_lstCurTouchPosInFGUI == null || cnt == 0 || _lstCurTouchPosInFGUI.Count == 0)
        {
            return;
        }

        // Walking backwards keeps the remaining indices valid if a hit removes a wingman from
        // _lstOnAttack during the loop.
        for (int i = cnt - 1; i >= 0; i--)
        {
            _lstOnAttack[i].CheckHit(_lstCurTouchPosInFGUI);
        }
    }
}
