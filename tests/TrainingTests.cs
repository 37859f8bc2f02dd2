/*
 * Exercises the training screen, the supervisor ad offers and the achievement screens against the
 * shared game model. Helpers set the coins exactly, find a training or lobby row by its business,
 * open windows, and record the messages sent during an action, so the tests can check the model,
 * the rows and the messages together. Because all tests share one model, several first remove
 * supervisor 1, push the promotion offer's cooldown ahead or restore a level, so an earlier test's
 * state does not open an offer or change a stage. The last test starts its own host from a written
 * save file instead of using the shared game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using FairyGUI;
using UI.Lobby;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 5: the training screen, the supervisor ad offers and the achievement screens.
/// </summary>
[Collection("game")]
public class TrainingTests
{
    private readonly GameBoot _game;


    public TrainingTests(GameBoot game)
    {
        _game = game;
    }

    /// <summary>
    /// Moves the coins to exactly value by spending or adding the difference; for example 700 coins
    /// and a value of 499 spends 201.
    /// </summary>
    private static void SetCoin(BigInteger value)
    {
        if (GameBoot.model.coinReadOnly > value)
        {
            GameBoot.model.ConsumeCoin(GameBoot.model.coinReadOnly - value);
        }
        else
        {
            GameBoot.model.AddCoin(value - GameBoot.model.coinReadOnly);
        }
    }

    private static T Frame<T>(WindowId id) where T : GComponent
    {
        // Takes the first open window of that id and casts its pane; it throws when none is open.
        return (T)WindowManager.GetWindows<WindowExtend>(id)[0].contentPane;
    }

    /// <summary>
    /// Read again on each use, so it follows the list after it re-sorts.
    /// </summary>
    private static GList Rows => Frame<UITrainingFrame>(WindowId.TRAINING).lstTraining;

    /// <summary>
    /// The training row of a business; rows move when the list re-sorts.
    /// </summary>
    private static UITrainingItem Row(int id)
    {
        for (int i = 0; i < Rows.numChildren; i++)
        {
            var row = (UITrainingItem)Rows.GetChildAt(i);
            // A row's type controller index is its business id minus one; null is returned when no
            // row has that id.
            if (row.ctrlType.selectedIndex == id - 1)
            {
                return row;
            }
        }
        return null;
    }

    private UIGrowthItem GrowthRow(int id)
    {
        var lst = (GList)_game.shell.Find("MAIN.comGrowth.lstGrowth");
        for (int i = 0; i < lst.numChildren; i++)
        {
            // Some wrappers hold no growth item, hence the null check; rows are matched by the
            // shown name of the business.
            var item = ((UIItemWrapper)lst.GetChildAt(i)).GetItem<UIGrowthItem>();
            if (item != null && item.lblName.text == DevourerInfoSet.FetchInfo(id).name)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Records each payload of that message type sent while act runs, then removes the listener.
    /// </summary>
    private List<object> Listen(MsgType type, Action act)
    {
        var got = new List<object>();
        Action<object> add = got.Add;
        Message.AddListener(type, add);
        act();
        Message.RemoveListener(type, add);
        return got;
    }

    private void OpenTraining()
    {
        // The coins are added before the tap, so the rows are built with them.
        GameBoot.model.AddCoin(1000000);
        _game.Cmd("tap MAIN.barBottom.btnTeach");
        Assert.True(WindowManager.IsOpened(WindowId.TRAINING));
    }

    [Fact]
    public void TeachButtonOpensTrainingWithOwnedRowsFirst()
    {
        var sent = Listen(MsgType.LOBBY_TRAINING_OPENED, OpenTraining);
        Assert.Single(sent);
        Assert.Equal(TrainingInfoSet.FetchIdLst().Count, Rows.numChildren);
        bool other = false;
        for (int i = 0; i < Rows.numChildren; i++)
        {
            int id = ((UITrainingItem)Rows.GetChildAt(i)).ctrlType.selectedIndex + 1;
            // A row counts as owned when the business is owned and its current cost is not -1.
            bool owned = GameBoot.model.HasDevourer(id) && SupervisorUtil.FetchCurCost(id) > -1;
            // Once a row that is not owned appears, no owned row may follow it.
            Assert.False(owned && other, "row " + i);
            other |= !owned;
        }
        GameBoot.CloseAll();
    }

    [Fact]
    public void LockedButtonsFlashTheTipOnAFreshGame()
    {
        // On a fresh game both buttons are locked, so each tap opens its own flash tip.
        var output = GameBoot.RunHost(GameBoot.NewDataDir(), "wait 5\ntap MAIN.barBottom.btnTeach\ntap MAIN.barBottom.btnAchieve\nscreen\n");
        Assert.Contains("windows: MAIN, INSTALL_MOVIE, FLASH_TIP, FLASH_TIP\n", output);
        Assert.Contains("txtTips (GTextField) \"" + GameText.TIPS_76 + "\"", output);
    }

    [Fact]
    public void RowsHireAndUpgradeForTheirCostAndRefuseTheRest()
    {
        // Supervisor 1 is removed so the next click hires, and the promotion offer is pushed two
        // minutes ahead so it cannot open.
        GameBoot.model._dictSupervisor.Remove(1);
        GlobalDef.secNextAd4Promot = Time.realtimeSinceStartup + 120;
        OpenTraining();
        // Too few coins, then the hire for lvInfos[0] and the upgrade for lvInfos[1].
        SetCoin(499);
        Row(1).SimulateClick();
        Assert.False(GameBoot.model.HasSupervisor(1));
        SetCoin(500);
        Row(1).SimulateClick();
        Assert.Equal(1, GameBoot.model.FetchSupervisor(1).lv);
        // The hire costs all 500 coins, leaving zero.
        Assert.Equal(BigInteger.Zero, GameBoot.model.coinReadOnly);
        // Hiring turns on auto-collect for the business.
        Assert.True(GameBoot.model.FetchDevourer(1).autoCollect);
        SetCoin(10000);
        Row(1).SimulateClick();
        Assert.Equal(2, GameBoot.model.FetchSupervisor(1).lv);
        // The rows follow the coins on the next second.
        GameBoot.model.AddCoin(200000);
        // Straight after the coins change the button is still disabled, since the rows refresh
        // only on the second tick.
        Assert.False(Row(1).btnLvUp.enabled);
        Engine.Run(1.1f);
        Assert.True(Row(1).btnLvUp.enabled);
        // Max level, then a business that is not owned.
        GameBoot.model.OnSupervisorLvUp(1, TrainingInfoSet.FetchInfo(1).lvInfos.Length);
        Engine.Run(1.1f);
        Assert.Equal("MAX", Row(1).btnLvUp.text);
        Row(1).SimulateClick();
        Assert.Equal(5, GameBoot.model.FetchSupervisor(1).lv);
        // FindLast gives 0 when every business is owned, and then the check is skipped.
        int free = TrainingInfoSet.FetchIdLst().FindLast(i => !GameBoot.model.HasDevourer(i));
        if (free > 0)
        {
            SetCoin(BigInteger.Pow(10, 20));
            Row(free).SimulateClick();
            Assert.False(GameBoot.model.HasSupervisor(free));
        }
        GameBoot.CloseAll();
    }

    [Theory]
    [InlineData(1, 1f, 1)]
    [InlineData(5, 0.25f, 6)]
    public void SupervisorLevelsScaleIntervalAndIncome(int lv, float cdRate, int profitRate)
    {
        // Level 1 keeps the base interval and income; level 5 gives a quarter of the interval and
        // six times the income, both also scaled by the achievement rates.
        GameBoot.model.OnSupervisorLvUp(1, lv);
        var inst = GameBoot.model.FetchDevourer(1);
        var info = DevourerInfoSet.FetchInfo(1);
        Assert.True(inst.autoCollect);
        Assert.Equal(info.itvOutput * cdRate * inst.aCdRate, inst.ivtOutput, 4);
        Assert.Equal(BigInteger.Parse(info.outBase) * inst.lv * profitRate * inst.bAProfitRate, inst.bUnitIncomeBase);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TrainingGuidePointsAtTheFirstRowWhenItIsAffordable(bool affordable)
    {
        GameBoot.model.OnSupervisorLvUp(1, 1);
        OpenTraining();
        int id = ((UITrainingItem)Rows.GetChildAt(0)).ctrlType.selectedIndex + 1;
        _game.Cmd("tap TRAINING.btnClose");
        Assert.True(GameBoot.Closed(WindowId.TRAINING));
        // The rows read the coins when they are built.
        SetCoin(SupervisorUtil.FetchCurCost(id) - (affordable ? 0 : 1));
        _game.shell.Find("MAIN.barBottom.btnTeach").SimulateClick();
        // The guide is cleaned first so the manual request can show it, and finished afterwards so
        // later tests open training without it.
        GuideUtil.CleanGuide(GUIDE_ID.CLK_TRAINING);
        var shown = Listen(MsgType.LOBBY_SHOW_GUIDE, () => Message.Send(MsgType.GUIDE_REQ_TRAINING_MANUALLY, null));
        GuideUtil.FinishGuide(GUIDE_ID.CLK_TRAINING, true, true);
        // When affordable, one message carries the first row; otherwise no message is sent.
        Assert.Equal(affordable ? new object[] { Rows.GetChildAt(0) } : new object[0], shown);
        GameBoot.CloseAll();
    }

    private void OpenEmployOffer()
    {
        // Business 3 must be owned, without a supervisor, at level 9 or more, with enough coins
        // and no offer cooldown, so one level-up tap opens the employ offer.
        if (!GameBoot.model.HasDevourer(3))
        {
            GameBoot.model.OnDevourerUnlock(3);
        }
        GameBoot.model._dictSupervisor.Remove(3);
        if (GameBoot.model.FetchDevourer(3).lv < 9)
        {
            GameBoot.model.OnDevourerLevelUp(3, 9);
        }
        GameBoot.model.AddCoin(BigInteger.Pow(10, 20));
        GlobalDef.secNextAd4Employ = 0;
        GrowthRow(3).btnLevelUp.SimulateClick();
        Assert.True(WindowManager.IsOpened(WindowId.AD_EMPLOY));
    }

    [Fact]
    public void EmployOfferHiresForAVideoAndShowsTheUnlockedSupervisor()
    {
        OpenEmployOffer();
        var coin = GameBoot.model.coinReadOnly;
        _game.Cmd("tap AD_EMPLOY.btnWatchAd");
        Assert.True(GameBoot.RunUntil(() => WindowManager.IsOpened(WindowId.SUPERVISOR_UNLOCKED), 2));
        Assert.Equal(1, GameBoot.model.FetchSupervisor(3).lv);
        // At least, since the video hire costs no coins and businesses may add some meanwhile.
        Assert.True(GameBoot.model.coinReadOnly >= coin);
        var tip = Frame<UISupervisorUnlockTipFrame>(WindowId.SUPERVISOR_UNLOCKED);
        Assert.Equal(TrainingInfoSet.FetchInfo(3).dec, tip.lblDec.text);
        // The avatar's type controller index is the business id minus one, so 2 for business 3.
        Assert.Equal(2, tip.comAvt.ctrlType.selectedIndex);
        _game.Cmd("tap SUPERVISOR_UNLOCKED.btnConfirm");
        Assert.True(GameBoot.Closed(WindowId.SUPERVISOR_UNLOCKED));
        Assert.False(WindowManager.IsOpened(WindowId.AD_EMPLOY));
        // Confirming starts the employ cooldown, between 85 seconds and the full interval ahead.
        Assert.InRange(GlobalDef.secNextAd4Employ - Time.realtimeSinceStartup, 85, GlobalDef.AD_EMPLOY_IVT);
    }

    [Fact]
    public void SkippedEmployVideoHiresNobodyAndClosingStartsTheCooldown()
    {
        OpenEmployOffer();
        // The skip flag is turned off again after one second, so later offers play normally.
        AdNetwork.AdClient.SetSkippedForTest("scn_video_employ", true);
        _game.Cmd("tap AD_EMPLOY.btnWatchAd");
        Engine.Run(1);
        AdNetwork.AdClient.SetSkippedForTest("scn_video_employ", false);
        Assert.False(GameBoot.model.HasSupervisor(3));
        _game.Cmd("tap AD_EMPLOY.btnClose");
        Assert.True(GameBoot.Closed(WindowId.AD_EMPLOY));
        // Closing the offer started the cooldown, so the next level-up tap does not reopen it.
        GrowthRow(3).btnLevelUp.SimulateClick();
        Assert.False(WindowManager.IsOpened(WindowId.AD_EMPLOY));
        GameBoot.CloseAll();
    }

    [Fact]
    public void PromotionOfferInTrainingGivesAFreeLevelThenWaitsItsCooldown()
    {
        GameBoot.model.OnSupervisorLvUp(1, 1);
        GlobalDef.secNextAd4Promot = 0;
        OpenTraining();
        // Each tap spends all coins on the top row, until the top row's supervisor is offered.
        for (int i = 0; i < 5 && !WindowManager.IsOpened(WindowId.AD_PROMOT); i++)
        {
            SetCoin(SupervisorUtil.FetchCurCost(((UITrainingItem)Rows.GetChildAt(0)).ctrlType.selectedIndex + 1));
            Rows.GetChildAt(0).SimulateClick();
        }
        Assert.True(WindowManager.IsOpened(WindowId.AD_PROMOT));
        var sup = GameBoot.model.FetchSupervisor(((UITrainingItem)Rows.GetChildAt(0)).ctrlType.selectedIndex + 1);
        int lv = sup.lv;
        _game.Cmd("tap AD_PROMOT.btnWatchAd");
        Assert.True(GameBoot.Closed(WindowId.AD_PROMOT));
        Assert.Equal(lv + 1, sup.lv);
        // Watching the video starts the promotion cooldown, between 110 seconds and the interval
        // plus a small margin.
        Assert.InRange(GlobalDef.secNextAd4Promot - Time.realtimeSinceStartup, 110, GlobalDef.AD_PROMOT_IVT + 0.01f);
        SetCoin(SupervisorUtil.FetchCurCost(((UITrainingItem)Rows.GetChildAt(0)).ctrlType.selectedIndex + 1));
        Rows.GetChildAt(0).SimulateClick();
        // During the cooldown the same tap does not reopen the offer.
        Assert.False(WindowManager.IsOpened(WindowId.AD_PROMOT));
        GameBoot.CloseAll();
    }

    [Fact]
    public void ClosingTrainingPlaysTheHireAndLevelUpOnTheLobbyRow()
    {
        GameBoot.model._dictSupervisor.Remove(1);
        GlobalDef.secNextAd4Promot = Time.realtimeSinceStartup + 120;
        OpenTraining();
        for (int i = 0; i < 2; i++)
        {
            SetCoin(SupervisorUtil.FetchCurCost(1));
            Row(1).SimulateClick();
        }
        List<object> ups = null;
        // The outer listener records hire messages and the inner one level-up messages, both
        // around the close tap; each payload is a list of business ids.
        var births = Listen(MsgType.LOBBY_SUPERVISOR_PLAY_BRITH, () => ups = Listen(MsgType.LOBBY_SUPERVISOR_PLAY_LV_UP, () =>
        {
            _game.Cmd("tap TRAINING.btnClose");
            Assert.True(GameBoot.Closed(WindowId.TRAINING));
        }));
        Assert.Equal(new[] { 1 }, (List<int>)Assert.Single(births));
        Assert.Equal(new[] { 1 }, (List<int>)Assert.Single(ups));
        // The lobby row of business 1 plays its level-up fade.
        Assert.True(GrowthRow(1).comAvt.eftLvUp.tlFadeUp.playing);
    }

    [Theory]
    [InlineData(24, 0, 1, 1f)]
    [InlineData(25, 1, 1, 0.5f)]
    [InlineData(100, 3, 2, 0.25f)]
    public void BusinessLevelsReachAchievementStages(int lv, int aLv, int profitRate, float cdRate)
    {
        var inst = GameBoot.model.FetchDevourer(1);
        int old = inst.lv;
        GameBoot.model.OnDevourerLevelUp(1, lv);
        Assert.Equal(aLv, inst.aLv);
        Assert.Equal(profitRate * GlobalDef.rateAchieveProfit, inst.bAProfitRate);
        Assert.Equal(cdRate * GlobalDef.rateAchieveCD, inst.aCdRate, 4);
        // The old level is restored so later tests see the same business.
        GameBoot.model.OnDevourerLevelUp(1, old);
        GameBoot.CloseAll();
    }

    private void OpenAchieve()
    {
        // Level 25 gives at least stage 1.
        if (GameBoot.model.FetchDevourer(1).aLv == 0)
        {
            GameBoot.model.OnDevourerLevelUp(1, 25);
        }
        var sent = Listen(MsgType.LOBBY_ACHIEVE_OPENED, () => _game.Cmd("tap MAIN.barBottom.btnAchieve"));
        Assert.Single(sent);
    }

    [Fact]
    public void AchieveButtonOpensOneRowPerBusiness()
    {
        OpenAchieve();
        var lst = Frame<UIAchieveFrame>(WindowId.ACHIEVE).lstAchieve;
        Assert.Equal(DevourerInfoSet.FetchIdLst().Count, lst.numChildren);
        var row = (UIAchieveItem)lst.GetChildAt(DevourerInfoSet.FetchIdLst().IndexOf(1));
        Assert.Equal(GameBoot.model.FetchDevourer(1).aLv.ToString(), row.lblCur.text);
        GameBoot.CloseAll();
    }

    [Fact]
    public void RowsAndGlobalHeaderOpenTheStagesWithTheirEffects()
    {
        OpenAchieve();
        _game.Cmd("tap ACHIEVE.lstAchieve." + DevourerInfoSet.FetchIdLst().IndexOf(1));
        var brief = Frame<UIAchieveStageFrame>(WindowId.ACHIEVE_BRIEF);
        var stages = AchieveInfoSet.FetchAchieves(1);
        Assert.Equal(stages.Length, brief.lstStage.numChildren);
        for (int i = 0; i < stages.Length; i++)
        {
            // Stages below the business's stage show state 0, the rest state 1.
            Assert.Equal(i < GameBoot.model.FetchDevourer(1).aLv ? 0 : 1, ((UIAchieveStageItem)brief.lstStage.GetChildAt(i)).ctrlState.selectedIndex);
        }
        _game.Cmd("tap ACHIEVE_BRIEF.lstStage.0");
        Assert.Equal(1, brief.ctrlSlt.selectedIndex);
        // A business stage formats TIPS_69 with its effect and the business name; the global
        // header uses id 0 and TIPS_68 with the effect only.
        Assert.Equal(string.Format(GameText.TIPS_69, AchieveUtil.FetchEftDec(stages[0]), DevourerInfoSet.FetchInfo(1).name), brief.lblSltEft.text);
        _game.Cmd("tap ACHIEVE_BRIEF.btnClose");
        Assert.True(GameBoot.Closed(WindowId.ACHIEVE_BRIEF));
        _game.Cmd("tap ACHIEVE.comGlobalAchieve");
        brief = Frame<UIAchieveStageFrame>(WindowId.ACHIEVE_BRIEF);
        Assert.Equal(AchieveInfoSet.FetchAchieves(0).Length, brief.lstStage.numChildren);
        _game.Cmd("tap ACHIEVE_BRIEF.lstStage.0");
        Assert.Equal(string.Format(GameText.TIPS_68, AchieveUtil.FetchEftDec(AchieveInfoSet.FetchAchieves(0)[0])), brief.lblSltEft.text);
        GameBoot.CloseAll();
    }

    [Fact]
    public void ReachingAnAchievementPopsTheToastThatOpensAchievements()
    {
        var inst = GameBoot.model.FetchDevourer(1);
        // Levels the business to the next stage's level from its current stage, which shows the
        // toast.
        GameBoot.model.OnDevourerLevelUp(1, AchieveUtil.FetchNextSlv(1, inst.aLv));
        var pop = (UIAchieveTipsPop)_game.shell.Find("MAIN.comAchievePop");
        Assert.True(pop.visible);
        Assert.Equal(DevourerInfoSet.FetchInfo(1).name, pop.lblSName.text);
        Assert.Equal(AchieveUtil.FetchEftDec(AchieveInfoSet.FetchAchieveInfo(1, inst.aLv)), pop.lblEft.text);
        _game.Cmd("tap MAIN.comAchievePop");
        Assert.True(WindowManager.IsOpened(WindowId.ACHIEVE));
        GameBoot.CloseAll();
        // The toast hides on its own within four seconds.
        Assert.True(GameBoot.RunUntil(() => !pop.visible, 4));
    }

    [Fact]
    public void GlobalAchievementFollowsTheLowestBusiness()
    {
        // A second launch with every business owned: all at level 30 but the last at 9.
        var dir = GameBoot.NewDataDir();
        var lst = new List<string>();
        foreach (int id in DevourerInfoSet.FetchIdLst())
        {
            // Business 10 is written at level 9 with no stage, every other at level 30 with stage
            // 1.
            lst.Add("{\"id\":" + id + ",\"lv\":" + (id == 10 ? "9,\"aLv\":0" : "30,\"aLv\":1")
                + ",\"strAccumulateCoin\":\"0\",\"strAProfitRate\":\"1\",\"strUnitIncomeBase\":\"1\",\"ivtOutput\":1}");
        }
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["devourer_info"] = "{\"devourers\":[" + string.Join(",", lst) + "]}",
            ["supervisor_info"] = "{\"supervisors\":[{\"id\":10,\"lv\":1,\"incomeCdRate\":1,\"incomeProfitRate\":1}]}",
            ["coin_cnt"] = "1" + new string('0', 30),
            ["guide_mark"] = new string('1', 56),
            ["show_bottom_ui"] = 1,
            ["installation_utc"] = "1",
            ["leave_utc"] = "4000000000",
        }));
        // The script taps level-up on row 9 and prints the screen, then on row 0 and prints again.
        var output = GameBoot.RunHost(dir, "wait 5\ntap MAIN.comGrowth.lstGrowth.9.GrowthItem.btnLevelUp\nwait 1\nscreen\n"
            + "tap MAIN.comGrowth.lstGrowth.0.GrowthItem.btnLevelUp\nwait 1\nscreen\n");
        // screens[0] is the text before the first screen, so the two screens are at indexes 1 and
        // 2.
        var screens = output.Split("windows: ");
        var toast = "lblSName (GTextField) \"" + GameText.TIPS_86 + "\"";
        // The global toast shows only on the second screen, with TIPS_61 formatted with 2.
        Assert.DoesNotContain(toast, screens[1]);
        Assert.Contains(toast, screens[2]);
        Assert.Contains("lblEft (GTextField) \"" + string.Format(GameText.TIPS_61, 2) + "\"", screens[2]);
        // The save file then holds the global stage as 1.
        Assert.Contains("\"global_achieve_lv\": 1", File.ReadAllText(Path.Combine(dir, "playerprefs.json")));
    }
}
