/*
 * Tests city expansion on the shared ExpendModel. Cities are unlocked, then the map and city
 * windows are opened by taps as a player would. Videos pay diamonds, and diamonds buy a weighted
 * firm draw that raises the drawn firm's level. Placed in a city's free or ad slot, a firm
 * multiplies one business's income. Because every test shares the model, helpers first set a known
 * state by unlocking the city or making a firm exist unplaced. Two tests instead start a separate
 * host from SAVE plus extra prefs, and UI tests end with CloseAll.
 */
using System.IO;
using AdNetwork;
using FairyGUI;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 7: the expansion map, the city screen, the firm draw and the firm slots.
/// </summary>
[Collection("game")]
public class ExpendTests
{
    /// <summary>
    /// SAVE is a JSON body without braces. HostWith adds the braces and appends extra fields, so
    /// those fields must start with a comma.
    /// </summary>
    private const string SAVE = "\"guide_mark\":\"11111111111111111111111111111111111111111111111111111111\",\"installation_utc\":\"1797186931\",\"install_version\":\"1.0.0\",\"ipo_reputation\":\"1000\"";
    private readonly GameBoot _game;

    public ExpendTests(GameBoot game)
    {
        _game = game;
    }

    private static ExpendModel E
    {
        get { return ExpendModel.instHack; }
    }

    /// <summary>
    /// Opens the map with the bottom button and taps the city, as a user does.
    /// </summary>
    private CityInst OpenCity(CITY_TYPE type)
    {
        // The city is unlocked only if needed. The bottom button opens the map, and the tap path
        // uses the enum's number, so a type with value 3 taps "itemCity3". The 0.5 second waits
        // let each window open. The model's CityInst is returned so tests can read its slots.
        if (!E.HasUnlockCity(type))
        {
            E.OnCityUnlocked(type);
        }
        _game.Cmd("tap MAIN.barBottom.btnExtend");
        _game.Cmd("wait 0.5");
        _game.Cmd("tap EXPEND_MAP.itemCity" + (int)type);
        _game.Cmd("wait 0.5");
        Assert.True(WindowManager.IsOpened(WindowId.EXPEND_CITY));
        return E.FetchCityInst(type);
    }

    /// <summary>
    /// A firm that exists and sits in no city.
    /// </summary>
    private static void IdleFirm(int id)
    {
        // If the firm is missing, one expansion creates it, and OnExpendOnce also raises a firm's
        // level. It is then taken out of any city.
        if (E.FetchFirmItem(id) == null)
        {
            E.OnExpendOnce(id);
        }
        E.OnFirmUnSet(id);
    }

