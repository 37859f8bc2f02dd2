/*
 * Plays the reputation effect shown during an IPO. A centered window shows the gained amount and a
 * counter that runs up to the current reputation. It can then fly to a given point and show the
 * profit rate. The opener must set the static lastRptCache first, since OnInit shows it as the
 * starting value. Other code reaches the open window through the static inst to call PlayRun and
 * PlayLvUp.
 */
using System.Numerics;
using DG.Tweening;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class IPORunEftWindow : WindowExtend
{
    /// <summary>
    /// Reputation value shown before the run starts. IpoAskWindow sets it just before this window
    /// opens.
    /// </summary>
    public static BigInteger lastRptCache;
    public int _playCnt;
    public int durRun;
    private BigInteger _delta;
    private UIIPOReputationRunEft _uiPanel;
    
    public static IPORunEftWindow inst { get; private set; }


    public IPORunEftWindow(BigInteger nextAppendValue)
    {
        useModal = true;
        modalAlpha = 0;
        fitType = FitScreen.Center;
        fadeInType = FadeInType.ScaleIn;
        fadeInEase = FairyGUI.EaseType.BackOut;
        fadeInDuration = 0.2f;
        fadeOutType = FadeOutType.None;

        // The most recently constructed window; Dispose clears it.
        inst = this;
        
        _delta = nextAppendValue;
    }

    public override void Dispose()
    {
        _uiPanel = null;
        
        base.Dispose();
        
        inst = null;
    }
    

    protected override void OnInit()
    {
        base.OnInit();
        
        _uiPanel = this.contentPane as UIIPOReputationRunEft;

        _uiPanel.lblDelta.text = "+" + BigNumberUtil.Int2Str(_delta, false, 5);

        _uiPanel.lblCoin.text = "*" + BigNumberUtil.Int2Str(lastRptCache, false, 5);

        _uiPanel.ctrlState.selectedIndex = 0;
    }





    public void PlayRun()
    {
        _uiPanel.ctrlState.selectedIndex = 1;
        _uiPanel.tlRun.Play(RunNumber);
    }

    /// <summary>
    /// Tweens durRun from 100 to 0 with an ease-in curve, redrawing the counter on each update.
    /// </summary>
    private void RunNumber()
    {
        durRun = 100;

        DOTween.To(()=> durRun, upPos=>durRun=upPos, 0, UIAnmCfg.GROWTH_ITEM_FADE_DUR).SetEase(Ease.InQuad).OnUpdate(OnPlayCntUpdate);

    }

    /// <summary>
    /// Shows the current reputation minus the part of _delta still left. For example, reputation
    /// 1000, delta 200 and durRun 50 give 1000 - 200*50/100 = 900; at durRun 0 it shows 1000.
    /// BigInteger division truncates, so small deltas move in whole steps.
    /// </summary>
    private void OnPlayCntUpdate()
    {
        var runValue = GameModel.instHack.bIpoReputation - _delta * (BigInteger)durRun / (BigInteger)100;
        _uiPanel.lblCoin.text = "*" +BigNumberUtil.Int2Str(runValue, false, 5);
    }



    /// <summary>
    /// posEnd is in stage coordinates. It is converted into panel space for the lblEndPos keyframe,
    /// and callEnd runs after the flight and the switch to state 2.
    /// </summary>
    public void PlayLvUp(UnityEngine.Vector2 posEnd, PlayCompleteCallback callEnd)
    {
        posEnd = _uiPanel.GlobalToLocal(posEnd);
        
        _uiPanel.tlFly2Bottom.SetValue("lblEndPos", posEnd.x, posEnd.y);
        _uiPanel.tlFly2Bottom.Play(() =>
        {
            OnFly2End();
            callEnd();
        });
    }

    private void OnFly2End()
    {
        _uiPanel.lblAllProfit.text =
            string.Format(GameText.TIPS_90, BigNumberUtil.Int2Str(GlobalDef.rateReputationProfit, false, 5));
        _uiPanel.ctrlState.selectedIndex = 2;
    }
}
