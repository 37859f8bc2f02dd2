/*
 * Tests the IPO sale: in the booted game for the sell screen, the skipped video and the rate
 * formulas, and through child host runs for the sales, which reset the game. Play writes a
 * second-launch save with all 56 guide marks set, runs the script and returns its screens with the
 * saved prefs. The two sale scripts run lazily, once each, and are shared by several facts. Their
 * saves land in static fields as a side effect of the Lazy value, so each fact reads .Value before
 * it reads the save. Screen 0 is the output before the first dump.
 */
using System;
using System.IO;
using System.Numerics;
using System.Text.Json;
using AdNetwork;
using UI.Lobby;
using Xunit;

/// <summary>
/// Part 6: IPO, selling the company for reputation. A sale resets the game, so sales run the host
/// as a child process on a pre-written save; the screen and the save it leaves are checked.
/// </summary>
[Collection("game")]
public class IpoTests
{
    private readonly GameBoot _game;

    public IpoTests(GameBoot game)
    {
        _game = game;
    }

    /// <summary>
    /// Unix seconds; used as the install time and as the base for the cooldown bounds.
    /// </summary>
    private static long Now
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    /// <summary>
    /// Starts the host on a second launch with these saved values (or, with none, on what dir holds),
    /// waits for the lobby, types the input; returns the screens (split at "windows: ") and the save
    /// it leaves.
    /// </summary>
    private static string[] Play(string prefs, string input, out JsonElement saved, string dir = null)
    {
        // With prefs null, the file already in dir is kept, so a second run continues the first.
        // The prefs text is concatenated into JSON, so it must begin with a comma.
        dir = dir ?? GameBoot.NewDataDir();
        var file = Path.Combine(dir, "playerprefs.json");
        if (prefs != null)
        {
            File.WriteAllText(file, "{\"installation_utc\":\"" + Now + "\",\"install_version\":\"1.0.0\",\"guide_mark\":\"" + new string('1', 56) + "\"" + prefs + "}");
        }
        var output = GameBoot.RunHost(dir, "wait 6\n" + input, "GAME_OFFLINE", "1");
        // The save is read after RunHost returns, so it is whatever the host left.
        saved = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
        return output.Split("windows: ");
    }

    /// <summary>
    /// 300,000,000 coins both held and earned this round.
    /// </summary>
    private const string Rich = ",\"coin_rounds\":\"300000000\",\"coin_cnt\":\"300000000\"";
    /// <summary>
    /// Levels business 9, opens the IPO screen and taps its level-up button to reach the sell
    /// question.
    /// </summary>
    private const string ToAsk = "tap MAIN.comGrowth.lstGrowth.9.GrowthItem.btnLevelUp\ntap MAIN.barBottom.btnReset\nwait 0.5\ntap btnLevelUp\nwait 0.5\n";

    /// <summary>
    /// Default until the matching Lazy has run.
    /// </summary>
    private static JsonElement _soldSave, _adSoldSave;

    // The plain sale, its replay, a second IPO click, then the prestige bubble.
    private static readonly Lazy<string[]> _sold = new Lazy<string[]>(() => Play(Rich, ToAsk
        + "screen\ntap btnIpo\nwait 1\nscreen\nwait 4.75\nscreen\nwait 3\nscreen\n"
        + "tap MAIN.barBottom.btnReset\nwait 0.5\nscreen\ntap IPO.btnClose\nwait 1\n"
        + "tap MAIN.comGrowth.lstGrowth.10.PrestigeCom.comLvUpTips\nwait 1\nscreen\n", out _soldSave));

    // The sale after the keep-shop video, then the cooldown cleared by the other video.
    private static readonly Lazy<string[]> _adSold = new Lazy<string[]>(() => Play(Rich, ToAsk
        + "tap btnWatchAd\nwait 12\ntap MAIN.barBottom.btnReset\nwait 0.5\nscreen\ntap btnAd4CD\nwait 0.5\nscreen\n", out _adSoldSave));

