/*
 * Tests the fly cluster against the one booted game that GameBoot shares across the "game"
 * collection. The lobby button counts watched videos toward five, and the ask window spends them
 * to start the swarm. Wingmen the player touches in the swarm are counted into the reward window,
 * which pays coins and returns to the ask. A tuning panel writes the swarm's static settings.
 * Tests drive the UI through host commands, through a separate host process fed a prefs file, or
 * through direct model calls. Game state and statics are shared, so each test closes what it
 * opened and restores ad flags and settings in finally blocks.
 */
using System.Collections.Generic;
using System.Numerics;
using AdNetwork;
using DG.Tweening;
using FairyGUI;
using UI.Lobby;
using Xunit;

/// <summary>
/// Part 9: the fly cluster: the button and the ask window fed by videos, the swarm, its reward and
/// the tuning panel.
/// </summary>
[Collection("game")]
public class ClusterTests
{
    /// <summary>
    /// The collection fixture that xUnit injects. Its Cmd and shell drive the in-process game.
    /// </summary>
    private readonly GameBoot _game;

    public ClusterTests(GameBoot game)
    {
        _game = game;
    }

    /// <summary>
    /// Takes the first window open under the id, so callers open that window just before calling.
    /// </summary>
    private static T Top<T>(WindowId id) where T : WindowExtend
    {
        return WindowManager.GetWindows<T>(id)[0];
    }

    /// <summary>
    /// Each window is closed with false. Frames then run for up to 2 seconds of game time until
    /// none of the ids reports open, so the next test starts without them.
    /// </summary>
    private static void CloseAll(params WindowId[] ids)
    {
        foreach (var id in ids)
        {
            WindowManager.Close(id, false);
        }
        GameBoot.RunUntil(() => System.Array.TrueForAll(ids, id => !WindowManager.IsOpened(id)), 2);
    }

