/*
 * Drives the quiz and settings windows through the shell's tap commands and the shared GameBoot
 * model, then checks labels, controller states, coins and times. The quiz helpers work as a chain:
 * ShowQuizButton makes the main window's quiz button visible, Quiz finds the table entry for the
 * question on the board, and Answer taps an option, checks the marks and waits for the board to
 * move on. Every test shares one running game in the "game" collection, so most tests begin by
 * closing every window, and some reset or start the quiz cooldown first.
 */
using System.Linq;
using System.Numerics;
using UI.Lobby;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 10: the quiz (answers, rewards, cooldown) and the settings window, from the main window's
/// buttons.
/// </summary>
[Collection("game")]
public class QuizTests
{
    /// <summary>
    /// The shared host; its Cmd takes shell commands such as "tap WINDOW.child.path".
    /// </summary>
    private readonly GameBoot _game;

    public QuizTests(GameBoot game)
    {
        _game = game;
    }

    private static UIQuizGoingFrame Going
    {
        // Indexes [0], so it throws unless a QUIZ_GOING window is open.
        get { return (UIQuizGoingFrame)WindowManager.GetWindows<QuizGoingWindow>(WindowId.QUIZ_GOING)[0].contentPane; }
    }

    // The button shows from the second business on.
    private static void ShowQuizButton()
    {
        GameBoot.CloseAll();
        // Business 2 is unlocked only when it is missing, so calling this from several tests
        // leaves an owned business untouched.
        if (!GameBoot.model.HasDevourer(2))
        {
            GameBoot.model.OnDevourerUnlock(2);
        }
        Assert.True(GameBoot.frame.btnQuiz.visible);
    }

    private static QuizInfo Quiz(string text)
    {
        // Scans every quiz id and takes the first entry whose text equals the label; First throws
        // when no entry matches.
        return QuizInfoSet.FetchAllId().Select(QuizInfoSet.FetchInfo).First(q => q.quiz == text);
    }

    // Taps the right or a wrong option of the question on the board and checks the marks.
    private void Answer(bool right)
    {
        var board = Going.comBoard;
        var info = Quiz(board.lblQuiz.text);
        // The wrong option is the next one, wrapping 4 to 1: a right option of 2 gives 3, and 4
        // gives 1, so it never equals the right one for options 1 to 4.
        int op = right ? (int)info.option : (int)info.option % 4 + 1;
        _game.Cmd("tap QUIZ_GOING.comBoard.opt" + op);
        var opts = new[] { board.opt1, board.opt2, board.opt3, board.opt4 };
        // A right tap shows state 1 and a wrong tap state 2, and the right option always shows 1,
        // so after a wrong tap both marks are visible.
        Assert.Equal(right ? 1 : 2, opts[op - 1].ctrlState.selectedIndex);
        Assert.Equal(1, opts[(int)info.option - 1].ctrlState.selectedIndex);
        // Just over a second lets the board advance or close after the fourth answer; the next
        // Answer reads the new label, so this wait must come first.
        Engine.Run(1.1f);
    }

