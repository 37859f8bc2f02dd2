/*
 * Runs one quiz round. InitModel draws the questions and InitView binds the four option items and
 * shows the first. Each option click marks and counts the answer, then schedules OnNextQuiz one
 * second later through Timers. After the last question the window closes and either opens the
 * reward window with the right count or flashes a tip.
 */
using System.Collections.Generic;
using FairyGUI;
using UI.Lobby;

/// <summary>
/// The quiz: opening it joins (the quiz button counts down an hour), then one question per
/// QUIZ_RWD_MULTI entry is put on the board. The right answers lead to QUIZ_RWD; leaving early
/// asks first and pays nothing.
/// </summary>
public class QuizGoingWindow : WindowExtend
{
    private UIQuizGoingFrame _uiPanel;
    private UIQuizOptionItem[] _arrOpt;
    private List<QuizInfo> _lstQuiz = new List<QuizInfo>();
    private int _idx;
    private int _cntRight;
    private bool _answered;

    public QuizGoingWindow()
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
        // Drops a pending OnNextQuiz, so closing during the one-second pause cannot advance a
        // disposed window.
        Timers.inst.Remove(OnNextQuiz);
        _uiPanel = null;
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _uiPanel = contentPane as UIQuizGoingFrame;

        InitModel();
        InitView();
        InitControl();

        GameModel.instHack.OnQuizJoinNow();
        QuizUtil.OnJoinQuizOnce();
    }

    void InitModel()
    {
        QuizInfoSet.Init();
        // Distinct questions, one for each reward step.
        var lstId = QuizInfoSet.FetchAllId();
        for (int i = 0; i < GlobalDef.QUIZ_RWD_MULTI.Length; i++)
        {
            // Removing each pick from lstId keeps the questions distinct, so QuizInfoSet needs at
            // least as many ids as QUIZ_RWD_MULTI has entries.
            int n = UnityEngine.Random.Range(0, lstId.Count);
            _lstQuiz.Add(QuizInfoSet.FetchInfo(lstId[n]));
            lstId.RemoveAt(n);
        }
    }

    void InitView()
    {
        var board = _uiPanel.comBoard;
        _arrOpt = new[] { board.opt1, board.opt2, board.opt3, board.opt4 };
        for (int i = 0; i < _arrOpt.Length; i++)
        {
            // Options 1..4 are QUIZ_OP.OPTION_1..4.
            _arrOpt[i].lblOption.text = GameText.DIALOG_OP[i + 1];
        }
        _uiPanel.comQuitAsk.lblTips.text = GameText.QUIZ_2;
        ShowQuiz();
    }

    void InitControl()
    {
        foreach (var opt in _arrOpt)
        {
            opt.onClick.Add(OnOptionClick);
        }
        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        _uiPanel.comQuitAsk.btnCancel.onClick.Add(OnQuitCancelClick);
        _uiPanel.comQuitAsk.btnConfirm.onClick.Add(OnQuitConfirmClick);
    }

    void ShowQuiz()
    {
        // Re-arms the click guard for the new question and clears every option back to state 0
        // (unmarked).
        _answered = false;
        _uiPanel.comBoard.lblIndex.text = string.Format(GameText.QUIZ_1, _idx + 1, _lstQuiz.Count);
        _uiPanel.comBoard.lblQuiz.text = _lstQuiz[_idx].quiz;
        foreach (var opt in _arrOpt)
        {
            opt.ctrlState.selectedIndex = 0;
        }
    }

    void OnOptionClick(EventContext context)
    {
        // Only the first click on a question counts; later clicks are ignored until OnNextQuiz
        // shows the next one.
        if (_answered)
        {
            return;
        }
        _answered = true;

        var info = _lstQuiz[_idx];
        var opt = (UIQuizOptionItem)context.sender;
        // The item's array position plus one is compared with the QUIZ_OP value; for example, opt3
        // at index 2 matches OPTION_3.
        if ((QUIZ_OP)(System.Array.IndexOf(_arrOpt, opt) + 1) == info.option)
        {
            _cntRight++;
        }
        else
        {
            // A wrong pick gets state 2, and the correct option always gets state 1 below, so a
            // miss shows both marks.
            opt.ctrlState.selectedIndex = 2;
        }
        _arrOpt[(int)info.option - 1].ctrlState.selectedIndex = 1;

        // The marks stay a moment before the next question.
        Timers.inst.Add(1f, 1, OnNextQuiz);
    }

    void OnNextQuiz(object param)
    {
        _idx++;
        if (_idx < _lstQuiz.Count)
        {
            ShowQuiz();
            return;
        }

        // Closes before opening QUIZ_RWD. The count passed is at least 1, which QuizRwdWindow
        // relies on when it indexes QUIZ_RWD_MULTI[cntRight - 1].
        Close();
        if (_cntRight > 0)
        {
            WindowManager.Open(WindowId.QUIZ_RWD, _cntRight);
        }
        else
        {
            WinTool.FlashTip(GameText.QUIZ_3);
        }
    }

    void OnCloseClick(EventContext context)
    {
        _uiPanel.comQuitAsk.visible = true;
    }

    void OnQuitCancelClick(EventContext context)
    {
        _uiPanel.comQuitAsk.visible = false;
    }

    void OnQuitConfirmClick(EventContext context)
    {
        Close();
    }
}
