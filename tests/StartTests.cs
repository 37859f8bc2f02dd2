using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 1: the Preload scene, the hand-over to the Lobby scene and the update check.
/// </summary>
[Collection("game")]
public class StartTests
{
    private readonly GameBoot _game;

    public StartTests(GameBoot game)
    {
        _game = game;
    }

    [Fact]
    public void PreloadSceneShowsItsWindow()
    {
        var output = GameBoot.RunHost(GameBoot.NewDataDir(), "screen\n");
        Assert.StartsWith("windows: PRELOAD\n[PRELOAD]\n  PreloadFrame (UIPreloadFrame)", output);
    }

    [Fact]
    public void PreloadHandsOverToTheLobbyScene()
    {
        Assert.Equal("Lobby", Engine.currentScene);
        Assert.NotNull(UIPackage.GetByName("Common"));
        Assert.NotNull(UIPackage.GetByName("Lobby"));
        Assert.NotNull(Object.FindObjectOfType<LobbyInit>());
    }

    [Fact]
    public void UpdateCheckFetchesTheWizardAndComparesVersions()
    {
        Assert.True(GameBoot.RunUntil(() => AutoUpdater.inst.needUpdate, 10, true));
        Assert.Contains("/apk/taptap/updateWizard.json", GameBoot.server.requests);
        Assert.Equal("9.9.9", AutoUpdater.inst.lastUpdateInfo.version);
    }

    [Fact]
    public void UpdateCheckEndsQuietlyWithoutNetwork()
    {
        var output = GameBoot.RunHost(GameBoot.NewDataDir(), "wait 3\nscreen\n", "GAME_OFFLINE", "1", "GAME_URL_ROOT", GameBoot.server.root + "/offline");
        Assert.Contains("windows:", output);
        Assert.DoesNotContain("AUTO_UPDATE", output);
        Assert.DoesNotContain(GameBoot.server.requests, r => r.StartsWith("/offline"));
    }

    [Theory]
    [InlineData("1.0.0", "1.0.1", true)]
    [InlineData("1.2.0", "1.1.9", false)]
    [InlineData("1.0.0", "1.0.0", false)]
    [InlineData("1.0.0", "", false)]
    [InlineData("1.0.0", "x.y", false)]
    public void UpdateVersionCompare(string local, string remote, bool newer)
    {
        Assert.Equal(newer, AutoUpdater.NeedUpdate(local, remote));
    }

    [Fact]
    public void MessageDispatchSurvivesChangesDuringSend()
    {
        var calls = new List<string>();
        System.Action<object> second = o => calls.Add("second");
        System.Action<object> first = null;
        first = o =>
        {
            calls.Add("first " + o);
            Message.RemoveListener(MsgType.GAME_START, first);
            Message.RemoveListener(MsgType.GAME_START, second);
            Message.Send(MsgType.GAME_COMPLETE, 2);
        };
        Message.AddListener(MsgType.GAME_START, first);
        Message.AddListener(MsgType.GAME_START, second);
        Message.AddListener(MsgType.GAME_COMPLETE, o => calls.Add("nested " + o));
        Message.Send(MsgType.GAME_START, 1);
        Message.Send(MsgType.GAME_START, 3);
        Assert.Equal(new[] { "first 1", "nested 2" }, calls);
    }

    [Fact]
    public void WindowsOpenReShowHideAndClose()
    {
        WindowManager.Open(WindowId.AD_BREAK, "scn_test");
        var window = WindowManager.GetWindows<AdBreakWindow>(WindowId.AD_BREAK)[0];
        WindowManager.Open(WindowId.AD_BREAK, "scn_test");
        Assert.Single(WindowManager.GetWindows<AdBreakWindow>(WindowId.AD_BREAK));
        WindowManager.Close(WindowId.AD_BREAK, true);
        Assert.True(WindowManager.IsOpened(WindowId.AD_BREAK));
        Assert.False(window.isShowing);
        WindowManager.Open(WindowId.AD_BREAK, "scn_test");
        Assert.True(window.isShowing);
        WindowManager.Close(WindowId.AD_BREAK, false);
        Assert.False(WindowManager.IsOpened(WindowId.AD_BREAK));
        Assert.True(window.isDisposed);
    }
}
