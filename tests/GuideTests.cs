/*
 * Exercises the tutorial in two ways: in the booted game, by calling GuideUtil and opening
 * FULL_GUIDE windows directly and ticking time with RunUntil, and in a child host started on its
 * own data folder with a command script whose screen dumps are read back. Steps builds that
 * script, Run starts the host, Guides turns each dumped screen into the guide ids it shows, Marks
 * reads guide_mark back from playerprefs.json, and Save writes a save that starts at a later step.
 * In-process tests that open guides end with CloseGuides, so the shared game again has every guide
 * finished and no guide window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using FairyGUI;
using UI.Lobby;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 8: the tutorial. The booted game has every guide finished, so the chain runs in the host
/// with its own data folder: a first launch, or a save written at a later step.
/// </summary>
[Collection("game")]
public class GuideTests
{
    /// <summary>
    /// The booted game shared through the "game" collection; tests send taps and waits to it with
    /// Cmd.
    /// </summary>
    private readonly GameBoot _game;

    public GuideTests(GameBoot game)
    {
        _game = game;
    }

    /// <summary>
    /// The cast throws if the main window's content pane is not a UIMainFrame; tests take their
    /// guide targets from it, such as the bottom bar buttons and the achievement pop.
    /// </summary>
    private static UIMainFrame frame => (UIMainFrame)GameBoot.main.contentPane;

    /// <summary>
    /// Each command, then two seconds and a screen. ROW stands for the lobby's business list.
    /// </summary>
    private static string Steps(string commands)
    {
        // Each command becomes one screen, so the host prints as many dumps as there are commands.
        // For example, "wait 12;tap ROW9" yields "wait 12", "wait 2", "screen", then "tap
        // MAIN.comGrowth.lstGrowth.9", "wait 2", "screen".
        return string.Concat(commands.Split(';').Select(c => c.Replace("ROW", "MAIN.comGrowth.lstGrowth.") + "\nwait 2\nscreen\n"));
    }

    /// <summary>
    /// The guides on each screen of the output, as "A+B", or NONE.
    /// </summary>
    private static string Guides(string output)
    {
        // Skip(1) drops the text before the first screen, and the inner Skip(1) drops the screen's
        // text before its first guide window. A guide window is named by its first id (NONE
        // excluded) whose tip text appears in quotes, so First throws if no id matches. Three
        // screens showing DLG_FIRST, then CLK_INCOME, then no guide give "DLG_FIRST CLK_INCOME
        // NONE".
        return string.Join(" ", output.Split("windows: ").Skip(1).Select(screen =>
        {
            var ids = screen.Split("[FULL_GUIDE]").Skip(1).Select(s => s.Contains("GuideAdClusterCom") ? GUIDE_ID.MV_SWEEP_AD
                : Enum.GetValues<GUIDE_ID>().First(id => id != GUIDE_ID.NONE && s.Contains("\"" + GuideUtil.Type2Tips(id) + "\"")));
            return ids.Any() ? string.Join("+", ids) : "NONE";
        }));
    }

    /// <summary>
    /// The host offline, so no update offer covers the lobby.
    /// </summary>
    private static string Run(string dir, string input)
    {
        // Returns the host's whole output; callers split it into screens at "windows: ".
        return GameBoot.RunHost(dir, input, "GAME_OFFLINE", "1");
    }

    private static string Marks(string dir)
    {
        // Trailing zeros are trimmed, so a save with only the first three marks set reads "111". A
        // zero between ones stays, as in "111111111101".
        using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, "playerprefs.json"))))
        {
            return doc.RootElement.GetProperty("guide_mark").GetString().TrimEnd('0');
        }
    }

    /// <summary>
    /// A save after the first launch: guide marks, coins (this round too), businesses as id:lv:aLv
    /// and more int keys as key=value.
    /// </summary>
    private static string Save(string marks, string coin, string devourers, string more)
    {
        // The marks are padded with '0' to 56 characters, the same length as the all-ones mark
        // string. devourer_info is serialized on its own and then stored as a string inside the
        // prefs JSON. For example, "1:10:0 2:1:0" becomes two entries, {id 1, lv 10, aLv 0} and
        // {id 2, lv 1, aLv 0}. A malformed part makes int.Parse throw.
        var dir = GameBoot.NewDataDir();
        var prefs = new Dictionary<string, object>
        {
            ["guide_mark"] = marks.PadRight(56, '0'),
            ["coin_cnt"] = coin,
            ["coin_rounds"] = coin,
            ["installation_utc"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(),
            ["install_version"] = "1.0.0",
            ["devourer_info"] = JsonSerializer.Serialize(new
            {
                devourers = devourers.Split(' ').Select(d => d.Split(':')).Select(d => new Dictionary<string, object>
                {
                    ["id"] = int.Parse(d[0]), ["lv"] = int.Parse(d[1]), ["aLv"] = int.Parse(d[2]),
                    ["strAccumulateCoin"] = "0", ["strAProfitRate"] = "1", ["strUnitIncomeBase"] = "2",
                }),
            }),
        };
        // Empty parts are dropped, so "" adds no key. The indexer overwrites a key that is given
        // twice, or one that the dictionary already holds.
        foreach (var kv in more.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split('=')))
        {
            prefs[kv[0]] = int.Parse(kv[1]);
        }
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), JsonSerializer.Serialize(prefs));
        return dir;
    }

    /// <summary>
    /// Opens the guide as GuideManager does: by its id, or by a target.
    /// </summary>
    private static FullGuideWindow Open(GUIDE_ID id, IGuideTgt tgt = null)
    {
        // Cleaning the id first lets its guide show in the booted game, where every guide is
        // finished. With a target, only the target is passed; otherwise the id and a null are
        // passed.
        GuideUtil.CleanGuide(id);
        WindowManager.Open(WindowId.FULL_GUIDE, tgt != null ? new object[] { tgt } : new object[] { id, null });
        // Last is the window just opened when several guide windows are stacked.
        return WindowManager.GetWindows<FullGuideWindow>(WindowId.FULL_GUIDE).Last();
    }

    private static void CloseGuides()
    {
        // Marks every id finished again, including steps cleaned by Open, so later tests start
        // from an all-finished game.
        foreach (var id in Enum.GetValues<GUIDE_ID>())
        {
            GuideUtil.FinishGuide(id, true, true);
        }
        WindowManager.Close(WindowId.FULL_GUIDE, false);
        // Waits up to two seconds for the windows to go; the result is not checked.
        GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.FULL_GUIDE), 2);
    }

    [Fact]
    public void GuideUtilKeepsFinishedStepsAndReportsThem()
    {
        // Records the show and finished messages in order, so the final assertion also proves
        // which calls sent nothing.
        var sent = new List<string>();
        Action<object> show = o => sent.Add("show " + (o is IGuideTgt ? ((IGuideTgt)o).guideType : o));
        Action<object> done = o => sent.Add("done " + o);
        Message.AddListener(MsgType.LOBBY_SHOW_GUIDE, show);
        Message.AddListener(MsgType.LOBBY_GUIDE_FINISHED, done);
        var btnTeach = frame.barBottom.btnTeach;
        // While every guide is still finished, these two calls send no message; only the second
        // pair, after cleaning, shows the guides.
        GuideUtil.TryShowDialogGuide(GUIDE_ID.DLG_PST_UP);
        GuideUtil.TryShowClkGuide(btnTeach);
        GuideUtil.CleanGuide(GUIDE_ID.DLG_PST_UP);
        GuideUtil.CleanGuide(GUIDE_ID.CLK_TRAINNIG_BTN);
        Assert.False(GuideUtil.HasFinished(GUIDE_ID.DLG_PST_UP));
        // Cleaning changes only the in-memory state: the saved marks stay all ones.
        Assert.Equal(new string('1', 56), PlayerPrefs.GetString("guide_mark"));
        GuideUtil.TryShowDialogGuide(GUIDE_ID.DLG_PST_UP);
        GuideUtil.TryShowClkGuide(btnTeach);
        GuideUtil.FinishGuide(GUIDE_ID.DLG_PST_UP);
        // Finishing twice sends only one finished message.
        GuideUtil.FinishGuide(GUIDE_ID.DLG_PST_UP);
        // The save holds the memory: the cleaned training step too.
        var saved = PlayerPrefs.GetString("guide_mark");
        // FinishGuide writes the whole in-memory state to the save, so the cleaned training step
        // is stored as '0' next to the finished dialog's '1'.
        Assert.Equal("01", "" + saved[(int)GUIDE_ID.CLK_TRAINNIG_BTN] + saved[(int)GUIDE_ID.DLG_PST_UP]);
        // With these arguments the training step is marked done without sending a finished
        // message, as the list checked below shows.
        GuideUtil.FinishGuide(GUIDE_ID.CLK_TRAINNIG_BTN, false, true);
        Message.RemoveListener(MsgType.LOBBY_SHOW_GUIDE, show);
        Message.RemoveListener(MsgType.LOBBY_GUIDE_FINISHED, done);
        Assert.Equal(new[] { "show DLG_PST_UP", "show CLK_TRAINNIG_BTN", "done DLG_PST_UP" }, sent);
        Assert.True(GuideUtil.HasFinished(GUIDE_ID.CLK_TRAINNIG_BTN));
        Assert.Equal(new string('1', 56), PlayerPrefs.GetString("guide_mark"));
    }

    [Fact]
    public void FirstLaunchGuideChainsIntoCollectByHandAndIsKept()
    {
        var dir = GameBoot.NewDataDir();
        // A fresh folder is a first launch. The guide appears within 25 seconds; a tap moves it to
        // CLK_INCOME, and tapping business 9 ends the guide. The second launch on the same folder
        // proves the three marks were kept.
        Assert.Equal("DLG_FIRST CLK_INCOME NONE", Guides(Run(dir, Steps("wait 25;tap FULL_GUIDE;tap ROW9"))));
        Assert.Equal("111", Marks(dir));
        Assert.Equal("NONE", Guides(Run(dir, Steps("wait 12"))));
    }

    [Fact]
    public void GuideWindowShowsDialogBubbleTipAndSweep()
    {
        var dialog = (UIGuideDialogCom)Open(GUIDE_ID.DLG_PST_UP).GetChild("GuideDialogCom");
        Assert.Equal(GameText.GUIDE_18, dialog.lblContent.text);
        Assert.Equal(1334 - dialog.height - 126, dialog.y);

        // The bubble points at the target, the mask is cut to its area once the bubble faded in.
        var btnTeach = frame.barBottom.btnTeach;
        var window = Open(GUIDE_ID.CLK_TRAINNIG_BTN, btnTeach);
        var bubble = (UIGuidePopCom)window.GetChild("GuidePopCom");
        var guideFrame = (UIFullGuideFrame)window.contentPane;
        Assert.Equal(GameText.GUIDE_7, bubble.lblTips.text);
        Assert.Equal(btnTeach.gpGuidePos.LocalToGlobal(Vector2.zero), bubble.LocalToGlobal(Vector2.zero));
        Assert.Equal(0, guideFrame.ctrlState.selectedIndex);
        // RunUntil with a condition that is never true just lets the game run for the given
        // seconds.
        GameBoot.RunUntil(() => false, 0.5f);
        // The state moves from 0 to 1 once the bubble has faded in; only then does the mask match
        // the target's knockout rect in global coordinates.
        Assert.Equal(1, guideFrame.ctrlState.selectedIndex);
        Assert.Equal(btnTeach.rectKnockout, guideFrame.LocalToGlobal(new Rect(guideFrame.gpMask.xy, guideFrame.gpMask.size)));
        // Without a mask (the IPO button) the whole screen takes the touch.
        guideFrame = (UIFullGuideFrame)Open(GUIDE_ID.CLK_IPO_BTN, frame.barBottom.btnReset).contentPane;
        Assert.Equal(2, guideFrame.ctrlState.selectedIndex);

        // The tip guide's parent holds the guide frame as its first child.
        var tip = (UIGuideTipCom)Open(GUIDE_ID.TIP_ACV_BTN, frame.comAchievePop).GetChild("GuideTipCom");
        guideFrame = (UIFullGuideFrame)tip.parent.GetChildAt(0);
        // Joining the text and the state index checks both in one assertion: GUIDE_9 with state 2
        // first, then GUIDE_15 with state 1 after one tap.
        Assert.Equal(GameText.GUIDE_9 + 2, tip.title.text + guideFrame.ctrlState.selectedIndex);
        // The wait of 1.6 seconds gets past the time in which the guide ignores touches.
        GameBoot.RunUntil(() => false, 1.6f);
        _game.Cmd("tap FULL_GUIDE");
        Assert.Equal(GameText.GUIDE_15 + 1, tip.title.text + guideFrame.ctrlState.selectedIndex);

        // Each hook of the looping sweep drops a coin at the finger.
        var sweep = (UIGuideAdClusterCom)Open(GUIDE_ID.MV_SWEEP_AD).GetChild("GuideAdClusterCom");
        Assert.False(sweep.touchable);
        // The finger's point is taken in GRoot coordinates, because the coin effects are children
        // of GRoot.
        var finger = GRoot.inst.GlobalToLocal(sweep.imgFinger.LocalToGlobal(sweep.imgFinger.gpPos.xy));
        // Counts only the coin effects placed exactly at the finger's point.
        Func<int> coins = () => Enumerable.Range(0, GRoot.inst.numChildren).Count(i => GRoot.inst.GetChildAt(i) is UICustomCoinEftCom && GRoot.inst.GetChildAt(i).xy == finger);
        Assert.True(GameBoot.RunUntil(() => coins() > 0, 0.5f));
        GameBoot.RunUntil(() => false, 2f);
        // Still playing after more than two seconds, so the sweep timeline loops.
        Assert.True(sweep.tlSweep.playing);
        CloseGuides();
    }

    [Theory]
    [InlineData("111", "60", "1:9:0", "", "tap FULL_GUIDE;tap ROW9.GrowthItem.btnLevelUp;tap FULL_GUIDE", "DLG_SEC_LV_UP CLK_SEC_LV_UP DLG_UP_8 NONE", "111111", "MAIN")]
    // DLG_UP_8 is left unseen: the unlock marks it done too.
    [InlineData("11111", "200", "1:10:0", "", "tap FULL_GUIDE;tap ROW8", "DLG_UNLOCK_SEC CLK_UNLOCK_SEC NONE", "11111111", "MAIN")]
    [InlineData("11111111", "600", "1:10:0 2:1:0", "", "tap ROW9;tap MAIN.barBottom.btnTeach;tap TRAINING.lstTraining.0", "NONE CLK_TRAINNIG_BTN CLK_TRAINING NONE", "1111111111", "TRAINING")]
    [InlineData("1111111111", "600", "1:30:1", "", "tap MAIN.barBottom.btnAchieve;tap FULL_GUIDE", "NONE DLG_ACV_WIN NONE", "111111111101", "ACHIEVE")]
    [InlineData("111111111111", "300000000", "1:30:1", "", "tap ROW9;tap MAIN.barBottom.btnReset;tap FULL_GUIDE", "NONE CLK_IPO_BTN DLG_IPO_WIN NONE", "11111111111111", "IPO")]
    [InlineData("11111111111111", "3000", "1:30:1", "video_cnt=5 video_cnt_4_cluster=5", "tap MAIN.btnCluster;tap AD_FLY_CLUSTER_ASK.btnConfirm;tap FULL_GUIDE", "NONE NONE MV_SWEEP_AD NONE", "1111111111111101", "AD_FLY_CLUSTER")]
    public void TutorialStepsFollowEachOther(string marks, string coin, string devourers, string more, string commands, string guides, string marksAfter, string window)
    {
        // The leading "wait 12" adds one screen, so guides holds one more name than there are
        // commands. The first row runs three commands and expects four names, ending in NONE.
        var dir = Save(marks, coin, devourers, more);
        var output = Run(dir, Steps("wait 12;" + commands));
        Assert.Equal(guides, Guides(output));
        Assert.Equal(marksAfter, Marks(dir));
        // The first line of the last screen lists the open windows, and the named window must be
        // the last one in it.
        Assert.EndsWith(window, output.Split("windows: ").Last().Split('\n')[0]);
    }

    [Fact]
    public void AchievementToastLeadsThroughItsTwoStepTipToTheAchievementWindow()
    {
        // Screens by index: 2 follows the level-up, 3 and 4 follow the two taps on the tip, 5
        // follows the achievement button, and 6 follows the last tap.
        var dir = Save("1111111111", "100000", "1:24:0", "");
        var screens = Run(dir, Steps("wait 12;tap ROW9.GrowthItem.btnLevelUp;tap FULL_GUIDE;tap FULL_GUIDE;tap MAIN.barBottom.btnAchieve;tap FULL_GUIDE")).Split("windows: ");
        // Searching from [FULL_GUIDE] onward finds the text only inside the guide window's dump.
        Assert.Contains("\"" + GameText.GUIDE_9 + "\"", screens[2].Substring(screens[2].IndexOf("[FULL_GUIDE]")));
        Assert.Contains("\"" + GameText.GUIDE_15 + "\"", screens[3].Substring(screens[3].IndexOf("[FULL_GUIDE]")));
        Assert.DoesNotContain("FULL_GUIDE", screens[4].Split('\n')[0]);
        Assert.StartsWith("MAIN, ACHIEVE, FULL_GUIDE", screens[5]);
        Assert.Contains("\"" + GameText.GUIDE_10 + "\"", screens[5]);
        Assert.Equal("111111111111", Marks(dir));
    }

    [Fact]
    public void FirstFirmDrawnPointsAtTheFirmUntilItIsPlaced()
    {
        // Starts with sixteen marks set, so the firm guide, the seventeenth, is the one checked.
        var dir = Save("1111111111111111", "100", "1:30:1", "has_top_scene_unlocked=1 diamond_cnt=500");
        var prefs = Path.Combine(dir, "playerprefs.json");
        // The save is patched as a JSON node after Save writes it, to add keys that Save does not
        // write.
        var save = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(prefs));
        save["ipo_reputation"] = "1000";
        // Firm 1 waits idle, so the first list item is a firm whatever the draw gives.
        save["expend_infos"] = "{\"cntExpend\":1,\"citys\":[null,null,null,null,null,null],\"firms\":[null,{\"city\":0,\"lv\":1,\"eftValue\":16},null,null,null,null,null,null,null,null,null]}";
        File.WriteAllText(prefs, save.ToJsonString());
        var screens = Run(dir, Steps("wait 12;tap CITY_UNLOCK_TIP.btnJoin;tap EXPEND_MAP.itemCity1;tap EXPEND_CITY.btnExpend;wait 6;tap EXTRACT_FIRM.btnClose;wait 1;tap EXPEND_CITY.lstFirms.0")).Split("windows: ");
        // Screen 7 follows "wait 1", after the draw window is closed; screen 8 follows the tap on
        // the first firm.
        Assert.Contains("lblTips (UIGuideContext) \"" + GameText.GUIDE_19 + "\"", screens[7]);
        Assert.Contains("FIRM_OP", screens[8].Split('\n')[0]);
        Assert.Equal("11111111111111111", Marks(dir));
    }

    [Fact]
    public void GuideIgnoresTouchesForASecondAndAHalf()
    {
        Open(GUIDE_ID.DLG_PST_UP);
        // A tap at 1.4 seconds is ignored, and one at 1.6 seconds ends the dialog.
        GameBoot.RunUntil(() => false, 1.4f);
        _game.Cmd("tap FULL_GUIDE");
        Assert.False(GuideUtil.HasFinished(GUIDE_ID.DLG_PST_UP));
        GameBoot.RunUntil(() => false, 0.2f);
        _game.Cmd("tap FULL_GUIDE");
        Assert.True(GuideUtil.HasFinished(GUIDE_ID.DLG_PST_UP));
        CloseGuides();
    }

    /// <summary>
    /// Dialogs (and the unmasked IPO bubble and the sweep) end on a tap, the achievement tip on
    /// its second; click steps never, only on the real action.
    /// </summary>
    [Theory]
    [InlineData(GUIDE_ID.DLG_UP_8, 1)]
    [InlineData(GUIDE_ID.TIP_ACV_BTN, 2)]
    [InlineData(GUIDE_ID.CLK_INCOME, 0)]
    public void DialogStepsEndOnTapsClickStepsOnlyOnTheAction(GUIDE_ID id, int taps)
    {
        Open(id);
        GameBoot.RunUntil(() => false, 1.6f);
        for (int i = 1; i <= 3; i++)
        {
            _game.Cmd("tap FULL_GUIDE");
            // The guide is finished once the tap count reaches taps, and never when taps is 0. For
            // TIP_ACV_BTN it is false after the first tap and true after the second and third.
            Assert.Equal(taps != 0 && i >= taps, GuideUtil.HasFinished(id));
        }
        CloseGuides();
    }

    [Fact]
    public void AllGuidesCountAsFinishedOnceEveryGuideIs()
    {
        // The player's marks are kept and restored in finally, so other tests see them unchanged.
        var saved = PlayerPrefs.GetString("guide_mark", "");
        PlayerPrefs.SetString("guide_mark", "1" + new string('0', 55));
        // Reloads the in-memory marks from the save just written.
        GuideUtil.InitGuideMark();
        try
        {
            foreach (var id in Enum.GetValues<GUIDE_ID>())
            {
                // Checked before each finish, so only the last finish may make every guide count
                // as done.
                Assert.False(GuideUtil.HasAllGuideFinished());
                GuideUtil.FinishGuide(id, false, true);
            }
            Assert.True(GuideUtil.HasAllGuideFinished());
        }
        finally
        {
            PlayerPrefs.SetString("guide_mark", saved);
            GuideUtil.InitGuideMark();
        }
    }
}