    [Fact]
    public void QuizButtonOpensTheQuizJoinsAndPaysAllRightAnswers()
    {
        ShowQuizButton();
        // The reset clears the join, and the wait gives the button up to 60 seconds to return to
        // state 0.
        GameBoot.model.OnQuizJoinReset();
        Assert.True(GameBoot.RunUntil(() => GameBoot.frame.btnQuiz.ctrlState.selectedIndex == 0, 60, true));
        Assert.True(GameBoot.frame.btnQuiz.visible);

        _game.Cmd("tap MAIN.btnQuiz");
        Assert.True(WindowManager.IsOpened(WindowId.QUIZ_GOING));
        // Joining sets the end about an hour ahead; the ten seconds of slack cover a clock tick
        // between the join and this read.
        Assert.True(GameBoot.model.quizEndUtc >= TimeUtils.UtcSecond + 3590);
        Assert.Equal(1, GameBoot.frame.btnQuiz.ctrlState.selectedIndex);
        Assert.Equal("第1/4题", Going.comBoard.lblIndex.text);
        Assert.Equal("A", Going.comBoard.opt1.lblOption.text);

        for (int i = 0; i < 4; i++)
        {
            Answer(true);
        }
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.QUIZ_GOING), 1));
        // Four right answers pay 60 seconds of the current output per second, shown as a
        // BigNumberUtil string.
        var rwd = DevourerUtil.CalCurOutputsInSec() * 60;
        var frame = (UIQuizRwdFrame)WindowManager.GetWindows<QuizRwdWindow>(WindowId.QUIZ_RWD)[0].contentPane;
        Assert.Equal(BigNumberUtil.Int2Str(rwd), frame.lblRwdValue.text);

        var before = GameBoot.model.coin;
        _game.Cmd("tap QUIZ_RWD.btnConfirm");
        // At least, not equal, since businesses may add coins between the read and the tap.
        Assert.True(GameBoot.model.coin >= before + rwd);
        GameBoot.CloseAll();
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void RightAnswersPickTheRewardMultiplier(int cntRight)
    {
        GameBoot.CloseAll();
        WindowManager.Open(WindowId.QUIZ_GOING);
        for (int i = 0; i < 4; i++)
        {
            Answer(i < cntRight);
        }
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.QUIZ_GOING), 1));
        // No right answers opens a flash tip and no reward window.
        Assert.Equal(cntRight > 0, WindowManager.IsOpened(WindowId.QUIZ_RWD));
        Assert.Equal(cntRight == 0, WindowManager.IsOpened(WindowId.FLASH_TIP));
        if (cntRight > 0)
        {
            // One, two or three right answers pay 5, 15 or 30 seconds of output; with one right
            // the index is 0, so 5.
            var rwd = DevourerUtil.CalCurOutputsInSec() * new[] { 5, 15, 30 }[cntRight - 1];
            var frame = (UIQuizRwdFrame)WindowManager.GetWindows<QuizRwdWindow>(WindowId.QUIZ_RWD)[0].contentPane;
            Assert.Equal(BigNumberUtil.Int2Str(rwd), frame.lblRwdValue.text);
        }
        GameBoot.CloseAll();
    }

    [Fact]
    public void OnlyTheFirstTapAnswersAQuestion()
    {
        GameBoot.CloseAll();
        WindowManager.Open(WindowId.QUIZ_GOING);
        var board = Going.comBoard;
        var info = Quiz(board.lblQuiz.text);
        int wrong = (int)info.option % 4 + 1;
        _game.Cmd("tap QUIZ_GOING.comBoard.opt" + (int)info.option);
        _game.Cmd("tap QUIZ_GOING.comBoard.opt" + wrong);
        // The second tap is ignored, so the wrong option stays unmarked at state 0.
        Assert.Equal(0, new[] { board.opt1, board.opt2, board.opt3, board.opt4 }[wrong - 1].ctrlState.selectedIndex);
        Engine.Run(1.1f);
        Assert.Equal("第2/4题", board.lblIndex.text);
        GameBoot.CloseAll();
    }

    [Fact]
    public void LeavingTheQuizAsksFirstAndPaysNothing()
    {
        GameBoot.CloseAll();
        WindowManager.Open(WindowId.QUIZ_GOING);
        Answer(true);
        _game.Cmd("tap QUIZ_GOING.btnClose");
        // Closing during the quiz first shows the quit question instead of closing.
        Assert.True(Going.comQuitAsk.visible);
        _game.Cmd("tap QUIZ_GOING.comQuitAsk.btnCancel");
        Assert.False(Going.comQuitAsk.visible);
        Assert.True(WindowManager.IsOpened(WindowId.QUIZ_GOING));

        _game.Cmd("tap QUIZ_GOING.btnClose");
        _game.Cmd("tap QUIZ_GOING.comQuitAsk.btnConfirm");
        Engine.Run(1.1f);
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.QUIZ_GOING), 1));
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.QUIZ_RWD), 1));
        // After leaving, the end time is still ahead of the clock, so the cooldown remains.
        Assert.True(GameBoot.model.quizEndUtc > TimeUtils.UtcSecond);
    }

    [Fact]
    public void QuizButtonShowsTheCooldownWhileItCounts()
    {
        ShowQuizButton();
        GameBoot.model.OnQuizJoinNow();
        // One frame lets the button pick up the new join and switch to state 1.
        Engine.Frame();
        Assert.Equal(1, GameBoot.frame.btnQuiz.ctrlState.selectedIndex);

        _game.Cmd("tap MAIN.btnQuiz");
        // While the cooldown runs, the tap opens the cooldown window, not the quiz.
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.QUIZ_GOING), 1));
        var lbl = ((UIQuizCoolDownFrame)WindowManager.GetWindows<QuizCoolDownWindow>(WindowId.QUIZ_CD)[0].contentPane).lblTimeLeft;
        // The wall clock may pass a second after the window read it; the window's own second may
        // tick in the tap's frame.
        var left = GameBoot.model.quizEndUtc - TimeUtils.UtcSecond;
        // Each candidate is formatted the same way as the label, so four neighbouring seconds
        // cover both offsets.
        Assert.Contains(lbl.text, new[] { left - 1, left, left + 1, left + 2 }.Select(s => TimeTool.FormatSecondToBestFit(s, GameText.TIPS_72)));
        var shown = lbl.text;
        Engine.Run(1.1f);
        // After just over a second the label must have changed, which shows it counts down on its
        // own.
        Assert.NotEqual(shown, lbl.text);

        _game.Cmd("tap QUIZ_CD.btnClose");
        Engine.Run(1);
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.QUIZ_CD), 1));
    }

    [Fact]
    public void SettingButtonSwitchesSoundEffects()
    {
        GameBoot.CloseAll();
        _game.Cmd("tap MAIN.barBottom.btnSetting");
        var frame = (UISettingFrame)WindowManager.GetWindows<SettingWindow>(WindowId.SETTING)[0].contentPane;
        bool mute = SoundTool.inst.sfxMute;
        // The button shows state 1 when effects are muted and 0 when not.
        Assert.Equal(mute ? 1 : 0, frame.btnSfx.ctrlState.selectedIndex);

        _game.Cmd("tap SETTING.btnSfx");
        Assert.Equal(!mute, SoundTool.inst.sfxMute);
        Assert.Equal(mute ? 0 : 1, frame.btnSfx.ctrlState.selectedIndex);
        // The flag is saved under "sfx_mute" as 1 or 0.
        Assert.Equal(mute ? 0 : 1, PlayerPrefs.GetInt("sfx_mute", 0));
        _game.Cmd("tap SETTING.btnSfx");
        // The second tap restores the flag, so later tests find it as before.
        Assert.Equal(mute, SoundTool.inst.sfxMute);

        _game.Cmd("tap SETTING.btnClose");
        // Closing is not immediate; time must run before the window is gone.
        Engine.Run(1);
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.SETTING), 1));
    }
}
