/*
 * Checks the start of the game: a separate host started on a fresh data directory prints its
 * screen, the shared game has reached the Lobby scene with its packages, and the update check asks
 * the local server for the wizard. Other cases run the check offline and compare version strings
 * directly.
 */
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
        // RunHost starts its own host with the given script and returns its printed output, so the
        // shared game is not touched.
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
        // The request path is recorded by the local server, and the version it served is kept as
        // the last update info.
        Assert.Contains("/apk/taptap/updateWizard.json", GameBoot.server.requests);
        Assert.Equal("9.9.9", AutoUpdater.inst.lastUpdateInfo.version);
    }

    [Fact]
    public void UpdateCheckEndsQuietlyWithoutNetwork()
    {
        // The extra arguments set GAME_OFFLINE and point the URL root under /offline, so any
        // request would show in the server's list.
        var output = GameBoot.RunHost(GameBoot.NewDataDir(), "wait 3\nscreen\n", "GAME_OFFLINE", "1", "GAME_URL_ROOT", GameBoot.server.root + "/offline");
        Assert.Contains("windows:", output);
        Assert.DoesNotContain("AUTO_UPDATE", output);
        Assert.DoesNotContain(GameBoot.server.requests, r => r.StartsWith("/offline"));
    }

    /// <summary>
    /// Parts compare as numbers, so 1.0.10 is older than 1.1.0; an empty or non-numeric remote
    /// means no update.
    /// </summary>
    [Theory]
    [InlineData("1.0.0", "1.0.1", true)]
    [InlineData("1.0.10", "1.1.0", true)]
    [InlineData("1.2.0", "1.1.9", false)]
    [InlineData("1.0.0", "1.0.0", false)]
    [InlineData("1.0.0", "", false)]
    [InlineData("1.0.0", "x.y", false)]
    public void UpdateVersionCompare(string local, string remote, bool newer)
    {
        Assert.Equal(newer, AutoUpdater.NeedUpdate(local, remote));
    }
}