    private static void CloseAll()
    {
        // Tips and dialogs close first, but the wait only checks the map and city windows.
        foreach (var id in new[] { WindowId.FLASH_TIP, WindowId.CONFIRM, WindowId.FIRM_OP, WindowId.EXTRACT_FIRM, WindowId.EXPEND_CITY, WindowId.EXPEND_MAP })
        {
            WindowManager.Close(id, false);
        }
        GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.EXPEND_MAP) && !WindowManager.IsOpened(WindowId.EXPEND_CITY), 2);
    }

    /// <summary>
    /// Any leftover tip is closed first, so the text read belongs to this tap. CONFIRM shows its
    /// text in txtContent and other tips in txtTips. The result is null when no tip opened.
    /// </summary>
    private string Tap(string path, WindowId tip = WindowId.FLASH_TIP)
    {
        WindowManager.Close(tip, false);
        _game.Cmd("tap " + path);
        _game.Cmd("wait 0.5");
        var text = WindowManager.IsOpened(tip) ? _game.shell.Find(tip + (tip == WindowId.CONFIRM ? ".txtContent" : ".txtTips")).text : null;
        WindowManager.Close(tip, false);
        return text;
    }

    private static string HostWith(string prefs, string input)
    {
        var dir = GameBoot.NewDataDir();
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{" + SAVE + prefs + "}");
        return GameBoot.RunHost(dir, input);
    }

    [Fact]
    public void ExpandButtonOpensTheMapOnceACityIsUnlocked()
    {
        // The expand hint is raised by a city unlock and cleared once the map opens.
        E.OnCityUnlocked(CITY_TYPE.BEI_JING);
        Assert.True(E.NeedTipCityExpend());
        _game.Cmd("tap MAIN.barBottom.btnExtend");
        Assert.True(WindowManager.IsOpened(WindowId.EXPEND_MAP));
        Assert.False(E.NeedTipCityExpend());
        _game.Cmd("tap EXPEND_MAP.btnClose");
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.EXPEND_MAP), 1));
    }

    [Fact]
    public void WithoutBusinessTenOrACityNothingUnlocksAndTheButtonTips()
    {
        // With only SAVE's prefs, the button shows TIPS_125 and neither an unlock tip nor the map
        // opens.
        var output = HostWith("", "wait 8\ntap MAIN.barBottom.btnExtend\nwait 0.2\nscreen\n");
        Assert.DoesNotContain("CITY_UNLOCK_TIP", output);
        Assert.DoesNotContain("EXPEND_MAP", output);
        Assert.Contains("\"" + GameText.TIPS_125 + "\"", output);
    }

    [Fact]
    public void ReputationUnlocksCitiesAndTheTipJoinsTheMap()
    {
        // SAVE carries reputation 1000 and has_top_scene_unlocked is added. The first dump shows
        // the unlock tip, and second is the text from the last dump on, whose first line lists the
        // open windows.
        var output = HostWith(",\"has_top_scene_unlocked\":1", "wait 8\nscreen\ntap CITY_UNLOCK_TIP.btnJoin\nwait 1\ntap EXPEND_MAP.itemCity3\nwait 1\nscreen\n");
        var second = output.Substring(output.LastIndexOf("windows:"));
        Assert.Contains("CityUnlockTipsFrame (UICityUnlockTipsFrame) ctrlCity=2\n    lblTips (GTextField) \"上海已解锁！\"", output);
        Assert.EndsWith(", EXPEND_MAP", second.Substring(0, second.IndexOf('\n')));
        Assert.Contains("itemCity2 (UICityItem) ctrlState=1 ctrlType=2 ctrlTips=1", second);
        // Tapping the locked city 3 opens its popTip instead of the city window.
        Assert.Contains("itemCity3 (UICityItem) ctrlState=0 ctrlType=3 ctrlTips=0\n      popTip (UICityTipPop) ctrlState=0\n        lblUnlockValue (GTextField) \"需要2100声望解锁\"", second);
    }

    [Fact]
    public void TappingAnUnlockedCityOpensItsSlotsAndFirms()
    {
        E.OnCityUnlocked(CITY_TYPE.GUANG_ZHOU);
        Assert.True(E.NeedTipCityClick(CITY_TYPE.GUANG_ZHOU));
        OpenCity(CITY_TYPE.GUANG_ZHOU);
        // The ad slot starts in state 1, which the ad-slot test sees turn to 0 once a video
        // unlocks it. The list holds ten firms.
        Assert.Equal(3, ((UI.Lobby.UICityIcon)_game.shell.Find("EXPEND_CITY.barCityExpend.iconCity")).ctrlCity.selectedIndex);
        Assert.Equal(1, ((UI.Lobby.UICityFirmSlot)_game.shell.Find("EXPEND_CITY.barCityExpend.slotAd")).ctrlState.selectedIndex);
        Assert.Equal(10, ((GList)_game.shell.Find("EXPEND_CITY.lstFirms")).numItems);
        // The city's click hint clears once the city is opened.
        Assert.False(E.NeedTipCityClick(CITY_TYPE.GUANG_ZHOU));
        CloseAll();
    }

    [Fact]
    public void WatchingTheVideoGivesDiamondsAndASkippedOneGivesNone()
    {
        OpenCity(CITY_TYPE.BEI_JING);
        var before = E.cntDiamond;
        // The reward is read before the tap. The label afterward shows the next reward, and the
        // diamond count is saved under "diamond_cnt".
        var rwd = E.FetchRwdAd2Diamond();
        _game.Cmd("tap EXPEND_CITY.btnAd2Diamond");
        Assert.Equal(before + rwd, E.cntDiamond);
        Assert.Equal("+" + E.FetchRwdAd2Diamond(), _game.shell.Find("EXPEND_CITY.btnAd2Diamond.lblCoin").text);
        Assert.Equal(E.cntDiamond, PlayerPrefs.GetInt("diamond_cnt", 0));
        AdClient.SetSkippedForTest("scn_video_diamond", true);
        _game.Cmd("tap EXPEND_CITY.btnAd2Diamond");
        AdClient.SetSkippedForTest("scn_video_diamond", false);
        Assert.Equal(before + rwd, E.cntDiamond);
        CloseAll();
    }

    [Fact]
    public void ExpandingPaysDiamondsDrawsAFirmAndFliesItIn()
    {
        OpenCity(CITY_TYPE.BEI_JING);
        var cost = E.FetchNextExpendCost();
        // Exactly one expansion's cost is added. lv is indexed by firm id 1 to 10, and slot 0 is
        // unused.
        E.AddDiamond(cost);
        var before = E.cntDiamond;
        int drawn = 0;
        System.Action<object> onDrawn = o => drawn = (int)o;
        Message.AddListener(MsgType.EXPEND_FIRM_EXTRECT, onDrawn);
        var lv = new int[11];
        for (int id = 1; id <= 10; id++)
        {
            lv[id] = E.FetchFirmLv(id);
        }
        _game.Cmd("tap EXPEND_CITY.btnExpend");
        Assert.True(WindowManager.IsOpened(WindowId.EXTRACT_FIRM));
        Assert.Equal(before - cost, E.cntDiamond);
        // The drawn id arrives through EXPEND_FIRM_EXTRECT after the draw animation, so frames run
        // for up to 8 seconds.
        Assert.True(GameBoot.RunUntil(() => drawn > 0, 8));
        Message.RemoveListener(MsgType.EXPEND_FIRM_EXTRECT, onDrawn);
        Assert.Equal(lv[drawn] + 1, E.FetchFirmLv(drawn));
        _game.Cmd("wait 1");
        _game.Cmd("tap EXTRACT_FIRM.btnClose");
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.EXTRACT_FIRM), 3));
        Assert.Equal(E.FetchNextExpendCost().ToString(), _game.shell.Find("EXPEND_CITY.btnExpend").text);
        // The cost grows after each expansion unless it is already at its 300 cap, which the cost
        // theory shows.
        Assert.True(E.FetchNextExpendCost() > cost || cost == 300);

        // With every diamond spent, the tap only shows TIPS_111 and no draw window opens.
        E.ConsumeDiamond(E.cntDiamond);
        Assert.Equal(GameText.TIPS_111, Tap("EXPEND_CITY.btnExpend"));
        Assert.False(WindowManager.IsOpened(WindowId.EXTRACT_FIRM));
        CloseAll();
    }

    [Fact]
    public void ClosingDuringTheSpinStillGivesTheDrawnFirm()
    {
        OpenCity(CITY_TYPE.BEI_JING);
        E.AddDiamond(E.FetchNextExpendCost());
        int drawn = 0;
        System.Action<object> onDrawn = o => drawn = (int)o;
        Message.AddListener(MsgType.EXPEND_FIRM_EXTRECT, onDrawn);
        var log = new StringWriter();
        var output = Debug.output;
        // Debug output is sent to log during the draw so that exceptions from timers firing after
        // the close can be found. The finally block restores it.
        Debug.output = log;
        try
        {
            _game.Cmd("tap EXPEND_CITY.btnExpend");
            // The approach takes 0.8 s, then the icons spin for about 4 s.
            _game.Cmd("wait 1.5");
            _game.Cmd("tap EXTRACT_FIRM.btnClose");
            Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.EXTRACT_FIRM), 3));
            // These 4 seconds let the spin finish after the window is gone.
            _game.Cmd("wait 4");
        }
        finally
        {
            Debug.output = output;
            Message.RemoveListener(MsgType.EXPEND_FIRM_EXTRECT, onDrawn);
        }
        Assert.True(drawn > 0);
        Assert.DoesNotContain("Exception", log.ToString());
        CloseAll();
    }

    [Fact]
    public void PlacingAFirmMultipliesItsBusinessIncomeUntilRemoved()
    {
        IdleFirm(1);
        var city = OpenCity(CITY_TYPE.SHANG_HAI);
        // firmFree holds the id of the firm in the free slot, with 0 for empty, so any firm there
        // is taken out first.
        if (city.firmFree > 0)
        {
            E.OnFirmUnSet(city.firmFree);
        }
        var income = GameModel.instHack.FetchDevourer(1).bUnitIncomeWithoutAdMulti;
        var eft = E.FetchFirmItem(1).eftValue;
        // List entry i is firm i + 1, so entry 0 opens FIRM_OP for firm 1.
        _game.Cmd("tap EXPEND_CITY.lstFirms.0");
        _game.Cmd("wait 0.5");
        _game.Cmd("tap FIRM_OP.btnSet");
        Assert.Equal(1, city.firmFree);
        // Once placed, firm 1's business earns its old income times the firm's eftValue, and the
        // saved cache also records the firm.
        Assert.Equal(income * eft, GameModel.instHack.FetchDevourer(1).bUnitIncomeWithoutAdMulti);
        Assert.Equal(1, ExpendInfo.FetchCache().citys[(int)CITY_TYPE.SHANG_HAI].firmFree);

        _game.Cmd("wait 0.5");
        _game.Cmd("tap EXPEND_CITY.barCityExpend.slotNormal");
        _game.Cmd("wait 0.5");
        // Tapping the filled slot opens FIRM_OP in state 1, which offers btnUnset. Unsetting
        // restores the income and clears the cache.
        Assert.Equal(1, ((UI.Lobby.UIFirmOpFrame)_game.shell.Find("FIRM_OP")).ctrlState.selectedIndex);
        _game.Cmd("tap FIRM_OP.btnUnset");
        Assert.Equal(0, city.firmFree);
        Assert.Equal(income, GameModel.instHack.FetchDevourer(1).bUnitIncomeWithoutAdMulti);
        Assert.Equal(0, ExpendInfo.FetchCache().citys[(int)CITY_TYPE.SHANG_HAI].firmFree);
        CloseAll();
    }

    [Fact]
    public void AdSlotUnlocksOnlyAfterAWatchedVideo()
    {
        var city = OpenCity(CITY_TYPE.SHEN_ZHENG);
        // firmAd is -1 while the ad slot is locked and 0 once it is unlocked but empty. A skipped
        // video leaves it locked.
        Assert.Equal(-1, city.firmAd);
        AdClient.SetSkippedForTest("scn_video_grid", true);
        _game.Cmd("tap EXPEND_CITY.barCityExpend.slotAd");
        AdClient.SetSkippedForTest("scn_video_grid", false);
        Assert.Equal(-1, city.firmAd);
        _game.Cmd("tap EXPEND_CITY.barCityExpend.slotAd");
        Assert.Equal(0, city.firmAd);
        Assert.Equal(0, ((UI.Lobby.UICityFirmSlot)_game.shell.Find("EXPEND_CITY.barCityExpend.slotAd")).ctrlState.selectedIndex);
        Assert.Equal(0, ExpendInfo.FetchCache().citys[(int)CITY_TYPE.SHEN_ZHENG].firmAd);
        CloseAll();
    }

    [Fact]
    public void FirmsFillTheFreeSlotThenTheUnlockedAdSlotElseTip()
    {
        IdleFirm(2);
        IdleFirm(3);
        IdleFirm(4);
        var city = OpenCity(CITY_TYPE.CHENG_DU);
        // Tapping the empty free slot opens a CONFIRM with TIPS_109.
        Assert.Equal(GameText.TIPS_109, Tap("EXPEND_CITY.barCityExpend.slotNormal", WindowId.CONFIRM));
        Tap("EXPEND_CITY.lstFirms.1");
        // Firm 2 fills the free slot. Firm 3 then gets TIPS_113 and stays out of any city, because
        // the ad slot is still locked.
        Assert.Null(Tap("FIRM_OP.btnSet"));
        Assert.Equal(2, city.firmFree);
        Tap("EXPEND_CITY.lstFirms.2");
        Assert.Equal(GameText.TIPS_113, Tap("FIRM_OP.btnSet"));
        Assert.Equal(CITY_TYPE.NONE, E.FetchFirmItem(3).city);
        // Unlocking the ad slot with a watched video lets firm 3 go there. Firm 4 then finds no
        // slot and gets TIPS_113.
        Tap("EXPEND_CITY.barCityExpend.slotAd");
        Tap("EXPEND_CITY.lstFirms.2");
        Assert.Null(Tap("FIRM_OP.btnSet"));
        Assert.Equal(3, city.firmAd);
        Assert.Equal(CITY_TYPE.CHENG_DU, E.FetchFirmItem(3).city);
        Tap("EXPEND_CITY.lstFirms.3");
        Assert.Equal(GameText.TIPS_113, Tap("FIRM_OP.btnSet"));
        Assert.False(E.CanFirmBeSet(3));
        // Firm 3 can't be set again once placed, and id 0 can't be set at all.
        Assert.False(E.CanFirmBeSet(0));
        CloseAll();
    }

    [Theory]
    [InlineData(0, 100, 120)]
    [InlineData(25, 300, 300)]
    public void ExpansionCostAndVideoRewardGrowThenCap(int count, int cost, int reward)
    {
        // For count 0 the cost is 100 and the reward 120. By count 25 both sit at 300.
        Assert.Equal(cost, ExpendUtil.CalExpendCost(count));
        Assert.Equal(reward, ExpendUtil.CalAd2DiamondRwd(count));
    }

    [Fact]
    public void DrawIsWeightedByFirmRatio()
    {
        var counts = new int[11];
        const int n = 100000;
        // The fixed seed makes the 100000 draws repeat from run to run.
        Random.InitState(7);
        for (int i = 0; i < n; i++)
        {
            counts[DevourerInfoSet.RandomExpendId()]++;
        }
        Assert.Equal(0, counts[0]);
        for (int id = 1; id <= 10; id++)
        {
            // firmRatio is in units of 1e7. A ratio of 1500000 expects a share of 0.15, accepted
            // from 0.14 to 0.16, and id 0 must never be drawn.
            Assert.InRange(counts[id] / (double)n, DevourerInfoSet.FetchInfo(id).firmRatio / 1e7 - 0.01, DevourerInfoSet.FetchInfo(id).firmRatio / 1e7 + 0.01);
        }
    }

    [Fact]
    public void FirmLevelSetsItsMultiplierWhichCountsOnlyWhilePlaced()
    {
        IdleFirm(5);
        E.OnCityUnlocked(CITY_TYPE.BEI_JING);
        var city = E.FetchCityInst(CITY_TYPE.BEI_JING);
        if (city.firmFree > 0)
        {
            E.OnFirmUnSet(city.firmFree);
        }
        var lv = E.FetchFirmLv(5);
        E.OnExpendOnce(5);
        Assert.Equal(lv + 1, E.FetchFirmLv(5));
        // eftValue is the level times 10, so level 3 gives 30.
        Assert.Equal((lv + 1) * 10, E.FetchFirmItem(5).eftValue);
        // EXPEND_MULTI_VALUE for the firm is 1 while it is unplaced. It equals eftValue while
        // placed, follows further level-ups, and falls back to 1 when the firm is unset.
        Assert.Equal(1, ExpendModel.EXPEND_MULTI_VALUE[5]);
        E.OnFirmSet(CITY_TYPE.BEI_JING, 5, false);
        Assert.Equal((lv + 1) * 10, ExpendModel.EXPEND_MULTI_VALUE[5]);
        E.OnExpendOnce(5);
        Assert.Equal((lv + 2) * 10, ExpendModel.EXPEND_MULTI_VALUE[5]);
        E.OnFirmUnSet(5);
        Assert.Equal(1, ExpendModel.EXPEND_MULTI_VALUE[5]);
    }
}
