/*
 * Tests the common pop-ups, the coin flight and the windows that pay for watching an ad, all
 * against one shared game. "tap WINDOW.child" presses a button, "screen" lists the open windows
 * and their children, and Engine.Run or GameBoot.RunUntil move time forward. Paid measures rewards
 * by recording every COIN_CHANGE payload while a single action runs. A test that needs a fresh
 * launch writes playerprefs.json into a new data folder and runs a separate host over a command
 * script. Because the class shares its GameBoot with the "game" collection, tests put back owned
 * businesses, the ad multiplier and no-fill flags in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text.Json.Nodes;
using AdNetwork;
using FairyGUI;
using UI.Common;
using UI.Lobby;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 4: the common pop-ups, the ad layer and the windows that pay for watching an ad.
/// </summary>
[Collection("game")]
public class AdTests
{
    private readonly GameBoot _game;

    public AdTests(GameBoot game)
    {
        _game = game;
    }

    /// <summary>
    /// Unlocks businesses 1 to count and leaves any that are already owned alone, so repeated calls
    /// are harmless; a count of 0 does nothing.
    /// </summary>
    private static void OwnBusinesses(int count)
    {
        for (int id = 1; id <= count; id++)
        {
            if (!GameBoot.model.HasDevourer(id))
            {
                GameBoot.model.OnDevourerUnlock(id);
            }
        }
    }

    /// <summary>
    /// The coin amounts added while the action runs.
    /// </summary>
    private static List<BigInteger> Paid(Action action)
    {
        var paid = new List<BigInteger>();
        // Other coin changes, such as auto collection, can arrive during the same action, so
        // callers look for their amount with Contains rather than expecting a single entry.
        Action<object> onCoin = o => paid.Add((BigInteger)o);
        Message.AddListener(MsgType.COIN_CHANGE, onCoin);
        action();
        Message.RemoveListener(MsgType.COIN_CHANGE, onCoin);
        return paid;
    }

    /// <summary>
    /// The two hours are over: the end time goes back and the next second's tick ends the bonus.
    /// </summary>
    private static void EndAdMultiplier()
    {
        // Sets adMultiEndUtc by reflection to one second ago; running 1.1 s lets at least one
        // whole second's tick notice that the bonus has ended.
        typeof(GameModel).GetProperty("adMultiEndUtc").SetValue(GameBoot.model, TimeUtils.UtcSecond - 1);
        Engine.Run(1.1f);
    }

    /// <summary>
    /// A data folder whose save has the tutorial done, plus the given JSON members.
    /// </summary>
    private static string SavedPrefs(string members = "")
    {
        var dir = GameBoot.NewDataDir();
        // Fifty-six '1' characters mark the tutorial as done; members must begin with a comma, as
        // in ",\"ipo_rounds\":1", to stay valid JSON.
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"guide_mark\":\"" + new string('1', 56) + "\"" + members + "}");
        return dir;
    }

    /// <summary>
    /// Business 1 collects by itself meanwhile, so the offline reward has a base.
    /// </summary>
    private static void WithAutoBusiness(Action action)
    {
        OwnBusinesses(1);
        var business = GameBoot.model.FetchDevourer(1);
        bool auto = business.autoCollect;
        business.autoCollect = true;
        try
        {
            action();
        }
        finally
        {
            // Puts the flag back even if an assertion fails, so later tests in the shared game see
            // business 1 as it was.
            business.autoCollect = auto;
        }
    }

    [Fact]
    public void AskAndConfirmPopupsCallTheirListenersAndClose()
    {
        int ok = 0, cancel = 0;
        WinTool.ShowAsk("Quit?", () => ok++);
        Assert.Contains("txtContent (GTextField) \"Quit?\"", _game.Cmd("screen"));
        _game.Cmd("tap ASK.btnConfirm");
        var ask = new AskWindow("Sure?", "", "No");
        // The confirm count stays at 1 after the cancel tap, which shows that cancelling does not
        // run the confirm listeners.
        ask.onCancel.Add(() => cancel++);
        ask.onConfirm.Add(() => ok++);
        WindowManager.Show(WindowId.ASK, ask);
        Assert.Contains("btnCancel (GButton) \"No\"", _game.Cmd("screen"));
        _game.Cmd("tap ASK.btnCancel");
        Assert.Equal(1, ok);
        Assert.Equal(1, cancel);
        Assert.True(GameBoot.Closed(WindowId.ASK));

        WinTool.ShowConfirm("No bait left", "");
        Assert.Contains("btnConfirm (GButton) \"OK\"", _game.Cmd("screen"));
        _game.Cmd("tap CONFIRM.btnConfirm");
        Assert.True(GameBoot.Closed(WindowId.CONFIRM));
    }

    [Fact]
    public void FlashTipHidesItselfAfterTwoSeconds()
    {
        WinTool.FlashTip("Not enough coins");
        Assert.Contains("txtTips (GTextField) \"Not enough coins\"", _game.Cmd("screen"));
        // After exactly two seconds the tip is still open; it must close within the next half
        // second.
        Engine.Run(2f);
        Assert.True(WindowManager.IsOpened(WindowId.FLASH_TIP));
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.FLASH_TIP), 0.5f));
    }

    [Fact]
    public void CoinsFlyToTheCoinCounter()
    {
        WindowManager.Open(WindowId.COIN_FLY);
        var frame = (UICoinFlyFrame)WindowManager.GetWindows<CoinFlyWindow>(WindowId.COIN_FLY)[0].contentPane;
        var coin = frame.GetChild("cvs7");
        var top = UICoinCom.topCom;
        // The coin's target is the counter's coin image in root coordinates; after the fade the
        // coin must sit within one unit of it.
        var dest = top.LocalToRoot(top.imgCoin.position, GRoot.inst);
        Assert.True(GameBoot.RunUntil(() => coin.alpha == 0, 4));
        Assert.Equal(dest.x, coin.x, 1f);
        Assert.Equal(dest.y, coin.y, 1f);
        Assert.True(GameBoot.Closed(WindowId.COIN_FLY));
    }

    [Fact]
    public void OfflineRewardOpensOnTheNextLaunchAfterThirtySecondsAway()
    {
        var dir = SavedPrefs();
        // A first launch with no saved leave time opens no offline reward.
        Assert.DoesNotContain("OFFLINE_RWD", GameBoot.RunHost(dir, "wait 15\nscreen\n"));
        // Ten minutes before the second that the first launch saved as its last.
        var file = Path.Combine(dir, "playerprefs.json");
        var prefs = JsonNode.Parse(File.ReadAllText(file));
        // leave_utc is stored as a string of UTC seconds; 600 is taken off, so the next launch
        // sees ten minutes away.
        prefs["leave_utc"] = (uint.Parse((string)prefs["leave_utc"]) - 600).ToString();
        File.WriteAllText(file, prefs.ToJsonString());
        // Splitting on "windows: " gives the text before any screen, then the first screen, then
        // the second; the first line of each part is its window list.
        var screens = GameBoot.RunHost(dir, "wait 15\nscreen\ntap OFFLINE_RWD.btnWatchAd\nwait 1\nscreen\n").Split("windows: ");
        Assert.Contains("OFFLINE_RWD", screens[1].Split('\n')[0]);
        Assert.Contains("lblOfflineSec (GTextField) \"离线10分", screens[1]);
        Assert.DoesNotContain("OFFLINE_RWD", screens[2].Split('\n')[0]);
        // Back a moment later: too short to pay.
        Assert.DoesNotContain("OFFLINE_RWD", GameBoot.RunHost(dir, "wait 15\nscreen\n"));
    }

    [Theory]
    [InlineData(WindowId.OFFLINE_RWD, "btnClose", 1)]
    [InlineData(WindowId.OFFLINE_RWD, "btnWatchAd", 5)]
    [InlineData(WindowId.AD_MULTI_RWD_ASK, "btnClose", 1)]
    public void RewardWindowsPayOnceOrFiveTimesAfterTheVideo(WindowId id, string button, int times)
    {
        WithAutoBusiness(() =>
        {
            // Away two hours, paid for one: the offline reward is capped at an hour of auto output.
            BigInteger reward = id == WindowId.OFFLINE_RWD ? DevourerUtil.CalCurOutputsInSec(false, true) * 3600 : 1000;
            // The offline window takes seconds away as a uint; the multiplier window takes the
            // reward itself.
            WindowManager.Open(id, id == WindowId.OFFLINE_RWD ? (object)7200u : reward);
            Assert.Contains(reward * times, Paid(() => _game.Cmd("tap " + id + "." + button)));
            Assert.True(GameBoot.Closed(id));
        });
    }

    [Fact]
    public void AVideoNotReadyPaysNothing()
    {
        const string scene = "scn_video_offline";
        // No fill for this scene means its video is never ready.
        AdClient.SetNoFillForTest(scene, true);
        WithAutoBusiness(() =>
        {
            BigInteger reward = DevourerUtil.CalCurOutputsInSec(false, true) * 100;
            WindowManager.Open(WindowId.OFFLINE_RWD, 100u);
            int videos = GameBoot.model.cntVideoAll;
            try
            {
                Assert.DoesNotContain(reward * 5, Paid(() => _game.Cmd("tap OFFLINE_RWD.btnWatchAd")));
                Assert.True(WindowManager.IsOpened(WindowId.OFFLINE_RWD));
                // The window stays open and no video is counted.
                Assert.Equal(videos, GameBoot.model.cntVideoAll);
            }
            finally
            {
                AdClient.SetNoFillForTest(scene, false);
                // Restores fill and reloads the ad so later tests find it ready.
                ADTrader.inst.Load(scene);
            }
            // Closing still pays one times 100 seconds of output.
            Assert.Contains(reward, Paid(() => _game.Cmd("tap OFFLINE_RWD.btnClose")));
        });
        Assert.True(GameBoot.Closed(WindowId.OFFLINE_RWD));
    }

    [Fact]
    public void AdButtonTriplesIncomeWithACountdown()
    {
        // Unlocks as many businesses as AD_MULTI_OPEN_SCENE.
        OwnBusinesses(GlobalDef.AD_MULTI_OPEN_SCENE);
        var btn = (UIBtnAdMultiRate)_game.shell.Find("MAIN.btnAd");
        try
        {
            _game.Cmd("tap MAIN.btnAd");
            _game.Cmd("tap AD_PROFIT_ASK.btnWatchAd");
            Assert.Equal(3, GlobalDef.rateAdProfit);
            var business = GameBoot.model.FetchDevourer(1);
            // Income while the bonus runs is three times the income without it.
            Assert.Equal(business.bUnitIncomeWithoutAdMulti * 3, business.bUnitIncome);
            Assert.Contains("AdProfitAskFrame (UIAdProfitAskFrame) ctrlState=1", _game.Cmd("screen"));
            Assert.StartsWith("剩余", btn.lblTimeLeft.text);
            Assert.False(btn.comTips.visible);
            _game.Cmd("tap AD_PROFIT_ASK.btnClose");
            Assert.True(GameBoot.Closed(WindowId.AD_PROFIT_ASK));
        }
        finally
        {
            EndAdMultiplier();
        }
        // Once the bonus has ended, the countdown label is empty.
        Assert.Equal("", btn.lblTimeLeft.text);
    }

    [Fact]
    public void AdMultiplierStacksTwoHoursPerVideoAndEndsOnTime()
    {
        EndAdMultiplier();
        var rates = new List<int>();
        Action<object> onRate = o => rates.Add(GlobalDef.rateAdProfit);
        Message.AddListener(MsgType.LOBBY_AD_PROFIT_RATE_CHANGE, onRate);
        try
        {
            uint now = TimeUtils.UtcSecond;
            DevourerUtil.UpdateAdProfit(true);
            // The range allows one second for a tick between reading the clock and the call; the
            // second video adds another 7200 s on top.
            Assert.InRange(GameBoot.model.adMultiEndUtc, now + 7200, now + 7201);
            DevourerUtil.UpdateAdProfit(true);
            Assert.InRange(GameBoot.model.adMultiEndUtc, now + 14400, now + 14401);
            Engine.Run(1.1f);
            Assert.Equal(3, GlobalDef.rateAdProfit);
        }
        finally
        {
            EndAdMultiplier();
            Message.RemoveListener(MsgType.LOBBY_AD_PROFIT_RATE_CHANGE, onRate);
        }
        Assert.Equal(1, GlobalDef.rateAdProfit);
        // The list holds exactly three rates: one per video and the 1 at the end, so the tick
        // during the bonus sends no change.
        Assert.Equal(new[] { 3, 3, 1 }, rates);
    }

    [Fact]
    public void DronePaysThirtySecondsAndEveryFourthOffersFiveTimes()
    {
        OwnBusinesses(4);
        var drone = UIFlyAdFrame.inst;
        BigInteger reward = 0;
        // Each drone visit either pays 30 seconds of output or opens the five-times offer; five
        // visits are enough to reach that offer.
        for (int i = 0; i < 5 && !WindowManager.IsOpened(WindowId.AD_MULTI_RWD_ASK); i++)
        {
            Assert.True(GameBoot.RunUntil(() => drone.visible, 30));
            reward = DevourerUtil.CalCurOutputsInSec(true) * 30;
            var paid = Paid(() => _game.Cmd("tap MAIN.comAdFly.holderFlyAd"));
            Assert.False(drone.visible);
            Assert.True(WindowManager.IsOpened(WindowId.AD_MULTI_RWD_ASK) || paid.Contains(reward));
        }
        // The offer shows the last thirty-second reward in the game's number format.
        Assert.Contains("lblCoin (GTextField) \"" + BigNumberUtil.Int2Str(reward, true) + "\"", _game.Cmd("screen"));
        float lvUpAt = GlobalDef.secNextAd4LvUp;
        Assert.Contains(reward * 5, Paid(() => _game.Cmd("tap AD_MULTI_RWD_ASK.btnWatchAd")));
        // Watching the video also pushes the next ad level-up offer 60 s later.
        Assert.Equal(lvUpAt + 60, GlobalDef.secNextAd4LvUp, 0.01f);
        Assert.True(GameBoot.Closed(WindowId.AD_MULTI_RWD_ASK));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AdBreakPlaysTheInterstitialAfterASecondAndCloses(bool ready)
    {
        const string scene = "scn_break";
        AdClient.SetNoFillForTest(scene, !ready);
        int shown = AdClient.shown.Count;
        WindowManager.Open(WindowId.AD_BREAK, scene);
        // Nothing is shown during the first 0.9 s; the window must close within the next half
        // second.
        Engine.Run(0.9f);
        Assert.Equal(shown, AdClient.shown.Count);
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.AD_BREAK), 0.5f));
        AdClient.SetNoFillForTest(scene, false);
        ADTrader.inst.Load(scene);
        // The interstitial counts as shown only when the ad had fill.
        Assert.Equal(ready ? shown + 1 : shown, AdClient.shown.Count);
    }

    [Fact]
    public void AdLevelUpGivesFreeLevelsInStepsOfFive()
    {
        OwnBusinesses(3);
        var business = GameBoot.model.FetchDevourer(3);
        int lv = business.lv;
        var played = new List<object>();
        Action<object> onPlay = o => played.Add(o);
        Message.AddListener(MsgType.LOBBY_AD_PLAY_LV_UP, onPlay);
        WindowManager.Open(WindowId.AD_LV_UP, business);
        int delta = UIAnmCfg.deltaLvAd4Up;
        Assert.Contains("lblLvupTips (GTextField) \"+" + delta, _game.Cmd("screen"));
        _game.Cmd("tap AD_LV_UP.btnWatchAd");
        Assert.True(GameBoot.Closed(WindowId.AD_LV_UP));
        Message.RemoveListener(MsgType.LOBBY_AD_PLAY_LV_UP, onPlay);
        Assert.True(delta >= 5 && delta % 5 == 0);
        Assert.Equal(lv + delta, business.lv);
        // One play message, carrying the business id 3.
        Assert.Equal(new object[] { 3 }, played);
    }

    [Fact]
    public void AdLevelUpOfferWaitsForItsCooldown()
    {
        OwnBusinesses(3);
        var business = GameBoot.model.FetchDevourer(3);
        Func<bool> offered = () =>
        {
            // Offered half the time only.
            for (int i = 0; i < 20; i++)
            {
                if (DevourerUtil.TryOpenAdLvUp(business))
                {
                    return true;
                }
            }
            return false;
        };
        GameUtil.OnAdUpOnce();
        // OnAdUpOnce sets the next offer time to now plus AD_LV_UP_IVT.
        Assert.Equal(Time.realtimeSinceStartup + GlobalDef.AD_LV_UP_IVT, GlobalDef.secNextAd4LvUp);
        Assert.False(offered());
        Engine.Run(GlobalDef.AD_LV_UP_IVT);
        // A drone flying meanwhile holds the offer back a few seconds.
        Assert.True(GameBoot.RunUntil(offered, 7));
        _game.Cmd("tap AD_LV_UP.btnClose");
        Assert.True(GameBoot.Closed(WindowId.AD_LV_UP));
        // Closing without a video restarts the wait too.
        Assert.False(offered());
    }

    [Fact]
    public void DroneAfterTheFirstIpoAsksForARating()
    {
        // The drone first appears within 23 s; one IPO round makes tapping it ask for a rating.
        var output = GameBoot.RunHost(SavedPrefs(",\"ipo_rounds\":1"), "wait 23\ntap MAIN.comAdFly.holderFlyAd\nscreen\n");
        Assert.Contains("windows: MAIN, RATE_US\n", output);
        // All five stars start lit.
        Assert.Contains("star5 (UIRateUsStar) ctrlState=1", output);
    }

    [Theory]
    [InlineData("star2", false)]
    [InlineData("star4", true)]
    public void RatingOpensTheStorePageForAGoodScoreAndAsksOnce(string star, bool store)
    {
        // Clears the done flag so the page can open again.
        PlayerPrefs.SetInt("rate_us_done", 0);
        int urls = Application.openedURLs.Count;
        RateUsWindow.OpenScorePage();
        _game.Cmd("tap RATE_US." + star);
        // Star 3 is lit only when the chosen score is four.
        Assert.Contains("star3 (UIRateUsStar) ctrlState=" + (store ? 1 : 0), _game.Cmd("screen"));
        _game.Cmd("tap RATE_US.btnRate");
        Assert.True(GameBoot.Closed(WindowId.RATE_US));
        Assert.Equal(store ? urls + 1 : urls, Application.openedURLs.Count);
        Assert.True(!store || Application.openedURLs[urls].StartsWith("market://details?id="));
        RateUsWindow.OpenScorePage();
        // The page opens once whatever the score, so a second call opens nothing.
        Assert.False(WindowManager.IsOpened(WindowId.RATE_US));
    }
}
