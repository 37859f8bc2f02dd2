/*
 * Drives the lobby of the shared GameBoot game through text commands sent with Cmd (tap, type,
 * screen) and checks GameBoot.model, the main frame and the window manager. Tests in the "game"
 * collection share one running game, so state carries from one test to the next. For that reason
 * Own only unlocks businesses not yet owned, and tests that open popups end with CloseAll. Tests
 * that need a fresh launch or a crafted save start a separate host with RunHost and split its
 * printed screen dumps.
 */
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using FairyGUI;
using UI.Lobby;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 3: the main window, its business rows, the bottom bar and idle income, driven through the
/// lobby's own buttons.
/// </summary>
[Collection("game")]
public class LobbyTests
{
    private readonly GameBoot _game;

    public LobbyTests(GameBoot game)
    {
        _game = game;
    }

    // Rows run from business 10 at the top down to business 1, then the prestige row.
    private static string Row(int id)
    {
        // Business 10 is child 0 and business 1 is child 9; the returned path is the form tap
        // commands resolve.
        return "MAIN.comGrowth.lstGrowth." + (10 - id);
    }

    private static UIGrowthItem Item(int id)
    {
        // Uses the same child index as Row but unwraps the UIItemWrapper to the UIGrowthItem, so
        // its controls can be read directly.
        return ((UIItemWrapper)GameBoot.frame.comGrowth.lstGrowth.GetChildAt(10 - id)).GetItem<UIGrowthItem>();
    }

    private static void Own(int id)
    {
        // Checking first keeps the call repeatable on the shared model, whose owned businesses
        // depend on earlier tests.
        if (!GameBoot.model.HasDevourer(id))
        {
            GameBoot.model.OnDevourerUnlock(id);
        }
    }

    // The coin changes a command makes, apart from the income other businesses pay meanwhile.
    private List<BigInteger> CoinChanges(string cmd)
    {
        var lst = new List<BigInteger>();
        // Every COIN_CHANGE payload during the command is cast to BigInteger and kept; the
        // listener is removed straight after so later messages do not reach the list.
        System.Action<object> onCoin = o => lst.Add((BigInteger)o);
        Message.AddListener(MsgType.COIN_CHANGE, onCoin);
        _game.Cmd(cmd);
        Message.RemoveListener(MsgType.COIN_CHANGE, onCoin);
        return lst;
    }

    [Fact]
    public void MainWindowShowsRowsCoinsAndButtons()
    {
        var screen = _game.Cmd("screen");
        // The dump lists the open windows first: PRELOAD must be gone and MAIN listed.
        Assert.StartsWith("windows: MAIN", screen);
        Assert.DoesNotContain("PRELOAD", screen);
        Assert.Contains("lblName (GTextField) \"煎饼摊\"", screen);
        // The coin label must show the model's coin through the same Int2Str formatting.
        Assert.Contains("lblCoin (GTextField) \"" + BigNumberUtil.Int2Str(GameBoot.model.coin) + "\"", screen);
        Assert.Contains("btnInvest (UIBtnLvUpCntChoise)", screen);
        Assert.Contains("btnTeach (UIBtnMainBottom)", screen);
        Assert.True(GameBoot.main.touchable);
    }

    [Fact]
    public void InstallStoryCanBeSkippedAndTheRowsFollow()
    {
        // A host on a new data directory waits 2 s, dumps the screen, taps the install movie's
        // skip button, waits 6 s and dumps again.
        var output = GameBoot.RunHost(GameBoot.NewDataDir(), "wait 2\nscreen\ntap INSTALL_MOVIE.btnSkip\nwait 6\nscreen\n");
        // Text after the last "windows:" header is the final dump; the text before it holds the
        // earlier one, which must show INSTALL_MOVIE.
        var after = output.Substring(output.LastIndexOf("windows:"));
        Assert.Contains("INSTALL_MOVIE", output.Substring(0, output.LastIndexOf("windows:")));
        Assert.DoesNotContain("INSTALL_MOVIE", after);
        Assert.Contains("lblName (GTextField) \"煎饼摊\"", after);
    }

    [Fact]
    public void LeavingTheLobbySceneHidesMainUntilItOpensAgain()
    {
        // Adding LobbyInit and running one frame starts the scene component. Destroying it is
        // expected to hide MAIN while WindowManager still counts it open, so a plain Open shows it
        // again.
        var lobby = new GameObject("LobbyInit").AddComponent<LobbyInit>();
        Engine.Frame();
        Object.Destroy(lobby);
        Assert.False(GameBoot.main.isShowing);
        Assert.True(WindowManager.IsOpened(WindowId.MAIN));
        WindowManager.Open(WindowId.MAIN);
        Assert.True(GameBoot.main.isShowing);
    }

