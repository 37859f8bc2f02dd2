/*
 * Computes a coin reward from the count given to the constructor and the current per-second
 * output. It animates a tonnage counter up to that count and pays out when the window closes. A
 * plain close pays the base reward, while a watched rewarded video pays four times as much. The
 * confirm button follows ad availability through AD_VIDEO_STATE_CHANGE messages, and Dispose
 * unsubscribes and stops the count tween.
 */
using FairyGUI;
using DG.Tweening;
using System.Collections.Generic;
using UI.Lobby;
using UI.Common;
using System.Numerics;

public class FeedChallengeRwdWindow : WindowExtend
{
    int _cntCorrect;
    BigInteger _bCrtRwd;

    const int AD_MULTI = 4;

    int _fatRun;
    private GTweener _tlFatRun;

    UIFeedChallengeRwdFrame _uiPanel;
    public FeedChallengeRwdWindow(int cntCorrect)
    {
        _cntCorrect = cntCorrect;

        useModal = true;

        closeWhenEscape = true;

        fitType = FitScreen.Center;

        fadeInType = FadeInType.ScaleIn;
        fadeInEase = EaseType.BackOut;
        fadeInDuration = 0.3f;

        fadeOutType = FadeOutType.ScaleOut;
        fadeOutEase = EaseType.BackIn;
        fadeOutDuration = 0.3f;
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

        _uiPanel = contentPane as UIFeedChallengeRwdFrame;

        InitModel();
        InitView();
        InitControl();

        // Calling this once on init sets the button to match current ad availability before any
        // message arrives; the handler ignores its argument, so null is passed.
        OnAdVideoStateChange(null);

        PlayFatResult();
    }

    private void InitModel()
    {
        // Up to 100, the reward is the per-second output times the count. Above 100 it is 100
        // seconds of output scaled by (1000 + 100 * min(count, 150) / 75) / 1000, using integer
        // division. A count of 120 gives 1160, or 116 seconds; 150 or more caps at 1200, or 120
        // seconds. Multiplying before dividing lets the BigInteger rounding down happen only once.
        if (_cntCorrect > 100)
        {
            var mulBonus = UnityEngine.Mathf.Min(_cntCorrect, 150);
            _bCrtRwd = DevourerUtil.CalCurOutputsInSec() * 100 * (1000 + 100 * mulBonus / 75) / 1000;
        }
        else
        {
            _bCrtRwd = DevourerUtil.CalCurOutputsInSec() * _cntCorrect;
        }

    }

    void InitView()
    {
        _uiPanel.lblCnt.text = _cntCorrect.ToString();
        _uiPanel.lblRwdValue.text = BigNumberUtil.Int2Str(_bCrtRwd);
        // The confirm button shows the ad amount, four times the base reward.
        _uiPanel.btnConfirm.text = BigNumberUtil.Int2Str(_bCrtRwd * AD_MULTI);
    }

    void InitControl()
    {
        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        _uiPanel.btnConfirm.onClick.Add(OnAdCrtClick);

        Message.AddListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);
    }

    void ReleaseControl()
    {
        _uiPanel.btnClose.onClick.Remove(OnCloseClick);

        Message.RemoveListener(MsgType.AD_VIDEO_STATE_CHANGE, OnAdVideoStateChange);

        if (_tlFatRun != null)
        {
            // Kill(false) stops the count where it is instead of jumping it to its end value.
            _tlFatRun.Kill(false);
        }
    }

    void OnAdVideoStateChange(object obj)
    {
        UpdateCrtAdState();
    }

    void OnAdCrtClick(EventContext context)
    {
        if (ADTrader.inst.IsAvaiable("scn_video_army"))
        {
            AnalysticsUtil.CollectEvent("video_dajun");
            ADTrader.inst.Show("scn_video_army", OnCrtAdClose);
        }
        else
        {
            UpdateCrtAdState();
        }
    }

    void OnCrtAdClose(bool canRwd)
    {
        // The ad is reloaded whatever the outcome; without a reward the window stays open and only
        // the button state is refreshed.
        ADTrader.inst.Load("scn_video_army");

        if (canRwd)
        {
            RwdAndClose(true);
        }
        else
        {
            UpdateCrtAdState();
        }
    }

    void OnCloseClick(EventContext context)
    {
        RwdAndClose(false);
    }

    void RwdAndClose(bool adRwd)
    {
        var multi = adRwd ? AD_MULTI : 1;

        UIAdCoinOutEftCom.FetchInst().Play(_uiPanel.LocalToGlobal(_uiPanel.gpOutputPos.xy), string.Format(GameText.TIPS_65, BigNumberUtil.Int2Str(_bCrtRwd * multi))
            , COIN_OUT_EFT_TYPE.NORMAL);
        GameModel.inst.AddCoin(_bCrtRwd * multi);
        Close();
    }

    void UpdateCrtAdState()
    {
        if (ADTrader.inst.IsAvaiable("scn_video_army"))
        {
            _uiPanel.btnConfirm.ctrlState.selectedIndex = 0;
            _uiPanel.btnConfirm.text = BigNumberUtil.Int2Str(_bCrtRwd * AD_MULTI);
        }
        else
        {
            _uiPanel.btnConfirm.ctrlState.selectedIndex = 1;
        }
    }

    void PlayFatResult()
    {
        _uiPanel.ctrlState.selectedIndex = 0;
        _uiPanel.comFat.tlFadeIn.Play(OnFatIn);
    }

    void OnFatIn()
    {
        _uiPanel.comBalence.tlBalence.Play(OnChangeSettle);
        _tlFatRun = GTween.To(0, _cntCorrect, 1.5f).OnUpdate(OnFatRun);
    }

    void OnChangeSettle()
    {
        _uiPanel.ctrlState.selectedIndex = 1;
    }

    void OnFatRun()
    {
        // The tweened value is cut to an int, and the tonnage shows a tenth of it. The reward
        // shown grows in proportion: a count of 120 at 60 shows half the reward. The zero check
        // avoids dividing by zero, and the reward for a count of zero is zero anyway.
        var fatRun = (int)_tlFatRun.value.x;
        _uiPanel.lblCnt.text = StringUtil.Format("吨位：{0}t", fatRun * 0.1f);

        var curRwd = _cntCorrect > 0 ? _bCrtRwd * fatRun / _cntCorrect : BigInteger.Zero;
        _uiPanel.lblRwdFat.text = StringUtil.Format("= {0}", BigNumberUtil.Int2Str(curRwd));
    }
}