    [Fact]
    public void IpoButtonOpensTheSellScreen()
    {
        // Adds exactly the next target, so the progress reads 100%.
        GameModel.instHack.AddCoin(IPOUtil.FetchNextTgt());
        _game.Cmd("tap MAIN.barBottom.btnReset");
        var frame = (UIIPOFrame)WindowManager.GetWindows<IpoWindow>(WindowId.IPO)[0].contentPane;
        var board = (UIIpoBoardCom)frame.GetChild("comBoard");
        // The board's target label fills in asynchronously, so the test waits up to three seconds
        // for it.
        Assert.True(GameBoot.RunUntil(() => board.lblTgt.text != "", 3));
        Assert.Equal("累计赚取200.00M即可上市", frame.lblIpoReq.text);
        Assert.Equal("100%", frame.lblPg.text);
        Assert.Equal(0, frame.ctrlState.selectedIndex);
        Assert.Equal("*300", frame.lblNextValue.text);
        Assert.NotEmpty(frame.comUnlock.lblNeed.text);
        Assert.Equal("(200,000,000)", board.lblTgtAll.text);
        Assert.NotEmpty(board.lblSec.text);
        _game.Cmd("tap IPO.btnClose");
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.IPO), 2));
        // The closed board's tips timer and render ticker went with it.
        Assert.False(GameBoot.Hooked(board));
    }

    [Theory]
    [InlineData(0, "100000000", "FlashTipFrame (UIFlashTipFrame)\n    txtTips (GTextField) \"本轮已赚100M，还不能上市\"")]
    [InlineData(0, "200000000", "lblIpoReq (GTextField) \"累计赚取200.00M即可上市\"")]
    [InlineData(1, "0", "lblIpoReq (GTextField) \"累计赚取100.00B即可上市\"")]
    [InlineData(3, "0", "lblIpoReq (GTextField) \"累计赚取25.00aa即可上市\"")]
    public void IpoTargetPerRound(int rounds, string coins, string shown)
    {
        var screens = Play(",\"ipo_rounds\":" + rounds + ",\"coin_rounds\":\"" + coins + "\"", "tap MAIN.barBottom.btnReset\nwait 0.5\nscreen\n", out _);
        Assert.Contains(shown, screens[1]);
        // Only the 100M row is short of its target; it shows a flash tip instead of opening the
        // IPO screen.
        Assert.Equal(coins == "100000000", !screens[1].StartsWith("MAIN, IPO"));
    }

    [Fact]
    public void SellScreenOnceEveryCityIsUnlocked()
    {
        var screens = Play(",\"ipo_rounds\":5,\"ipo_reputation\":\"9300\",\"has_top_scene_unlocked\":1", "tap MAIN.barBottom.btnReset\nwait 0.5\nscreen\n", out _);
        Assert.Contains("lblCurProfit (GTextField) \"声望收益x93\"", screens[1]);
        Assert.Contains("lblNeed (GTextField) \"先开发完现有的城市吧\"", screens[1]);
    }

    [Fact]
    public void SellingResetsTheRoundForReputationAndDiamonds()
    {
        var screens = _sold.Value;
        Assert.Contains("lblTips (GTextField) \"上市后获得300声望和100钻石\"\n", screens[1]);
        Assert.Contains("lblRateNext (GTextField) \"3\"\n    lblRateAdNext (GTextField) \"4\"", screens[1]);
        Assert.Contains("IPOFrame (UIIPOFrame) ctrlState=1\n", screens[5]);
        Assert.Equal(1, _soldSave.GetProperty("ipo_rounds").GetInt32());
        Assert.Equal("300", _soldSave.GetProperty("ipo_reputation").GetString());
        Assert.Equal("0", _soldSave.GetProperty("coin_cnt").GetString());
        Assert.Equal(100, _soldSave.GetProperty("diamond_cnt").GetInt32());
        // 10,800 seconds is three hours, the same cooldown AdClearsTheIpoCooldown reads as
        // 03:00:00.
        Assert.InRange(long.Parse(_soldSave.GetProperty("ipo_next_utc").GetString()) - Now, 10700, 10800);
        // Business 1 is back at level 1 after the reset.
        Assert.Contains("{\"id\":1,\"lv\":1,", _soldSave.GetProperty("devourer_info").GetString());
    }

    [Fact]
    public void AfterTheSaleTheCountUpFliesToTheBadgeAndCloses()
    {
        var screens = _sold.Value;
        Assert.StartsWith("MAIN, IPO, IPO_ASK, IPO_RUN\n", screens[2]);
        Assert.Contains("ctrlState=0\n    lblCoin (GTextField) \"*0\"\n    lblDelta (GTextField) \"+300\"", screens[2]);
        // The counter runs from *0 to *300 while the delta stays +300.
        Assert.Contains("ctrlState=2\n    lblCoin (GTextField) \"*300\"\n    lblDelta (GTextField) \"+300\"\n    lblAllProfit (GTextField) \"总收益x3\"", screens[3]);
        Assert.StartsWith("MAIN\n", screens[4]);
        Assert.Contains("lblCoin (GTextField) \"0\"", screens[4]);
    }

    [Fact]
    public void PrestigeBubbleChangesTheBadge()
    {
        var screens = _sold.Value;
        Assert.Contains("PrestigeCom (UIPrestigeCom)\n            PrestigeLv1Com (UIPrestigeLv1Com)\n            lblMulti (GTextField) \"X3\"\n            comLvUpTips", screens[4]);
        Assert.Contains("PrestigeCom (UIPrestigeCom)\n            PrestigeLv2Com (UIPrestigeLv2Com)\n            lblMulti (GTextField) \"X3\"\n", screens[6]);
        Assert.DoesNotContain("comLvUpTips", screens[6]);
        Assert.Equal(1, _soldSave.GetProperty("prestige_lv").GetInt32());
    }

    [Fact]
    public void SellingAfterTheAdKeepsCoinsAndShops()
    {
        // Read only to run the script and fill _adSoldSave.
        _ = _adSold.Value;
        Assert.Equal(1, _adSoldSave.GetProperty("ipo_rounds").GetInt32());
        // The ad keeps the shops but the reputation is the plain 300, not the 400 of its label.
        Assert.Equal("300", _adSoldSave.GetProperty("ipo_reputation").GetString());
        // Coins survive the sale while the round's earnings restart.
        Assert.True(BigInteger.Parse(_adSoldSave.GetProperty("coin_cnt").GetString()) > 290000000);
        Assert.True(BigInteger.Parse(_adSoldSave.GetProperty("coin_rounds").GetString()) < 1000);
        Assert.Contains("{\"id\":1,\"lv\":2,", _adSoldSave.GetProperty("devourer_info").GetString());
    }

    [Fact]
    public void AdClearsTheIpoCooldown()
    {
        var screens = _adSold.Value;
        Assert.Contains("IPOFrame (UIIPOFrame) ctrlState=1\n", screens[1]);
        Assert.Matches("lblNextCd \\(GTextField\\) \"(03:00:00|02:59:5\\d)\"", screens[1]);
        Assert.Contains("IPOFrame (UIIPOFrame) ctrlState=0\n", screens[2]);
        Assert.DoesNotContain("lblNextCd", screens[2]);
        // The video moves the next sale time to the present, within the last minute.
        Assert.InRange(long.Parse(_adSoldSave.GetProperty("ipo_next_utc").GetString()), Now - 60, Now);
    }

    [Fact]
    public void CooldownHidesTheSellButton()
    {
        var screens = Play(",\"ipo_rounds\":1,\"ipo_next_utc\":\"" + (Now + 5000) + "\",\"coin_rounds\":\"200000000000\"", "tap MAIN.barBottom.btnReset\nwait 0.5\ntap IPO.btnLevelUp\nwait 0.5\nscreen\n", out _);
        // The tap on the hidden button fails before the first dump, so its error lands in screen
        // 0.
        Assert.Contains("error: IPO.btnLevelUp is hidden", screens[0]);
        Assert.StartsWith("MAIN, IPO\n", screens[1]);
    }

    [Fact]
    public void RoundStatsOfAnEarlierLaunchCountAtTheSale()
    {
        // Ten minutes away, so the first launch offers the offline video.
        var dir = GameBoot.NewDataDir();
        // The first launch watches the offline video; the second, on the same folder, sells. The
        // round record keeps that earlier video and the time of both launches.
        Play(Rich + ",\"leave_utc\":\"" + (Now - 600) + "\"", "wait 10\ntap OFFLINE_RWD.btnWatchAd\nwait 1\n", out _, dir);
        Play(null, ToAsk + "tap btnIpo\nwait 9\n", out var saved, dir);
        var sold = JsonDocument.Parse(saved.GetProperty("round_infos").GetString()).RootElement.GetProperty("lstRoundData")[0];
        Assert.NotEqual(0u, sold.GetProperty("utcSale").GetUInt32());
        Assert.InRange(sold.GetProperty("totalSec").GetInt32(), 17, 60);
        Assert.Equal(1, sold.GetProperty("cntVideo").GetInt32());
    }

    [Fact]
    public void SkippedKeepShopVideoSellsNothing()
    {
        GameModel.instHack.AddCoin(IPOUtil.FetchNextTgt());
        var rounds = GameModel.instHack.ipoRounds;
        // The skip flag is reset in finally, and the windows are closed, so the shared game is
        // unaffected.
        AdClient.SetSkippedForTest("scn_video_keepshop", true);
        try
        {
            _game.Cmd("tap MAIN.barBottom.btnReset");
            _game.Cmd("wait 0.5");
            _game.Cmd("tap IPO.btnLevelUp");
            _game.Cmd("wait 0.5");
            _game.Cmd("tap IPO_ASK.btnWatchAd");
            _game.Cmd("wait 3");
            var ask = (UIIPOAskFrame)WindowManager.GetWindows<IpoAskWindow>(WindowId.IPO_ASK)[0].contentPane;
            // After the skipped video the question stays in state 0 and no sale starts.
            Assert.Equal(0, ask.ctrlState.selectedIndex);
            Assert.False(WindowManager.IsOpened(WindowId.IPO_RUN));
            Assert.Equal(rounds, GameModel.instHack.ipoRounds);
        }
        finally
        {
            AdClient.SetSkippedForTest("scn_video_keepshop", false);
            WindowManager.Close(WindowId.IPO_ASK, false);
            WindowManager.Close(WindowId.IPO, false);
        }
    }

    [Theory]
    [InlineData("0", 3f, 4f, 1)]
    [InlineData("250", 2.2f, 2.6f, 2)]
    public void NextRateAndReputationRate(string reputation, float rate, float adRate, int profitRate)
    {
        var old = GameModel.instHack.bIpoReputation;
        // Reputation is swapped for the check and restored in finally, because the game is shared.
        GameModel.instHack.bIpoReputation = BigInteger.Parse(reputation);
        try
        {
            Assert.Equal(rate, IPOUtil.CalNextRate(false));
            Assert.Equal(adRate, IPOUtil.CalNextRate());
            Assert.Equal(profitRate, (int)IPOUtil.CalRptRate());
        }
        finally
        {
            GameModel.instHack.bIpoReputation = old;
        }
    }

    [Theory]
    [InlineData(0, false, 300)]
    [InlineData(3, true, 3200)]
    public void ReputationPerRoundWithAndWithoutAd(int round, bool ad, int reputation)
    {
        // Reputation for a round depends only on the round and on the ad: 300 for round 0 without
        // it, 3200 for round 3 with it.
        Assert.Equal(reputation, (int)IPOUtil.FetchIpoReputation(round, ad));
    }
}