    [Fact]
    public void SupervisedBusinessesPayAndOthersPileUpForATap()
    {
        // Business 2 gets a supervisor level and its income is expected in coin; business 4 has
        // none and its income is expected in bAccumulateCoin.
        Own(2);
        if (!GameBoot.model.HasSupervisor(2))
        {
            GameBoot.model.OnSupervisorLvUp(2, 1);
        }
        Own(4);
        var pile = GameBoot.model.FetchDevourer(4);
        var before = GameBoot.model.coin;
        // Waits, within a limit of 15, for business 4's first pile.
        Assert.True(GameBoot.RunUntil(() => pile.bAccumulateCoin > 0, 15));
        // By then business 2 must have paid at least two of its units into coin.
        Assert.True(GameBoot.model.coin >= before + GameBoot.model.FetchDevourer(2).bUnitIncome * 2);
        Assert.True(Item(4).comCollectTips.visible);
        var unit = pile.bUnitIncome;
        // Collecting must include a change of exactly one unit, the single interval piled up;
        // other entries can be income from supervised businesses.
        Assert.Contains(unit, CoinChanges("tap " + Row(4)));
        Assert.Equal(BigInteger.Zero, pile.bAccumulateCoin);
        // Nothing left to collect: the tap makes the avatar talk instead.
        _game.Cmd("tap " + Row(4));
        Assert.True(Item(4).comAvt.lblDialog.visible);
    }

