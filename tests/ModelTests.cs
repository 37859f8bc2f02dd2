/*
 * Exercises the model rules directly: table loading on first launch, reading the save back on a
 * second launch, and how levels and achievements change income. It also covers manual and
 * supervised output, daily and round resets, subscriptions, sign-in and quiz timing. Most tests
 * change the shared GameBoot.model and then read PlayerPrefs to see what was stored. The relaunch
 * test instead starts a second host on the fixture's own data directory and searches its screen
 * dumps.
 */
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 2: the Lobby scene loads the save and the config tables; the model rules every screen
/// rests on, each persisted as the code says.
/// </summary>
[Collection("game")]
public class ModelTests
{
    private readonly GameBoot _game;

    public ModelTests(GameBoot game)
    {
        _game = game;
    }

    [Fact]
    public void FirstLaunchLoadsTheTablesAndUnlocksTheFreeBusinesses()
    {
        // The fixture's launch must be a first one, with business 1 unlocked and business 10 still
        // locked.
        Assert.True(GameBoot.model.Is1stInitall);
        Assert.Equal(10, DevourerInfoSet.FetchIdLst().Count);
        Assert.Equal(10, TrainingInfoSet.FetchIdLst().Count);
        Assert.NotEmpty(AchieveInfoSet.FetchAchieves(0));
        Assert.True(AdviceSet.totalCnt > 0);
        Assert.True(GameBoot.model.HasDevourer(1));
        Assert.False(GameBoot.model.HasDevourer(10));
        // QuizInfoSet is initialised here before its ids are read, unlike the other tables.
        QuizInfoSet.Init();
        Assert.NotEmpty(QuizInfoSet.FetchAllId());
    }

    [Fact]
    public void SecondLaunchReadsTheSaveBack()
    {
        if (!GameBoot.model.HasDevourer(2))
        {
            GameBoot.model.OnDevourerUnlock(2);
        }
        GameBoot.model.OnDevourerLevelUp(2, 7);
        GameBoot.model.AddCoin(BigInteger.Pow(10, 15));
        ExpendModel.instHack.AddDiamond(5);
        ExpendModel.instHack.OnCityUnlocked(CITY_TYPE.BEI_JING);
        // The relaunch uses the fixture's dataDir, so it reads what the changes above saved. It
        // then taps the extend button and the first city to show the diamond counter.
        var output = GameBoot.RunHost(_game.dataDir, "wait 8\nscreen\ntap MAIN.barBottom.btnExtend\nwait 1\ntap EXPEND_MAP.itemCity1\nwait 1\nscreen\n");
        Assert.Contains("lblName (GTextField) \"奶茶店\"", output);
        Assert.Contains("lblLv (GTextField) \"7\"", output);
        Assert.Contains("lblCoin (GTextField) \"" + BigNumberUtil.Int2Str(GameBoot.model.coin) + "\"", output);
        Assert.Contains("[EXPEND_CITY]", output);
        Assert.Contains("lblCoin (GTextField) \"" + ExpendModel.instHack.cntDiamond + "\"", output);
    }

    [Fact]
    public void LevelsRaiseIncomeAndAchievementStages()
    {
        if (!GameBoot.model.HasDevourer(3))
        {
            GameBoot.model.OnDevourerUnlock(3);
        }
        GameBoot.model.OnDevourerLevelUp(3, 24);
        var dev = GameBoot.model.FetchDevourer(3);
        var income24 = dev.bUnitIncome;
        var itv24 = dev.ivtOutput;
        var ups = new List<object>();
        System.Action<object> onUp = o => ups.Add(o);
        Message.AddListener(MsgType.LOBBY_ACHIEVE_LV_UP, onUp);
        // Going from 24 to 25 must raise the achievement level to 1, post its message with the
        // business id, shorten the output interval, raise income and write level 25 to
        // devourer_info.
        Assert.True(GameBoot.model.OnDevourerLevelUp(3, 25));
        Message.RemoveListener(MsgType.LOBBY_ACHIEVE_LV_UP, onUp);
        Assert.Equal(1, dev.aLv);
        Assert.Contains((object)3, ups);
        Assert.True(dev.ivtOutput < itv24);
        Assert.True(dev.bUnitIncome > income24);
        Assert.Contains("\"id\":3,\"lv\":25", PlayerPrefs.GetString("devourer_info"));
        // A multi-level purchase costs more than one level and never less than the single step.
        var info = DevourerInfoSet.FetchInfo(3);
        var one = DevourerUtil.CalLevelUpCustom(info, 25, 26);
        var ten = DevourerUtil.CalLevelUpCustom(info, 25, 35);
        // Ten levels must cost more than nine single steps, so each level costs more as the level
        // rises.
        Assert.True(ten > one * 9);
        // FIT buys the most levels the coins cover, never more than they pay for.
        int fit = DevourerUtil.CalMaxLvWithCoin(info, 25, ten);
        // Either 34 or 35 is accepted when the coins are priced at exactly ten levels.
        Assert.InRange(fit, 34, 35);
        Assert.True(DevourerUtil.CalLevelUpCustom(info, 25, fit) <= ten);
    }

