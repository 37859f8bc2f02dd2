/*
 * Works out the reward once, in the constructor, as current per-second output times the multiplier
 * for the number of right answers. It shows that amount and adds it as coin when either button
 * closes the window.
 */
using System.Numerics;
using FairyGUI;
using UI.Lobby;

/// <summary>
/// Pays the quiz: n right answers give GlobalDef.QUIZ_RWD_MULTI[n-1] seconds of output.
/// </summary>
public class QuizRwdWindow : WindowExtend
{
    private BigInteger _bRwdCoin;
    private UIQuizRwdFrame _uiPanel;

    public QuizRwdWindow(int cntRight)
    {
        useModal = true;
        fitType = FitScreen.Center;
        fadeInType = FadeInType.ScaleIn;
        fadeInEase = EaseType.BackOut;
        fadeInDuration = 0.3f;
        fadeOutType = FadeOutType.ScaleOut;
        fadeOutEase = EaseType.BackIn;
        fadeOutDuration = 0.3f;

        // cntRight must be between 1 and QUIZ_RWD_MULTI.Length; for example, 3 right answers use
        // the third multiplier.
        _bRwdCoin = DevourerUtil.CalCurOutputsInSec() * GlobalDef.QUIZ_RWD_MULTI[cntRight - 1];
    }

    public override void Dispose()
    {
        _uiPanel = null;
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _uiPanel = contentPane as UIQuizRwdFrame;

        _uiPanel.lblRwdValue.text = BigNumberUtil.Int2Str(_bRwdCoin);
        // Either button takes the reward.
        _uiPanel.btnClose.onClick.Add(OnConfirmClick);
        _uiPanel.btnConfirm.onClick.Add(OnConfirmClick);
    }

    void OnConfirmClick(EventContext context)
    {
        GameModel.inst.AddCoin(_bRwdCoin);
        Close();
    }
}