    [Fact]
    public void UnlockingNeedsCoinsAndReputation()
    {
        // A second launch with 150 coins: business 2 (100) unlocks, business 3 (2500) is out of
        // reach, business 10 waits for reputation without a word.
        var dir = GameBoot.NewDataDir();
        // The crafted save holds 150 coins, and GAME_OFFLINE with value 1 is passed to the host
        // alongside the script. By the Row mapping, rows 8, 7 and 0 are businesses 2, 3 and 10.
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"installation_utc\":\"1\",\"guide_mark\":\"" + new string('1', 56) + "\",\"coin_cnt\":\"150\",\"leave_utc\":\"4000000000\"}");
        // Splitting on the header leaves the text before the first dump at index 0, so screens[1]
        // to screens[3] are the three dumps in order.
        var screens = GameBoot.RunHost(dir, "wait 8\ntap MAIN.comGrowth.lstGrowth.8\nwait 0.5\nscreen\ntap MAIN.comGrowth.lstGrowth.7\nwait 0.5\nscreen\n"
            + "wait 3\ntap MAIN.comGrowth.lstGrowth.0\nwait 0.5\nscreen\n", "GAME_OFFLINE", "1").Split("windows: ");
        Assert.Contains("lblName (GTextField) \"奶茶店\"", screens[1]);
        // Unlocking business 2 for 100 of the 150 coins leaves 50.
        Assert.Contains("lblCoin (GTextField) \"50\"", screens[1]);
        Assert.Contains("FLASH_TIP", screens[2]);
        Assert.Contains("txtTips (GTextField) \"" + GameText.TIPS_5 + "\"", screens[2]);
        // Business 10 raises no flash tip; its unlock label carries the requirement instead.
        Assert.DoesNotContain("FLASH_TIP", screens[3]);
        Assert.Contains("lblSceneUnlock (GTextField) \"需要300声望\"", screens[3]);
    }

    [Fact]
    public void BuyQuantityCyclesAndEachQuantityLevelsUp()
    {
        Own(3);
        var info = DevourerInfoSet.FetchInfo(3);
        // Each tap on btnInvest moves the buy quantity one step round a cycle of five; looping to
        // x1 gives the steps below a known start.
        while (GlobalDef.typeInvest != INVEST_TYPE.x1)
        {
            _game.Cmd("tap MAIN.btnInvest");
        }
        // One entry per tap after x1: 10 and 100 are fixed level counts, the two zeros are the
        // NEXT and FIT modes whose target is computed, and the final 1 is x1 again.
        int[] steps = { 10, 100, 0, 0, 1 };
        foreach (var step in steps)
        {
            // The expected type is the next index, wrapping from 4 back to 0.
            int type = ((int)GlobalDef.typeInvest + 1) % 5;
            _game.Cmd("tap MAIN.btnInvest");
            Assert.Equal(type, (int)GlobalDef.typeInvest);
            // The choice is mirrored on the bar button and on the row's own level-up button.
            Assert.Equal(type, GameBoot.frame.btnInvest.ctrlType.selectedIndex);
            Assert.Equal(type, Item(3).btnLevelUp.ctrlType.selectedIndex);
            var dev = GameBoot.model.FetchDevourer(3);
            int lv = dev.lv;
            // For NEXT the target comes from CalNextLv with the achievement level; for FIT, lv + 7
            // only prices a coin amount and is recomputed below. Example: at level 12 with x10 the
            // target is 22.
            int target = step > 0 ? lv + step : GlobalDef.typeInvest == INVEST_TYPE.NEXT ? DevourerUtil.CalNextLv(3, lv, dev.aLv) : lv + 7;
            var cost = DevourerUtil.CalLevelUpCustom(info, lv, target);
            // Emptying coin and adding exactly the cost means the tap must spend all of it.
            GameBoot.model.ConsumeCoin(GameBoot.model.coin);
            GameBoot.model.AddCoin(cost);
            if (GlobalDef.typeInvest == INVEST_TYPE.FIT)
            {
                // FIT levels up to the most levels the coins cover, for the price of those levels.
                target = DevourerUtil.CalMaxLvWithCoin(info, lv, cost);
                cost = DevourerUtil.CalLevelUpCustom(info, lv, target);
            }
            // Only negative changes are spends; positive income arriving during the tap is
            // dropped.
            var spent = CoinChanges("tap " + Row(3) + ".GrowthItem.btnLevelUp").FindAll(c => c < 0);
            Assert.True(target == dev.lv, GlobalDef.typeInvest + " from " + lv + " to " + target + " gave " + dev.lv);
            Assert.Equal(-cost, Assert.Single(spent));
            // Windows opened by the level-up are closed before the next round.
            GameBoot.CloseAll();
        }
        Assert.Equal(INVEST_TYPE.x1, GlobalDef.typeInvest);
        // Too few coins: the button is disabled and a tap does nothing.
        GameBoot.model.ConsumeCoin(GameBoot.model.coin);
        int level = GameBoot.model.FetchDevourer(3).lv;
        // With zero coins the button is disabled, so the tap command reports an error and the
        // level stays.
        Assert.False(Item(3).btnLevelUp.enabled);
        Assert.StartsWith("error:", _game.Cmd("tap " + Row(3) + ".GrowthItem.btnLevelUp"));
        Assert.Equal(level, GameBoot.model.FetchDevourer(3).lv);
        GameBoot.CloseAll();
    }

    [Fact]
    public void LevelUpsNearAnAchievementPopTheLevelsLeft()
    {
        Own(5);
        // Level 19 plus the exact coins for one level makes the x1 tap below reach level 20.
        GameBoot.model.OnDevourerLevelUp(5, 19);
        GameBoot.model.AddCoin(DevourerUtil.CalLevelUpCustom(DevourerInfoSet.FetchInfo(5), 19, 20));
        while (GlobalDef.typeInvest != INVEST_TYPE.x1)
        {
            _game.Cmd("tap MAIN.btnInvest");
        }
        _game.Cmd("tap " + Row(5) + ".GrowthItem.btnLevelUp");
        var pop = Item(5).comLvUpPgTips;
        Assert.True(pop.visible);
        // The pop is expected in state 1 once level 20 is reached.
        Assert.Equal(1, pop.ctrlState.selectedIndex);
        GameBoot.CloseAll();
    }

    [Fact]
    public void LevelUpOffersTheAdWhenTheButtonIsOutOfReach()
    {
        Own(3);
        // With secNextAd4LvUp at 0 and no coins, level-ups are repeated until the AD_LV_UP window
        // opens.
        GlobalDef.secNextAd4LvUp = 0;
        GameBoot.model.ConsumeCoin(GameBoot.model.coin);
        // The offer depends on Random, so each pass reseeds it with the next seed, up to 20 tries,
        // and raises business 3 one level.
        for (int seed = 0; !WindowManager.IsOpened(WindowId.AD_LV_UP) && seed < 20; seed++)
        {
            Random.InitState(seed);
            GameBoot.model.OnDevourerLevelUp(3, GameBoot.model.FetchDevourer(3).lv + 1);
        }
        Assert.True(WindowManager.IsOpened(WindowId.AD_LV_UP));
        GameBoot.CloseAll();
    }

    [Fact]
    public void CoinCounterFollowsTheCoins()
    {
        GameBoot.model.AddCoin(12345);
        // The lobby coin label must show the same Int2Str text as the model after the coins are
        // added.
        Assert.Equal(BigNumberUtil.Int2Str(GameBoot.model.coin), ((UI.Common.UICoinCom)GameBoot.frame.comCoin).lblCoin.text);
    }

    [Fact]
    public void AvatarsChatInView()
    {
        // Every 5 s one avatar in view says a line; locked rows in view stay silent.
        Assert.True(GameBoot.RunUntil(() =>
        {
            // A row counts only if its business is owned and its dialog label is visible with
            // text; the check repeats until one matches or the limit of 60 passes.
            for (int id = 1; id <= 10; id++)
            {
                if (GameBoot.model.HasDevourer(id) && Item(id).comAvt.lblDialog.visible && Item(id).comAvt.lblDialog.text.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }, 60));
    }

    [Fact]
    public void BottomBarTipsAndButtonsFollowProgress()
    {
        // Owning businesses 2 to 6 is expected to make the ad and quiz buttons visible.
        for (int id = 2; id <= 6; id++)
        {
            Own(id);
        }
        Assert.True(GameBoot.frame.btnAd.visible);
        Assert.True(GameBoot.frame.btnQuiz.visible);
        // A large sum of coin is added and the game runs just over a second. Each tip controller
        // must then be 1 exactly when its util reports the action available.
        GameBoot.model.AddCoin(BigInteger.Pow(10, 12));
        Engine.Run(1.1f);
        Assert.Equal(SupervisorUtil.CanTrainning() ? 1 : 0, GameBoot.frame.barBottom.btnTeach.ctrlTips.selectedIndex);
        Assert.Equal(IPOUtil.CanIpo() ? 1 : 0, GameBoot.frame.barBottom.btnReset.ctrlTips.selectedIndex);
    }

    [Fact]
    public void AdviceMovesToTheNextStageWhenMet()
    {
        var pop = (UIAdvicePop)GameBoot.frame.GetChild("comAdvice");
        // The pop shows the first stage not yet finished; its text must equal Info2Dec of that
        // stage's info.
        int stage = AdviceUtil.FetchFinishedStage() + 1;
        var info = AdviceSet.FetchInfo(stage);
        Assert.Equal(AdviceUtil.Info2Dec(info), pop.lblTips.text);
        Own(info.item);
        // A supervisor-type stage is met by raising the supervisor to info.value. Any other stage
        // is met by raising the business to at least info.value, with Math.Max keeping a higher
        // current level from being passed lower.
        if (info.type == ADVICE_TYPE.IVT_SUP)
        {
            GameBoot.model.OnSupervisorLvUp(info.item, info.value);
        }
        else
        {
            GameBoot.model.OnDevourerLevelUp(info.item, System.Math.Max(info.value, GameBoot.model.FetchDevourer(info.item).lv));
        }
        Engine.Run(1.1f);
        Assert.True(AdviceUtil.FetchFinishedStage() >= stage);
        // The label must then show different text, that of a later stage.
        Assert.NotEqual(AdviceUtil.Info2Dec(info), pop.lblTips.text);
    }

    [Fact]
    public void IncomeStacksEveryMultiplier()
    {
        Own(2);
        var dev = GameBoot.model.FetchDevourer(2);
        // The expected unit income multiplies the base, the reputation rate, the expansion
        // multiplier at index 2 and the ad rate. With base 10, reputation rate 2, multiplier 1 and
        // ad rate 3, bUnitIncome must be 60.
        var unit = dev.bUnitIncomeBase * GlobalDef.rateReputationProfit * ExpendModel.EXPEND_MULTI_VALUE[2];
        // rateAdProfit is forced to 3 and put back after the check so later tests see the original
        // rate.
        int ad = GlobalDef.rateAdProfit;
        GlobalDef.rateAdProfit = 3;
        Assert.Equal(unit * 3, dev.bUnitIncome);
        GlobalDef.rateAdProfit = ad;
        // The base itself must equal CalOutputCoin at the business's level.
        Assert.Equal(DevourerUtil.CalOutputCoin(2, dev.lv), dev.bUnitIncomeBase);
    }
}