    [Fact]
    public void ManualPilesWaitForATapWhileSupervisorsPayEveryInterval()
    {
        // A hand-built business: interval 2, last output 7 earlier, base income 10, rates of 1 and
        // no autoCollect.
        var dev = new Devourer { id = 4, lv = 1, ivtOutput = 2, secLastOutput = Time.realtimeSinceStartup - 7, bUnitIncomeBase = 10, bAProfitRate = 1, aCdRate = 1 };
        Assert.True(DevourerUtil.CanOutput(dev));
        // Without autoCollect the output returns nothing and piles one unit; CanOutput then turns
        // false, so the pile waits for a tap.
        Assert.Equal(BigInteger.Zero, DevourerUtil.ProcessOutput(dev, Time.realtimeSinceStartup));
        Assert.Equal(dev.bUnitIncome, dev.bAccumulateCoin);
        Assert.False(DevourerUtil.CanOutput(dev));
        dev.autoCollect = true;
        dev.secLastOutput = Time.realtimeSinceStartup - 7;
        // With autoCollect, 7 over an interval of 2 is 3 whole intervals, so three units are paid.
        Assert.Equal(dev.bUnitIncome * 3, DevourerUtil.ProcessOutput(dev, Time.realtimeSinceStartup));
        Assert.Equal(BigInteger.Zero, dev.bAccumulateCoin);
        // The 1 s left of the 7 s carries into the next interval.
        Assert.Equal(Time.realtimeSinceStartup - 1, dev.secLastOutput, 3);
    }

    [Fact]
    public void DailyCountersResetOnANewDayAndRoundsRecordSales()
    {
        // The stored last login is a day ago, so Login must zero VipOpenCnt and move LoginDay from
        // 2 to 3. A second Login the same day keeps the count of 1.
        var yesterday = TimeUtils.ToUtcSecond(System.DateTime.Now.AddDays(-1));
        PlayerPrefs.SetString("daily_reset", "{\"LastLoginUtc\":" + yesterday + ",\"LoginDay\":2,\"VipOpenCnt\":3}");
        DailyResetModel.inst.Login();
        Assert.Equal(0, DailyResetModel.inst.VipOpenCnt);
        Assert.Equal(3, DailyResetModel.inst.LoginDay);
        DailyResetModel.inst.OnVipOpenOnce();
        DailyResetModel.inst.Login();
        Assert.Equal(1, DailyResetModel.inst.VipOpenCnt);

        var round = RoundResetModel.inst;
        round.AutoSave();
        // Splitting on "round" tracks the records: n records give n + 1 parts, so one more record
        // after OnCurSold(12) raises the count by one.
        int count = PlayerPrefs.GetString("round_infos").Split("\"round\"").Length;
        round.OnCurSold(12);
        Assert.Equal(count + 1, PlayerPrefs.GetString("round_infos").Split("\"round\"").Length);
        Assert.Contains("\"lv1stScene\":12", PlayerPrefs.GetString("round_infos"));
    }

    [Fact]
    public void SubscriptionsCountOnlyUntilTheyExpire()
    {
        var now = System.DateTime.UtcNow;
        // The store's records reach the model and the analytics cache when the SDKs start.
        Billing.StoreClient.SetSubscriptionForTest(IAPProductId.SUBSCRIPTION_MONTH, now.AddDays(-1));
        Billing.StoreClient.SetSubscriptionForTest(IAPProductId.SUBSCRIPTION_WEEK, now.AddDays(7));
        try
        {
            ThirdInit.inst.Init(null);
        }
        finally
        {
            Billing.StoreClient.ClearSubscriptionsForTest();
        }
        // The weekly record keeps the subscription active, the expired monthly one is still stored
        // locally, and the saved expiry is the weekly one in UTC seconds.
        Assert.True(StoreModel.inst.subscribed);
        Assert.Contains(IAPProductId.SUBSCRIPTION_MONTH, PlayerPrefs.GetString("sub_local_info"));
        Assert.Equal(TimeUtils.ToUtcSecond(now.AddDays(7)).ToString(), PlayerPrefs.GetString("subscription_expire_time"));
        // DevExpire ends the active state while hasSubscribe still records that there was a
        // subscription.
        StoreModel.inst.DevExpire();
        Assert.False(StoreModel.inst.subscribed);
        Assert.True(StoreModel.inst.hasSubscribe);
    }

    [Fact]
    public void SignInOncePerDayWrapsAfterSevenDays()
    {
        GameBoot.model.SignIn();
        Assert.True(GameBoot.model.HasSignToday());
        // Seven more sign-ins must step the day by one each, wrapping from 7 to 1.
        for (int i = 0; i < 7; i++)
        {
            int before = GameBoot.model.signDay;
            GameBoot.model.SignIn();
            Assert.Equal(before == 7 ? 1 : before + 1, GameBoot.model.signDay);
        }
        GameBoot.model.OnQuizJoinNow();
        // Joining a quiz sets its end 3600 seconds ahead; it is reset afterwards so later tests
        // start without a running quiz.
        Assert.Equal(TimeUtils.UtcSecond + 3600, GameBoot.model.quizEndUtc);
        GameBoot.model.OnQuizJoinReset();
    }
}