    [Fact]
    public void ClusterButtonCountsVideosAndTheFirstStartShowsTheSweepGuide()
    {
        // A player past the IPO tutorial: the speed-up ad is on the main screen, the sweep guide unseen.
        var dir = GameBoot.NewDataDir();
        // The prefs file must be written before RunHost so that the child boots from this save.
        // The URL root points under "/none", where the local server has no files and answers 404.
        System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "playerprefs.json"),
            "{\"guide_mark\":\"11111111111111001111111111111111111111111111111111111111\",\"ipo_rounds\":1,\"installation_utc\":\"1797187012\",\"install_version\":\"1.0.0\"}");
        // Four videos are watched, then the ask is opened. A fifth video is watched and the ask is
        // opened again, then confirm is tapped and the guide frame is tapped. Each "screen" prints
        // one window dump.
        var output = GameBoot.RunHost(dir, "wait 8\nscreen\ntap MAIN.btnAd\ntap btnWatchAd\ntap btnWatchAd\ntap btnWatchAd\ntap btnWatchAd\n"
            + "tap btnClose\nwait 1\ntap MAIN.btnCluster\nscreen\ntap btnConfirm\ntap btnClose\nwait 1\n"
            + "tap MAIN.btnAd\ntap btnWatchAd\ntap btnClose\nwait 1\ntap MAIN.btnCluster\nscreen\ntap btnConfirm\nwait 2\nscreen\n"
            + "tap FULL_GUIDE.FullGuideFrame\nwait 1\nscreen\n", "GAME_URL_ROOT", GameBoot.server.root + "/none");
        // Splitting on "windows: " leaves the boot text in screens[0], so screens[1] to screens[5]
        // are the five dumps in script order.
        var screens = output.Split("windows: ");
        // Before any video, the main screen shows no cluster button.
        Assert.DoesNotContain("btnCluster", screens[1]);
        Assert.Contains("btnCluster (UIBtnCluster) ctrlAvaiable=0\n      lblPg (GTextField) \"4/5\"", screens[2]);
        // With 4 of 5 videos the confirm button is disabled.
        Assert.Contains("lblPg (GTextField) \"4/5\"\n    btnConfirm (GButton) disabled", screens[2]);
        Assert.Contains("btnCluster (UIBtnCluster) ctrlAvaiable=1\n      lblPg (GTextField) \"5/5\"", screens[3]);
        Assert.Contains("lblPg (GTextField) \"5/5\"\n    btnConfirm (GButton)\n", screens[3]);
        // The first start opens the sweep guide over MAIN instead of the swarm. The swarm opens
        // only after the guide frame is tapped.
        Assert.StartsWith("MAIN, FULL_GUIDE\n", screens[4]);
        Assert.Contains("GuideAdClusterCom", screens[4]);
        Assert.StartsWith("MAIN, AD_FLY_CLUSTER\n", screens[5]);
    }

    [Fact]
    public void SwarmCountsDownFliesWingmenAndCountsTouchedOnes()
    {
        WindowManager.Open(WindowId.AD_FLY_CLUSTER);
        var frame = (UIAdFlyClusterFrame)Top<AdFlyClusterWindow>(WindowId.AD_FLY_CLUSTER).contentPane;
        // ctrlState goes to 1 first, then to 2 after a countdown. RunUntil tests the condition
        // before each frame, so the 2.9 to 3.1 range allows for one frame step of slack.
        Assert.True(GameBoot.RunUntil(() => frame.ctrlState.selectedIndex == 1, 2));
        Assert.NotNull(frame.imgLobbyBack.texture);
        float start = UnityEngine.Time.time;
        Assert.True(GameBoot.RunUntil(() => frame.ctrlState.selectedIndex == 2, 4));
        Assert.InRange(UnityEngine.Time.time - start, 2.9f, 3.1f);

        UIAdWingman man = null;
        // man is assigned inside the lambda, so it keeps the last wingman found. The y bounds wait
        // for one that is on screen in the upper band.
        Assert.True(GameBoot.RunUntil(() => (man = Flying(frame)) != null && man.y > 0 && man.y < 300, 10));
        float y = man.y;
        // A single frame must move it down, which shows the wingman is flying.
        UnityEngine.Engine.Frame();
        Assert.True(man.y > y);
        // The point (75, 75) in the wingman's own space is turned into stage coordinates for the
        // touch command. Invariant culture keeps the decimal separator a dot.
        var center = man.LocalToGlobal(new UnityEngine.Vector2(75, 75));
        _game.Cmd(string.Format(System.Globalization.CultureInfo.InvariantCulture, "touch {0} {1}", center.x, center.y));
        Assert.False(man.visible);

        // The swarm ends by itself within 40 seconds. The reward window opens and the swarm window
        // closes, and lblCnt shows the 1 touched wingman.
        Assert.True(GameBoot.RunUntil(() => WindowManager.IsOpened(WindowId.AD_FLY_CLUSTER_RWD), 40));
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.AD_FLY_CLUSTER), 1));
        Assert.Equal("1", ((UIAdFlyClusterRwdFrame)Top<AdFlyClusterRwdWindow>(WindowId.AD_FLY_CLUSTER_RWD).contentPane).lblCnt.text);
        CloseAll(WindowId.AD_FLY_CLUSTER_RWD);
    }

    /// <summary>
    /// Returns the first child that is a wingman and is both visible and touchable, or null. Hidden
    /// or broken-off wingmen are skipped.
    /// </summary>
    private static UIAdWingman Flying(GComponent frame)
    {
        for (int i = 0; i < frame.numChildren; i++)
        {
            var man = frame.GetChildAt(i) as UIAdWingman;
            if (man != null && man.visible && man.touchable)
            {
                return man;
            }
        }
        return null;
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void RewardVideoPaysFourTimesAndReturnsToTheAsk(bool ready, bool skipped)
    {
        // The three cases are a video ready and watched, a video ready but skipped, and no fill.
        // Only the first counts as watched.
        AdClient.SetNoFillForTest("scn_video_army", !ready);
        AdClient.SetSkippedForTest("scn_video_army", skipped);
        try
        {
            // The argument 10 is the hit count, as in the close-reward theory below.
            WindowManager.Open(WindowId.AD_FLY_CLUSTER_RWD, 10);
            var frame = (UIAdFlyClusterRwdFrame)Top<AdFlyClusterRwdWindow>(WindowId.AD_FLY_CLUSTER_RWD).contentPane;
            // The confirm button's state is 0 when a video can play and 1 when none is filled.
            Assert.Equal(ready ? 0 : 1, frame.btnConfirm.ctrlState.selectedIndex);
            bool watched = ready && !skipped;
            int videos = GameBoot.model.cntVideo4Cluster;
            var paid = Paid(() => _game.shell.Find("btnConfirm").SimulateClick());
            // Ten hits at half a second each make five seconds of output, paid four times. With an
            // output of 6, that is 6 * 10 = 60, then / 2 = 30, then * 4 = 120. Skipped or unfilled
            // videos pay nothing.
            Assert.Equal(watched ? DevourerUtil.CalCurOutputsInSec() * 10 / 2 * 4 : 0, paid);
            // A watched video returns the player to the ask and also adds one to the cluster's
            // video count.
            Assert.Equal(watched, WindowManager.IsOpened(WindowId.AD_FLY_CLUSTER_ASK));
            Assert.Equal(videos + (watched ? 1 : 0), GameBoot.model.cntVideo4Cluster);
        }
        finally
        {
            // The flags are cleared and the scene's ad is loaded again, so later tests see a
            // normal video.
            AdClient.SetNoFillForTest("scn_video_army", false);
            AdClient.SetSkippedForTest("scn_video_army", false);
            ADTrader.inst.Load("scn_video_army");
            CloseAll(WindowId.AD_FLY_CLUSTER_RWD, WindowId.AD_FLY_CLUSTER_ASK);
        }
    }

    /// <summary>
    /// The coins that the action adds (COIN_CHANGE carries each amount added).
    /// </summary>
    private static BigInteger Paid(System.Action action)
    {
        // Only coins raised while the action runs are summed, because the listener is removed
        // right after the action returns. The lambda captures sum, so each COIN_CHANGE amount adds
        // to it.
        BigInteger sum = 0;
        System.Action<object> onCoin = o => sum += (BigInteger)o;
        Message.AddListener(MsgType.COIN_CHANGE, onCoin);
        action();
        Message.RemoveListener(MsgType.COIN_CHANGE, onCoin);
        return sum;
    }

    [Theory]
    [InlineData(100, 50, 1)]
    [InlineData(101, 50 * 1134, 1000)]
    [InlineData(400, 60, 1)]
    public void RewardOnClosePaysHalfASecondPerHitAndAJumboSumAbove100(int hits, int mul, int div)
    {
        // When output is under 3 per second, devourer 2 is unlocked to raise it.
        if (DevourerUtil.CalCurOutputsInSec() < 3)
        {
            GameBoot.model.OnDevourerUnlock(2);
        }
        WindowManager.Open(WindowId.AD_FLY_CLUSTER_RWD, hits);
        var output = DevourerUtil.CalCurOutputsInSec();
        var paid = Paid(() => _game.shell.Find("btnClose").SimulateClick());
        // 100 hits pay 50 seconds of output, and 400 hits pay 60. Past 100, 101 hits pay output *
        // 56700 / 1000, so an output of 10 gives 567.
        Assert.Equal(output * mul / div, paid);
        // Closing the reward window also returns the player to the ask.
        Assert.True(WindowManager.IsOpened(WindowId.AD_FLY_CLUSTER_ASK));
        CloseAll(WindowId.AD_FLY_CLUSTER_RWD, WindowId.AD_FLY_CLUSTER_ASK);
    }

    [Theory]
    [InlineData(4, false)]
    [InlineData(5, true)]
    public void StartNeedsFiveVideosAndSpendsThem(int videos, bool starts)
    {
        // This brings the count to exactly the wanted value. OnClusterPlayOnce is called while the
        // count is above it, and OnVideoShowed adds the shortfall.
        while (GameBoot.model.cntVideo4Cluster > videos)
        {
            GameBoot.model.OnClusterPlayOnce();
        }
        if (GameBoot.model.cntVideo4Cluster < videos)
        {
            GameBoot.model.OnVideoShowed(videos - GameBoot.model.cntVideo4Cluster);
        }
        var btn = GameBoot.main.contentPane.GetChild("btnCluster") as UIBtnCluster;
        Assert.Equal(videos + "/5", btn.lblPg.text);
        // ctrlAvaiable turns to 1 only at five videos.
        Assert.Equal(starts ? 1 : 0, btn.ctrlAvaiable.selectedIndex);
        _game.Cmd("tap MAIN.btnCluster");
        _game.Cmd("tap btnConfirm");
        Assert.Equal(starts, WindowManager.IsOpened(WindowId.AD_FLY_CLUSTER));
        // A start spends five videos, so 5 goes to 0. At 4 nothing starts and the count stays.
        Assert.Equal(starts ? videos - 5 : videos, GameBoot.model.cntVideo4Cluster);
        CloseAll(WindowId.AD_FLY_CLUSTER_ASK, WindowId.AD_FLY_CLUSTER);
    }

    [Theory]
    [InlineData(100, 200, true)]
    [InlineData(99, 200, false)]
    [InlineData(175, 351, false)]
    public void WingmanIsHitInsideItsToucherOnly(float x, float y, bool hit)
    {
        var man = UIAdWingman.CreateInstance();
        GRoot.inst.AddChild(man);
        // The wingman is placed at (100, 200) and sent down with a duration of 100 and a linear
        // ease, so it barely moves. Its position is set again after Attack, so the hit check sees
        // that known point.
        man.xy = new UnityEngine.Vector2(100, 200);
        var hits = new List<bool>();
        man.Attack(man.xy, FLY_DIRECTION.DOWN, (h, m) => hits.Add(h), 100, 0, Ease.Linear);
        man.xy = new UnityEngine.Vector2(100, 200);
        // The first point, (-1, -1), lies off the wingman, so a hit must come from a later point
        // in the list. (100, 200) hits, while (99, 200) and (175, 351) miss.
        man.CheckHit(new List<UnityEngine.Vector2> { new UnityEngine.Vector2(-1, -1), new UnityEngine.Vector2(x, y) });
        Assert.Equal(hit ? new[] { true } : new bool[0], hits);
        // A hit wingman, or one broken off at the end, no longer counts.
        man.Break();
        // (175, 275) is inside the toucher, yet after Break it adds no callback.
        man.CheckHit(new List<UnityEngine.Vector2> { new UnityEngine.Vector2(175, 275) });
        Assert.Equal(hit ? 1 : 0, hits.Count);
        // Sent off again, it shows fully: the fade of its break is over.
        man.Attack(man.xy, FLY_DIRECTION.DOWN, (h, m) => { }, 100, 0, Ease.Linear);
        // After half a second the new attack shows the wingman fully, with alpha back to 1.
        UnityEngine.Engine.Run(0.5f);
        Assert.Equal(1f, man.alpha);
        // The wingman was added to GRoot, so it is disposed to leave the stage as it was.
        man.Dispose();
    }

    [Fact]
    public void TuningPanelInputsSetSwarmAndTrapValues()
    {
        // The eight statics are boxed in this order. The finally block casts them back by index,
        // so the order and types must match.
        var saved = new object[] { FlyClusterCfg.totalCnt, FlyClusterCfg.secTotalActive, FlyClusterCfg.durMin, FlyClusterCfg.lstDirection, FlyClusterCfg.lstRandomEase, FlyClusterCfg.isCnt4End, UIShrimpTrapCom.durSec, UIShrimpTrapCom.easeTrap };
        WindowManager.Open(WindowId.AD_FLY_CLUSTER_CFG);
        try
        {
            // The inputs set totalCnt to 120, secTotalActive to 20, durMin to 0.5 and the trap's
            // durSec to 2.5.
            _game.Cmd("type lblTotalCnt 120");
            _game.Cmd("type lblTimeDur 20");
            _game.Cmd("type lblMinDur 0.5");
            _game.Cmd("type lblTotalDur 2.5");
            // List entries 0 and 2 select LEFT and DOWN, in that order, and ease entry 3 selects
            // (Ease)3.
            _game.Cmd("tap lstSltDir.0");
            _game.Cmd("tap lstSltDir.2");
            _game.Cmd("tap lstSltEase.3");
            var frame = (UIFlyClusterCfgFrame)Top<FlyClusterCfgWindow>(WindowId.AD_FLY_CLUSTER_CFG).contentPane;
            // Choosing index 1 in the time dropdown sets isCnt4End to true. Choosing index 5 in
            // the ease dropdown sets the trap's ease to (Ease)5.
            frame.dSltTime.Choose(1);
            frame.dSltTotalEase.Choose(5);
            Assert.Equal(new object[] { 120, 20, 0.5f, 2.5f, true, (Ease)5 }, new object[] { FlyClusterCfg.totalCnt, FlyClusterCfg.secTotalActive, FlyClusterCfg.durMin, UIShrimpTrapCom.durSec, FlyClusterCfg.isCnt4End, UIShrimpTrapCom.easeTrap });
            Assert.Equal(new[] { FLY_DIRECTION.LEFT, FLY_DIRECTION.DOWN }, FlyClusterCfg.lstDirection);
            Assert.Equal(new[] { (Ease)3 }, FlyClusterCfg.lstRandomEase);
            // The label shows each selected ease followed by a comma.
            Assert.Equal(((Ease)3) + ",", frame.lblEaseSlt.text);
            // btnFromCache refills the inputs from the stored values, so lblTotalCnt reads 120 and
            // lblDir reads "LEFT,DOWN,".
            _game.Cmd("tap btnFromCache");
            Assert.Equal("120", frame.lblTotalCnt.text);
            Assert.Equal("LEFT,DOWN,", frame.lblDir.text);
            // With every entry deselected, the swarm keeps the default direction and ease.
            _game.Cmd("tap lstSltDir.0");
            _game.Cmd("tap lstSltDir.2");
            // Tapping the same entries again deselects them.
            _game.Cmd("tap lstSltEase.3");
            Assert.Empty(FlyClusterCfg.lstDirection);
            Assert.Equal(FLY_DIRECTION.DOWN, FlyClusterCfg.RandomDir());
            Assert.Equal(Ease.Linear, FlyClusterCfg.RandomEase());
        }
        finally
        {
            // The window is closed before the statics are restored, so the restored values are the
            // last ones written.
            CloseAll(WindowId.AD_FLY_CLUSTER_CFG);
            FlyClusterCfg.totalCnt = (int)saved[0];
            FlyClusterCfg.secTotalActive = (int)saved[1];
            FlyClusterCfg.durMin = (float)saved[2];
            FlyClusterCfg.lstDirection = (List<FLY_DIRECTION>)saved[3];
            FlyClusterCfg.lstRandomEase = (List<Ease>)saved[4];
            FlyClusterCfg.isCnt4End = (bool)saved[5];
            UIShrimpTrapCom.durSec = (float)saved[6];
            UIShrimpTrapCom.easeTrap = (Ease)saved[7];
        }
    }
}
