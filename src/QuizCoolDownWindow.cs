/*
 * Shows a centred modal countdown to GameModel.instHack.quizEndUtc. It reads the remaining seconds
 * once when opened, then counts a local copy down on GrowthManager's per-second tick instead of
 * reading the clock again; Dispose unhooks that tick.
 */
using FairyGUI;
using UI.Lobby;

/// <summary>
/// The time left until the next quiz, counted down each second as the quiz button does.
/// </summary>
public class QuizCoolDownWindow : WindowExtend
{
    uint _timeLeft;
    UIQuizCoolDownFrame _uiPanel;

    public QuizCoolDownWindow()
    {
        useModal = true;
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
        GrowthManager.calleeSecTicker -= OnSecTicker;
        _uiPanel = null;
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _uiPanel = contentPane as UIQuizCoolDownFrame;

        // The subtraction is unsigned, so it is done only while the end is still ahead; once the
        // end has passed, _timeLeft stays 0.
        if (GameModel.instHack.quizEndUtc > TimeUtils.UtcSecond)
        {
            _timeLeft = GameModel.instHack.quizEndUtc - TimeUtils.UtcSecond;
        }
        UpdateTimeLeft();

        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        GrowthManager.calleeSecTicker += OnSecTicker;
    }

    void OnSecTicker()
    {
        // Holds at 0 rather than letting the uint wrap round to its maximum.
        if (_timeLeft > 0)
        {
            _timeLeft--;
        }
        UpdateTimeLeft();
    }

    void UpdateTimeLeft()
    {
        _uiPanel.lblTimeLeft.text = TimeTool.FormatSecondToBestFit(_timeLeft, GameText.TIPS_72);
    }

    void OnCloseClick(EventContext context)
    {
        Close();
    }
}
