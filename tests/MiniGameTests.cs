/*
 * Opens each mini-game window through WindowManager and plays it with player commands (tap, swipe,
 * type). It then checks window state and the singletons the game exposes through inst fields. Open
 * and Close give the engine half a second of frames after each change before anything is read.
 * Content casts a window's content pane to its frame type, and Children collects the visible
 * children of one type, so counts reflect only what is shown. Static tuning values and ad skip
 * flags that a test changes are put back in finally blocks, because every test in the collection
 * shares one running game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdNetwork;
using FairyGUI;
using UI.Lobby;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 11: the mini-games, opened as a caller opens them (WindowManager.Open) and played through
/// their buttons: shrimp fishing, the pirate sea and its tuning panel, the feed challenge and its
/// reward, and the dragger challenge.
/// </summary>
[Collection("game")]
public class MiniGameTests
{
    private readonly GameBoot _game;

    public MiniGameTests(GameBoot game)
    {
        _game = game;
    }

    private static void Open(WindowId id, params object[] args)
    {
        WindowManager.Open(id, args);
        Engine.Run(0.5f);
    }

    private static void Close(params WindowId[] ids)
    {
        foreach (var id in ids)
        {
            // Each window gets its own half second of frames before the next one is closed.
            WindowManager.Close(id, false);
            Engine.Run(0.5f);
        }
    }

    private static T Content<T>(WindowId id) where T : GComponent
    {
        // Only the first window opened under the id is used.
        return (T)WindowManager.GetWindows<WindowExtend>(id)[0].contentPane;
    }

    private static List<T> Children<T>(GComponent com) where T : GObject
    {
        var lst = new List<T>();
        for (int i = 0; i < com.numChildren; i++)
        {
            if (com.GetChildAt(i) is T && com.GetChildAt(i).visible)
            {
                lst.Add((T)com.GetChildAt(i));
            }
        }
        return lst;
    }

    [Fact]
    public void FishingNetsDragsToTheBoatAndRefillsBaitByVideo()
    {
        Open(WindowId.FISHING);
        var pile = UIShrimpInBoart.inst;
        // Netting, waiting 1.5 s and dragging lands one catch; the trap label is read before the
        // catch moves to the boat.
        _game.Cmd("tap comOp.btnNeting");
        Engine.Run(1.5f);
        _game.Cmd("tap comOp.btnDrag");
        var caught = UIShrimpTrapCom.inst.lblCnt.text;
        Assert.True(GameBoot.RunUntil(() => pile.appendCnt == 1, 3));
        // The trap label is the count followed by "t", so it must match the boat's count plus that
        // suffix.
        Assert.Equal(caught, pile.curCnt + "t");
        // One net has used one bait, leaving 4.
        Assert.Equal(4, UIFishBuoyItemCom.inst.cntBuoy);
        // Four more rounds bring the total to five hauls, after which the video button must show.
        for (int i = 0; i < 4; i++)
        {
            _game.Cmd("tap comOp.btnNeting");
            Engine.Run(1.5f);
            _game.Cmd("tap comOp.btnDrag");
            Engine.Run(1.5f);
        }
        Assert.Equal(5, pile.appendCnt);
        Assert.True(UIBoatOpFrame.inst.btnVideo.visible);
        // A further net opens a confirm whose message the dump shows; it is closed before the
        // video tap refills bait to 5.
        _game.Cmd("tap comOp.btnNeting");
        Assert.Contains("虾饵不足", _game.Cmd("screen"));
        Close(WindowId.CONFIRM);
        _game.Cmd("tap comOp.btnVideo");
        Assert.Equal(5, UIFishBuoyItemCom.inst.cntBuoy);
        // The settings group opens the ad configuration window, which is closed again straight
        // after.
        _game.Cmd("tap comOp.gpSetting");
        Assert.True(WindowManager.IsOpened(WindowId.AD_FLY_CLUSTER_CFG));
        Close(WindowId.AD_FLY_CLUSTER_CFG);
        // Back must close the fishing window within the limit of 3; a CONFIRM is then closed as
        // well before the next test.
        _game.Cmd("tap FISHING.comOp.btnBack");
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.FISHING), 3));
        Close(WindowId.CONFIRM);
    }

    [Theory]
    [InlineData(1.05f, 1)]
    [InlineData(3.5f, 0)]
    public void TrapFillsThenEmptiesAndItsCatchGoesToTheBoat(float pullAfter, int caught)
    {
        Open(WindowId.FISHING);
        var pile = UIShrimpInBoart.inst;
        _game.Cmd("tap comOp.btnNeting");
        Engine.Run(pullAfter);
        _game.Cmd("tap comOp.btnDrag");
        Engine.Run(1.5f);
        Assert.Equal(caught, pile.curCnt);
        // The boat's visible shrimp items must match its count.
        Assert.Equal(caught, Children<UIShrimpItem>(pile).Count);
        Assert.Equal(caught > 0 ? 1 : 0, pile.appendCnt);
        Close(WindowId.FISHING, WindowId.CONFIRM);
    }

    private static UIFishBullet Fish(FISH_TYPE type, float x, float y)
    {
        // As a launcher births one, but standing still where the test puts it.
        var fish = UIPirateSeaWorld.inst.FetchFish();
        fish.Reload(0, type);
        fish.xy = new Vector2(x, y);
        fish.OnFire();
        return fish;
    }

    [Fact]
    public void PirateSeaBombsFishOntoTheBoatAndOffersTheTreasureBox()
    {
        Open(WindowId.PIRATE_FISHING);
        // Waits until a launcher has put a fish in the sea before placing three still fish where
        // the bomb falls.
        Assert.True(GameBoot.RunUntil(() => Children<UIFishBullet>(UIPirateSeaWorld.inst).Count > 0, 12));
        for (int i = 0; i < 3; i++)
        {
            Fish(FISH_TYPE.TYPE_1, 375, 150);
        }
        // The diamond count is read before the box is tapped, so the reward shows as an increase.
        int diamonds = ExpendModel.instHack.cntDiamond;
        _game.Cmd("tap comOp.btnBong");
        // One bomb used leaves 4; the box must then become tappable and the boat's block2 must be
        // visible.
        Assert.Equal(4, UITntItemCom.inst.cntBomb);
        Assert.True(GameBoot.RunUntil(() => UIFishVideoBoxCom.inst.touchable, 3));
        Assert.True(UIPirateBoat.inst.comMoneyBlock.GetChild("block2").visible);
        _game.Cmd("tap comVideo");
        Assert.True(ExpendModel.instHack.cntDiamond > diamonds);
        // Four more bombs use the rest; the video button must then show and refill the bombs to 5.
        for (int i = 0; i < 4; i++)
        {
            _game.Cmd("tap comOp.btnBong");
        }
        Assert.True(UIPirateBoatOpFrame.inst.btnVideo.visible);
        _game.Cmd("tap comOp.btnVideo");
        Assert.Equal(5, UITntItemCom.inst.cntBomb);
        _game.Cmd("tap comOp.btnBack");
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.PIRATE_FISHING), 3));
    }

    [Fact]
    public void BombBlowsUpTheFishInItsAreaOnly()
    {
        Open(WindowId.PIRATE_FISHING);
        // Three fish are placed: one under the bomb, one 185 px to the side and one 300 px lower.
        // The bomb must take the first two and leave the deeper one.
        var below = Fish(FISH_TYPE.TYPE_3, 375, 150);
        var beside = Fish(FISH_TYPE.TYPE_0, 560, 150);
        var deeper = Fish(FISH_TYPE.TYPE_0, 375, 450);
        _game.Cmd("tap comOp.btnBong");
        Assert.True(GameBoot.RunUntil(() => !below.visible, 2));
        // A further 0.1 s passes before the other two fish are checked.
        Engine.Run(0.1f);
        Assert.False(beside.visible);
        Assert.True(deeper.visible);
        // At least two coin blocks must show, one of them in state 1.
        var blocks = Children<UICoinBlock>(UIPirateBoat.inst.comMoneyBlock);
        Assert.True(blocks.Count >= 2);
        Assert.Contains(blocks, b => b.ctrlState.selectedIndex == 1);
        Close(WindowId.PIRATE_FISHING);
    }

    [Fact]
    public void PirateCfgSetsLaunchersFishAndBombs()
    {
        // The panel writes static arrays shared by every later round, so copies are taken first
        // and copied back in finally.
        var ivt = (float[])UIFishLuncher.arrLuncherIvt.Clone();
        var speed = (float[])UIFishLuncher.arrSpeed.Clone();
        var bombSpeed = UIFishBomb.speed;
        try
        {
            Open(WindowId.PIRATE_FISHING);
            _game.Cmd("tap comOp.gpSetting");
            Engine.Run(0.5f);
            _game.Cmd("type PIRATE_CFG.lblFish1Itv 3");
            _game.Cmd("type PIRATE_CFG.lblFish2Speed 80");
            _game.Cmd("type PIRATE_CFG.lblBombSpeed 500");
            _game.Cmd("type PIRATE_CFG.lblBombCnt 2");
            // The digit in a field name is the array index it sets: lblFish1Itv writes
            // arrLuncherIvt[1] and lblFish2Speed writes arrSpeed[2].
            Assert.Equal(3f, UIFishLuncher.arrLuncherIvt[1]);
            Assert.Equal(80f, UIFishLuncher.arrSpeed[2]);
            Assert.Equal(500f, UIFishBomb.speed);
            Assert.Equal(7, UITntItemCom.inst.cntBomb);
            // Preset A loads a whole interval table and bomb speed 400, preset B loads a speed
            // table, and btnFromCache must put 360 in the bomb speed field.
            _game.Cmd("tap PIRATE_CFG.btnA");
            Assert.Equal(new[] { 8f, 1.8f, 2.2f, 2.6f }, UIFishLuncher.arrLuncherIvt);
            Assert.Equal(400f, UIFishBomb.speed);
            _game.Cmd("tap PIRATE_CFG.btnB");
            Assert.Equal(new[] { 70f, 60f, 120f, 50f }, UIFishLuncher.arrSpeed);
            _game.Cmd("tap PIRATE_CFG.btnFromCache");
            Assert.Equal("360", Content<UIBombFishCfgFrame>(WindowId.PIRATE_CFG).lblBombSpeed.text);
        }
        finally
        {
            // Copying back into the existing arrays restores the values for every holder of the
            // array reference.
            Array.Copy(ivt, UIFishLuncher.arrLuncherIvt, ivt.Length);
            Array.Copy(speed, UIFishLuncher.arrSpeed, speed.Length);
            UIFishBomb.speed = bombSpeed;
            Close(WindowId.PIRATE_CFG, WindowId.PIRATE_FISHING);
        }
    }

    private void SwipeAll()
    {
        // Each of the three launchers gets a 300 px upward swipe on its touch image.
        for (int i = 0; i < 3; i++)
        {
            // Three columns of food always cover part of the diner, wherever it walks.
            _game.Cmd("swipe comLuncher" + i + ".imgToucher 0 -300");
        }
    }

    [Fact]
    public void FeedChallengeCountsDownFeedsTheDinerAndOpensTheReward()
    {
        Open(WindowId.FEED_CHALLENGE);
        var ui = Content<UIFeedChallengeFrame>(WindowId.FEED_CHALLENGE);
        // State 2 is awaited for up to 5 before swiping, since the round opens with a countdown.
        Assert.True(GameBoot.RunUntil(() => ui.ctrlState.selectedIndex == 2, 5));
        SwipeAll();
        // A hit shows as text on the diner's change label.
        Assert.True(GameBoot.RunUntil(() => ui.comDiner.lblChange.text != "", 2));
        // The round ends on its own and opens the reward window within 40; two more seconds let
        // the feed window close.
        Assert.True(GameBoot.RunUntil(() => WindowManager.IsOpened(WindowId.FEED_CHALLENGE_RWD), 40));
        Engine.Run(2);
        Assert.False(WindowManager.IsOpened(WindowId.FEED_CHALLENGE));
        // The reward label must differ from its zero-catch text.
        Assert.NotEqual("吨位：0t", Content<UIFeedChallengeRwdFrame>(WindowId.FEED_CHALLENGE_RWD).lblCnt.text);
        // The screen capture behind the round went with its window.
        Assert.True(ui.imgLobbyBack.texture.nativeTexture == null);
        Close(WindowId.FEED_CHALLENGE_RWD);
    }

    [Theory]
    [InlineData("25", "+ 2 KG")]
    [InlineData("19", "+ 6 KG")]
    [InlineData("9", "+ 14 KG")]
    public void DinerHitScoresByPhase(string timeLeft, string change)
    {
        Open(WindowId.FEED_CHALLENGE);
        var ui = Content<UIFeedChallengeFrame>(WindowId.FEED_CHALLENGE);
        // Waits until the countdown label reads the row's time, which selects the scoring phase:
        // 25, 19 and 9 left give 2, 6 and 14 KG per hit.
        Assert.True(GameBoot.RunUntil(() => ui.lblTimeLeft.text == timeLeft, 40));
        // The food in the launchers was loaded earlier; what reloads now is of this phase.
        SwipeAll();
        // The label is read after the second volley, so it shows this phase's score.
        Engine.Run(1.2f);
        SwipeAll();
        Engine.Run(1.2f);
        Assert.Equal(change, ui.comDiner.lblChange.text);
        Close(WindowId.FEED_CHALLENGE);
    }

    [Theory]
    [InlineData(10, "btnClose", false, 10000, 1)]
    [InlineData(10, "btnConfirm", false, 10000, 4)]
    [InlineData(10, "btnConfirm", true, 10000, 0)]
    [InlineData(101, "btnClose", false, 113400, 1)]
    [InlineData(200, "btnClose", false, 120000, 1)]
    public void FeedRewardPaysOnCloseAndFourfoldAfterTheVideo(int hits, string button, bool skipped, int secPerMille, int paid)
    {
        // The reward is priced in seconds of current income, so that income must be above zero for
        // the check to mean anything.
        var perSec = DevourerUtil.CalCurOutputsInSec();
        Assert.True(perSec > 0);
        // hits goes in as the window argument. The rows map hits to per-mille seconds: 10 hits
        // give 10000 (10 s), 101 give 113400 (113.4 s) and 200 give 120000 (120 s).
        Open(WindowId.FEED_CHALLENGE_RWD, hits);
        var coin = GameModel.instHack.coin;
        // Marking the video scene skipped makes the confirm pay nothing; the flag is cleared in
        // finally for later tests.
        AdClient.SetSkippedForTest("scn_video_army", skipped);
        try
        {
            // Tapped without a frame after, so no income tick blurs the coin change.
            _game.shell.Find("FEED_CHALLENGE_RWD." + button).SimulateClick();
        }
        finally
        {
            AdClient.SetSkippedForTest("scn_video_army", false);
        }
        // Multiplying before dividing keeps the fraction of 113.4 s before any integer truncation.
        // Example: 50 per second, 10 hits and confirm give 50 × 10000 / 1000 × 4 = 2000.
        Assert.Equal(perSec * secPerMille / 1000 * paid, GameModel.instHack.coin - coin);
        Engine.Run(1);
        // A skipped video leaves the reward window open; otherwise the window closes within the
        // run above.
        Assert.Equal(skipped, WindowManager.IsOpened(WindowId.FEED_CHALLENGE_RWD));
        Close(WindowId.FEED_CHALLENGE_RWD);
    }

    [Fact]
    public void DraggerThrowsKnivesIntoTheWheelAndRefillsByVideo()
    {
        Open(WindowId.DRAGGER_CHALLENGE);
        var ui = Content<UIDraggerChallengeFrame>(WindowId.DRAGGER_CHALLENGE);
        // The refill button starts hidden while knives remain.
        Assert.False(ui.btnAd4Dragger.visible);
        // Three throws, a second apart, use all the knives, and each stays stuck in the wheel.
        for (int i = 0; i < 3; i++)
        {
            _game.Cmd("tap comLuncher");
            Engine.Run(1);
        }
        Assert.Equal(0, UIDraggerItemCom.inst.cntBomb);
        Assert.Equal(3, Children<UIDraggerCom>(ui.comRwdWheel).Count);
        // A throw with no knives left opens a confirm instead.
        _game.Cmd("tap comLuncher");
        Assert.True(WindowManager.IsOpened(WindowId.CONFIRM));
        Close(WindowId.CONFIRM);
        // A skipped video on the diamond scene gives no knives; a watched one gives 4 and hides
        // the button again.
        AdClient.SetSkippedForTest("scn_video_diamond", true);
        _game.Cmd("tap btnAd4Dragger");
        AdClient.SetSkippedForTest("scn_video_diamond", false);
        Assert.Equal(0, UIDraggerItemCom.inst.cntBomb);
        _game.Cmd("tap btnAd4Dragger");
        Assert.Equal(4, UIDraggerItemCom.inst.cntBomb);
        Assert.False(ui.btnAd4Dragger.visible);
        // Unity's == reports a destroyed texture as null, so the local reference shows the capture
        // was destroyed with the window.
        var capture = ui.imgLobbyBack.texture.nativeTexture;
        Assert.True(capture != null);
        Close(WindowId.DRAGGER_CHALLENGE);
        Assert.True(capture == null);
    }

    [Theory]
    [InlineData(0f, 6, 0)]
    [InlineData(30f, 5, 4)]
    [InlineData(90f, 3, 3)]
    [InlineData(15f, -1, 0)]
    public void KnifeHitsTheBagTheWheelTurnsAboveTheLauncher(float rotation, int bag, int drop)
    {
        Open(WindowId.DRAGGER_CHALLENGE);
        var ui = Content<UIDraggerChallengeFrame>(WindowId.DRAGGER_CHALLENGE);
        try
        {
            _game.Cmd("type lblRot 0");
            ui.comRwdWheel.rotation = rotation;
            Engine.Run(0.1f);
            _game.Cmd("tap comLuncher");
            // Right after the tap exactly one knife is visible in the frame; once it stops it must
            // be a child of the wheel.
            var knife = Children<UIDraggerCom>(ui).Single();
            Assert.True(GameBoot.RunUntil(() => !knife.isMoving, 1));
            Assert.Same(ui.comRwdWheel, knife.parent);
            // Knife state 1 marks a bag hit and 0 a miss.
            Assert.Equal(bag >= 0 ? 1 : 0, knife.ctrlState.selectedIndex);
            for (int i = 0; i < 12; i++)
            {
                // Only the hit bag disappears; with bag -1 all twelve stay visible.
                Assert.Equal(i != bag, ui.GetChild("bag" + i).visible);
            }
            var drops = Children<UIBagDropCom>(ui);
            // A drop appears only for rows with drop above 0, and its ctrlBag index is the drop
            // kind.
            Assert.Equal(drop > 0 ? 1 : 0, drops.Count);
            if (drop > 0)
            {
                Assert.Equal(drop, drops[0].ctrlBag.selectedIndex);
                // Kind 4 is expected to land as a prison reward on the root, other kinds as a bomb
                // explosion; the drop must hide once it has landed.
                Func<bool> landed = () => drop == 4 ? Children<UIPrisonRwdCom>(GRoot.inst).Count > 0 : Children<UIBombExplosionCom>(GRoot.inst).Count > 0;
                Assert.True(GameBoot.RunUntil(landed, 3));
                Assert.False(drops[0].visible);
            }
        }
        finally
        {
            UIRwdWheelCom.inst.UpdateRotSpeed(90);
            Close(WindowId.DRAGGER_CHALLENGE);
        }
    }
}
