/*
 * Runs a timed feeding round in a full-screen window. When the window is shown, it captures the
 * screen into a blurred backdrop, plays a fade-in, counts down three seconds, and then runs a
 * round of FeedCfg.secTotalActive seconds. During the round, a per-second ticker counts the time
 * down and changes the food type, and a per-frame ticker moves the diner back and forth. Each
 * launcher's reload request takes a food item from a pool, and OnFoodEnd adds any hits and returns
 * the item to the pool. At zero the round stops, an exit animation plays, and End opens the reward
 * window with the hit total.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class FeedChallengeWindow : WindowExtend, IOcclusionFullWin
{
    private UIFeedChallengeFrame _uiPanel;
    private Tweener _tlAtk;
    private BlurFilter _filterShadow;
    private Coroutine _crtDrawBg;
    private Texture2D _texBg;

    /// <summary>
    /// Seconds left in the round, counted down by OnSecTicker.
    /// </summary>
    private int _timeLeft;
    private int _cntHit;
    private int _cntFlyed;
    private int _cntCompleted;
    public int _cntHelp;
    private int _cntCreate;
    private float _durMoveInSec;
    private int _faceLeft;
    private bool _isOnBreak;

    /// <summary>
    /// Items on screen; FetchFoodItem takes from _lstCached and CycleFood moves finished items back
    /// into it.
    /// </summary>
    private List<UIFoodItem> _lstOnAttack = new List<UIFoodItem>();
    private List<UIFoodItem> _lstCached = new List<UIFoodItem>();

    public FeedChallengeWindow()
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
    }

    /// <summary>
    /// Unhooks the tickers, timers and coroutine before the panel reference is dropped, then clears
    /// the full-screen occlusion flag and restores the UI background sound.
    /// </summary>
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

        _uiPanel = contentPane as UIFeedChallengeFrame;
        InitView();
        InitControl();

        SoundCache.InitFeedChallenge();
    }

    protected override void OnShown()
    {
        base.OnShown();

        // Every showing starts over from state 0 with a fresh screen capture.
        InitBackGround();
    }

    private void OnDelayInitBg(object param)
    {
        InitBackGround();
    }

    private void InitView()
    {
        _uiPanel.ctrlCoutoutScreen.selectedIndex = ScreenAdaptUtil.IsAS ? 1 : 0;

        // The blur filter on imgLobbyBack turns the captured screenshot into a blurred backdrop.
        _filterShadow = new BlurFilter();
        _filterShadow.blurSize = 0.08002f;
        _uiPanel.imgLobbyBack.filter = _filterShadow;
    }

    private void ReleaseView()
    {
        // Frees the last capture and the food items in both the idle pool and the in-flight list.
        Object.Destroy(_texBg);

        foreach (var item in _lstCached)
        {
            item.Dispose();
        }

        foreach (var item in _lstOnAttack)
        {
            item.Dispose();
        }
    }

    private void InitControl()
    {
    }

    private void ReleaseControl()
    {
        // Undoes what OnAttack and InitBackGround set up, so no tween, timer, coroutine or ticker
        // calls into this window after disposal.
        if (_tlAtk != null)
        {
            _tlAtk.Kill();
        }

        Core.inst.StopCoroutine(_crtDrawBg);
        _crtDrawBg = null;

        Timers.inst.Remove(OnAttack);
        Timers.inst.Remove(OnDelayInitBg);

        GrowthManager.calleeSecTicker -= OnSecTicker;
        GrowthManager.calleeRenderTicker -= OnProcessMove;
    }

    private void InitBackGround()
    {
        _uiPanel.ctrlState.selectedIndex = 0;

        _crtDrawBg = Core.inst.StartCoroutine(AsyncCaptureScreens2Bg());
    }

    public IEnumerator AsyncCaptureScreens2Bg()
    {
        // CaptureScreenshotAsTexture needs the frame's rendering to be complete, so the capture
        // waits for the end of the frame.
        yield return new WaitForEndOfFrame();
        // The capture of an earlier showing is destroyed before the new one takes its place.
        Object.Destroy(_texBg);
        _texBg = ScreenCapture.CaptureScreenshotAsTexture();
        _uiPanel.imgLobbyBack.texture = new NTexture(_texBg);
        // Plays the fade-in once with no delay, and the countdown starts only when it completes.
        _uiPanel.tlBgFadeIn.Play(1, 0, new PlayCompleteCallback(AttackCountDown));
    }

    private void AttackCountDown()
    {
        UIStacker.OcclusionFullWinUpdate(false);
        SoundCache.Play(SoundCache.feed_begin);
        _uiPanel.ctrlState.selectedIndex = 1;
        _uiPanel.tlCountDown.Play();
        _uiPanel.comDiner.InitOutLook();
        // Fires OnAttack a single time, three seconds later.
        Timers.inst.Add(3, 1, OnAttack);
    }

    private void OnAttack(object param)
    {
        SoundCache.PlayUIBg(SoundCache.feed_going);
        _cntCompleted = 0;
        _cntFlyed = 0;
        _cntHit = 0;
        _cntHelp = 1;
        _timeLeft = FeedCfg.secTotalActive;

        _uiPanel.ctrlState.selectedIndex = 2;
        _durMoveInSec = FeedCfg.secTotalActive;
        _faceLeft = 1;

        UIFoodItem._type = FOOD_TYPE.TYPE_0;
        // With secTotalActive at 30, _timeLeft becomes 31, and the OnSecTicker call below brings
        // it back to 30 and shows "30" at once instead of a second later.
        _timeLeft++;
        OnSecTicker();
        // Removing before adding keeps only one subscription if OnAttack runs again.
        GrowthManager.calleeSecTicker -= OnSecTicker;
        GrowthManager.calleeSecTicker += OnSecTicker;

        GrowthManager.calleeRenderTicker -= OnProcessMove;
        GrowthManager.calleeRenderTicker += OnProcessMove;

        // Each launcher asks for a bullet through reqReload, which OnLuncherReqloadBullet answers
        // from the pool.
        _uiPanel.comLuncher0.touchable = true;
        _uiPanel.comLuncher1.touchable = true;
        _uiPanel.comLuncher2.touchable = true;
        _uiPanel.comLuncher0.reqReload += OnLuncherReqloadBullet;
        _uiPanel.comLuncher1.reqReload += OnLuncherReqloadBullet;
        _uiPanel.comLuncher2.reqReload += OnLuncherReqloadBullet;

        // Moves the diner once right away, before the first render tick.
        OnProcessMove();
    }

    private void OnSecTicker()
    {
        _timeLeft--;

        // Both checks run, so below 10 the type ends as TYPE_2, from 19 down to 10 it is TYPE_1,
        // and above that it stays TYPE_0.
        if (_timeLeft < 20)
        {
            UIFoodItem._type = FOOD_TYPE.TYPE_1;
        }

        if (_timeLeft < 10)
        {
            UIFoodItem._type = FOOD_TYPE.TYPE_2;
        }

        // From 30 down to 6 the label shows the count; at 5 tlLast5 plays and the label keeps "6";
        // 4 to 1 change nothing; at 0 the round stops; at -1 the ticker unsubscribes.
        if (_timeLeft > 5)
        {
            _uiPanel.lblTimeLeft.text = _timeLeft.ToString();
        }
        else if (_timeLeft == 5)
        {
            _uiPanel.tlLast5.Play();
        }
        else if (_timeLeft == 0)
        {
            _isOnBreak = true;
            OnDelayStopAttack();
        }
        else if (_timeLeft < 0)
        {
            GrowthManager.calleeSecTicker -= OnSecTicker;
        }
    }

    /// <summary>
    /// Takes a pooled or new item, hooks OnFoodEnd as its end callback, adds it to the panel, hands
    /// it to the launcher and tracks it as in flight.
    /// </summary>
    private void OnLuncherReqloadBullet(UIFoodLuncher luncher)
    {
        UIFoodItem item = FetchFoodItem();
        item.Reload(OnFoodEnd);
        _uiPanel.AddChild(item);
        luncher.Reload(item);

        _lstOnAttack.Add(item);
    }

    /// <summary>
    /// isHit is true on a hit. Hit or miss, the item is hidden and returned to the pool.
    /// </summary>
    private void OnFoodEnd(bool isHit, UIFoodItem bullet)
    {
        if (isHit)
        {
            // Hits add bullet.cntOnHit, so one item can count for more than one hit in the total
            // sent to the reward window.
            _cntHit += bullet.cntOnHit;
            _uiPanel.comDiner.OnHit(bullet.cntOnHit);
        }

        _cntCompleted++;
        bullet.visible = false;
        CycleFood(bullet);
    }

    private void End()
    {
        WindowManager.Open(WindowId.FEED_CHALLENGE_RWD, _cntHit);
        Close();
    }

    private void OnDelayStopAttack()
    {
        if (_tlAtk != null)
        {
            _tlAtk.Kill();
        }

        OnBreakingAttack();
        _uiPanel.ctrlState.selectedIndex = 4;
        _uiPanel.tlOut.Play();
        _uiPanel.comDiner.ctrlState.selectedIndex = 1;
        // End runs after this fade-out, which plays once after a 2.5-second delay.
        _uiPanel.comDiner.comFat.tlFadeOut.Play(1, 2.5f, End);
    }

    private void OnBreakingAttack()
    {
        foreach (var item in _lstOnAttack)
        {
            item.Stop();
        }
    }

    private UIFoodItem FetchFoodItem()
    {
        UIFoodItem item;

        // Reuses the first idle item, or else creates one that takes no touch input and counts it
        // in _cntCreate; either way the item is made visible again, because OnFoodEnd hides items
        // before pooling them.
        if (_lstCached.Count > 0)
        {
            item = _lstCached[0];
            _lstCached.Remove(item);
        }
        else
        {
            _cntCreate++;
            item = UIFoodItem.CreateInstance();
            item.touchable = false;
        }

        item.visible = true;

        return item;
    }

    private void CycleFood(UIFoodItem item)
    {
        _lstOnAttack.Remove(item);
        _lstCached.Add(item);
    }

    private void OnProcessMove()
    {
        // OnAttack sets _durMoveInSec to the round length and each tick subtracts the frame time,
        // so the diner stops once that time has passed while the ticker stays subscribed.
        if (_durMoveInSec <= 0)
        {
            return;
        }

        float dt = Time.smoothDeltaTime;
        float meter = dt * FeedCfg.dinerSpeed;
        float futureX = _uiPanel.comDiner.x + _faceLeft * meter;

        // The diner bounces between x 50 and 550. With dinerSpeed 120 and dt 0.02 the step is 2.4:
        // at x 51 with _faceLeft -1, futureX is 48.6, so _faceLeft becomes 1 and x ends at 53.4.
        if (futureX < 50)
        {
            _faceLeft = 1;
        }
        else if (futureX > 550)
        {
            _faceLeft = -1;
        }

        _uiPanel.comDiner.x += _faceLeft * meter;
        _durMoveInSec -= dt;
    }
}

/// <summary>
/// Static tuning values for the feeding round; dinerSpeed is in x units per second and
/// secTotalActive is the round length in seconds.
/// </summary>
public class FeedCfg
{
    public static float dinerSpeed = 120;
    public static float bulletFlySec = 1;
    public static float luncherCd = 0.2f;
    public static int secTotalActive = 30;
}
