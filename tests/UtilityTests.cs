/*
 * Covers the update download and install, the loader queue, the local cache and asset bundles, the
 * network check, the API-gateway signature, the VIP offer at start and the coin effect's particle
 * pull. Tests drive the shared local server: they put responses in it, count the requests it got,
 * and hold the lock on its file table so requests stay unanswered while loads queue up. Several
 * tests change environment variables, PlayerPrefs or global flags and restore them in finally
 * blocks, since the same game runs every test after them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using ThirdSdk;
using UI.Common;
using UI.Lobby;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 12: the update download and install, the download queue, the local cache, the network
/// check, the API-gateway signature, the VIP offer at start and the coin effect's particle pull.
/// </summary>
[Collection("game")]
public class UtilityTests
{
    /// <summary>
    /// The shared local server; its request list, file table and headers are read by the tests.
    /// </summary>
    private static readonly LocalServer S = GameBoot.server;
    private readonly GameBoot _game;

    public UtilityTests(GameBoot game)
    {
        _game = game;
    }

    private static UIAutoUpdateFrame OpenUpdate(string apkUrl)
    {
        // Update and confirm windows left by other tests are closed first, and the wait makes sure
        // the start-up check has filled the update info.
        CloseAll(WindowId.AUTO_UPDATE, WindowId.CONFIRM);
        Assert.True(GameBoot.RunUntil(() => AutoUpdater.inst.needUpdate, 10, true));
        // Only the URL of the last update info is replaced before the window opens.
        AutoUpdater.inst.lastUpdateInfo.url = apkUrl;
        WindowManager.Open(WindowId.AUTO_UPDATE, (object)false);
        return (UIAutoUpdateFrame)WindowManager.GetWindows<AutoUpdateWindow>(WindowId.AUTO_UPDATE)[0].contentPane;
    }

    private static void CloseAll(params WindowId[] ids)
    {
        foreach (var id in ids)
        {
            // Each window is closed with false, then the wait gives all of them two seconds to be
            // gone.
            WindowManager.Close(id, false);
        }
        Assert.True(GameBoot.RunUntil(() => !ids.Any(WindowManager.IsOpened), 2));
    }

    private static int Count(string path)
    {
        // Counts under the file-table lock, the same lock the tests hold to stall the server.
        lock (S.files)
        {
            return S.requests.Count(r => r == path);
        }
    }

    /// <summary>
    /// A 24-byte buffer: the PNG signature start, then the width and height bytes at 19 and 23,
    /// where the header's sizes end, so sizes up to 255 fit.
    /// </summary>
    private static byte[] Png(int w, int h)
    {
        var png = new byte[24];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(png, 0);
        png[19] = (byte)w;
        png[23] = (byte)h;
        return png;
    }

    [Fact]
    public void UpdateConfirmDownloadsTheApkAndInstallsIt()
    {
        S.Put("/apk/taptap/u.apk", "apk-bytes");
        var frame = OpenUpdate("u.apk");
        int calls = AndroidJavaObject.calls.Count;
        _game.Cmd("tap AUTO_UPDATE.btnConfirm");
        // Downloading (1), or already done when the local server answered within the frame (2).
        Assert.InRange(frame.ctrlState.selectedIndex, 1, 2);
        Assert.True(GameBoot.RunUntil(() => frame.ctrlState.selectedIndex == 2, 10, true));
        // The download is saved under the persistent data path as RRFC/new_version.apk.
        var path = Path.Combine(Application.persistentDataPath, "RRFC/new_version.apk");
        Assert.Equal("apk-bytes", File.ReadAllText(path));
        Assert.EndsWith("%", frame.lblPg.text);
        // Only calls made since the tap are checked: opening the file, getting its provider URI
        // and starting one activity.
        var made = AndroidJavaObject.calls.Skip(calls).ToList();
        Assert.Contains("new java.io.File(" + path + ")", made);
        Assert.Contains("callstatic android.support.v4.content.FileProvider.getUriForFile(getApplicationContext, com.example.game.fileprovider, java.io.File)", made);
        Assert.Single(made, "call currentActivity.startActivity(android.content.Intent)");
        _game.Cmd("tap AUTO_UPDATE.btnInstall");
        // The install button starts the activity a second time.
        Assert.Equal(2, AndroidJavaObject.calls.Skip(calls).Count(c => c.EndsWith("startActivity(android.content.Intent)")));
        calls = AndroidRuntimePermissions.calls.Count;
        _game.Cmd("tap AUTO_UPDATE.btnSetting");
        // The settings button calls only OpenSettings.
        Assert.Equal(new[] { "OpenSettings" }, AndroidRuntimePermissions.calls.Skip(calls));
        _game.Cmd("tap AUTO_UPDATE.btnClose");
        Assert.True(GameBoot.RunUntil(() => !WindowManager.IsOpened(WindowId.AUTO_UPDATE), 2));
    }

    [Fact]
    public void UpdateDownloadFailureShowsTheNetworkTip()
    {
        OpenUpdate("none.apk");
        _game.Cmd("tap AUTO_UPDATE.btnConfirm");
        Assert.True(GameBoot.RunUntil(() => WindowManager.IsOpened(WindowId.CONFIRM) && !WindowManager.IsOpened(WindowId.AUTO_UPDATE), 10, true));
        Assert.Contains(GameText.TIPS_22, _game.Cmd("screen"));
        // The first try and three retries.
        Assert.Equal(4, Count("/apk/taptap/none.apk"));
        CloseAll(WindowId.CONFIRM);
    }

    [Fact]
    public void NetworkCheckOfflineTipsOnlyWhenAsked()
    {
        var frame = OpenUpdate("/offline.apk");
        // While GAME_OFFLINE is set, the network check fails and confirming shows a tip while the
        // window stays in state 0.
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        try
        {
            _game.Cmd("tap AUTO_UPDATE.btnConfirm");
            Assert.True(WindowManager.IsOpened(WindowId.CONFIRM));
            Assert.Equal(0, frame.ctrlState.selectedIndex);
            CloseAll(WindowId.CONFIRM);
            // With false the check returns false without opening the tip again.
            Assert.False(NetworkUtil.IsNetworkAvaiable(false));
            Assert.False(WindowManager.IsOpened(WindowId.CONFIRM));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
            CloseAll(WindowId.AUTO_UPDATE);
        }
        // After the variable is cleared the check passes again.
        Assert.True(NetworkUtil.IsNetworkAvaiable(true));
    }

    [Fact]
    public void BetaCohortIsDrawnOnceAndKept()
    {
        try
        {
            PlayerPrefs.DeleteKey("beta_user");
            // Without a stored value, Init draws 0 or 1, stores it and sets the beta flag from it.
            AutoUpdater.inst.Init();
            int drawn = PlayerPrefs.GetInt("beta_user", -1);
            Assert.InRange(drawn, 0, 1);
            Assert.Equal(drawn == 1, GlobalDef.isBetaPlayer);
            // The flipped stored value is read back by the next Init instead of drawing anew.
            PlayerPrefs.SetInt("beta_user", 1 - drawn);
            AutoUpdater.inst.Init();
            Assert.Equal(drawn == 0, GlobalDef.isBetaPlayer);
        }
        finally
        {
            PlayerPrefs.DeleteKey("beta_user");
            GlobalDef.isBetaPlayer = false;
        }
    }

    [Fact]
    public void InternalRecheckOpensTheUpdateAtOnceWithTheBetaInfo()
    {
        S.Put("/apk_internal/taptap/updateWizard.json", "{\"infoAlpha\":{\"version\":\"9.9.9\",\"url\":\"\",\"brief\":\"alpha\",\"size\":\"\"},"
            + "\"infoBeta\":{\"version\":\"9.9.9\",\"url\":\"\",\"brief\":\"beta\",\"size\":\"\"}}");
        // With the beta flag set, the recheck uses the internal wizard's beta entry, so the window
        // shows its brief.
        GlobalDef.isBetaPlayer = true;
        try
        {
            AutoUpdater.inst.Recheck4Internal();
            Assert.True(GameBoot.RunUntil(() => WindowManager.IsOpened(WindowId.AUTO_UPDATE), 10, true));
            Assert.Contains("lblDec (GRichTextField) \"beta\"", _game.Cmd("screen"));
        }
        finally
        {
            GlobalDef.isBetaPlayer = false;
            CloseAll(WindowId.AUTO_UPDATE);
        }
    }

    [Fact]
    public void LoaderRunsTwoAtOnceAndTextRequestsJumpTheQueue()
    {
        // The start-up update check is done, so the two slots are free.
        Assert.True(GameBoot.RunUntil(() => AutoUpdater.inst.needUpdate, 10, true));
        var file = Path.Combine(Application.persistentDataPath, "ut-queue.txt");
        File.WriteAllText(file, "f");
        // The first load is a local file URI, so it can finish without the server; the others wait
        // on it.
        string a = new Uri(file).AbsoluteUri, b = S.root + "/ut/b", c = S.root + "/ut/c", e = S.root + "/ut/e";
        S.Put("/ut/b", "b");
        S.Put("/ut/c", "c");
        S.Put("/ut/e", "e");
        var done = new List<string>();
        var cl = LoaderCluster.inst;
        // Holding the lock stalls the server, so only a and b take the two slots at first.
        lock (S.files)
        {
            cl.Load(a, bytes => done.Add("a"));
            cl.Load(b, bytes => done.Add("b"));
            cl.Load(c, bytes => done.Add("c"));
            cl.Load(e, (text, bytes) => done.Add("e " + text));
            Assert.True(cl.IsLoading(a) && cl.IsLoading(b));
            Assert.False(cl.IsLoading(c) || cl.IsLoading(e));
            Assert.True(GameBoot.RunUntil(() => done.Count == 1, 10, true));
            // When a finishes, the text load e takes the free slot ahead of c, which was queued
            // first.
            Assert.True(cl.IsLoading(e));
            Assert.False(cl.IsLoading(c));
        }
        Assert.True(GameBoot.RunUntil(() => done.Count == 4, 10, true));
        // Sorted, since the finish order is not fixed.
        Assert.Equal(new[] { "a", "b", "c", "e e" }, done.OrderBy(d => d));
    }

    [Fact]
    public void LoaderServesARepeatedUrlOnceAndDropsACancelledOne()
    {
        S.Put("/ut/x", "x");
        var got = new List<string>();
        DelegateDef.calleeBytes2Void cancelled = bytes => got.Add("y");
        lock (S.files)
        {
            // Two loads with no file on the server fill both slots, so the later ones queue;
            // failures still call back.
            LoaderCluster.inst.Load(S.root + "/ut/busy1", bytes => got.Add("busy"));
            LoaderCluster.inst.Load(S.root + "/ut/busy2", bytes => got.Add("busy"));
            // The same URL twice shares one request and both callbacks get its bytes.
            LoaderCluster.inst.Load(S.root + "/ut/x", bytes => got.Add("1 " + Encoding.UTF8.GetString(bytes)));
            LoaderCluster.inst.Load(S.root + "/ut/x", bytes => got.Add("2 " + Encoding.UTF8.GetString(bytes)));
            LoaderCluster.inst.Load(S.root + "/ut/y", cancelled);
            // Cancelling with the same callback drops the queued load before it is requested.
            LoaderCluster.inst.Cancel(S.root + "/ut/y", cancelled);
        }
        Assert.True(GameBoot.RunUntil(() => got.Count == 4, 10, true));
        // One more second lets any late callback show up before the counts are read.
        GameBoot.RunUntil(() => false, 1, true);
        Assert.Equal(new[] { "1 x", "2 x", "busy", "busy" }, got.OrderBy(g => g));
        Assert.Equal(1, Count("/ut/x"));
        Assert.Equal(0, Count("/ut/y"));
    }

    [Fact]
    public void LoaderFailuresGiveNullBytesAndEmptyText()
    {
        string text = null;
        byte[] bytes = { 1 };
        // A failed load calls back with empty text and null bytes; the start value { 1 } shows
        // null was written.
        LoaderCluster.inst.Load(S.root + "/ut/missing", (t, b) => { text = t; bytes = b; });
        Assert.True(GameBoot.RunUntil(() => text != null, 10, true));
        Assert.Equal("", text);
        Assert.Null(bytes);
    }

    [Fact]
    public void DownloadsSaveToTheCacheAndEmptyOnesFail()
    {
        lock (S.files)
        {
            // Bytes go straight into the server's file table, under its lock.
            S.files["/illustrate/ut.png"] = Png(5, 6);
        }
        S.Put("/ut/t.txt", "hello");
        S.Put("/ut/empty", "");
        bool? pic = null, none = null;
        string text = null;
        byte[] empty = { 1 };
        // A bare file name is fetched from /illustrate and cached as Illustrate/ut.png; a missing
        // file reports false.
        JigsawAssetUtil.DownloadFile("ut.png", (bool ok) => pic = ok);
        JigsawAssetUtil.DownloadFile("ut-none.png", (bool ok) => none = ok);
        JigsawAssetUtil.DownloadText(S.root + "/ut/t.txt", t => text = t, "ut/t.txt");
        // An empty body gives null bytes and no file is saved.
        JigsawAssetUtil.DownloadFile(S.root + "/ut/empty", (byte[] b) => empty = b, "ut/empty");
        Assert.True(GameBoot.RunUntil(() => pic != null && none != null && text != null && empty == null, 10, true));
        Assert.True(pic);
        Assert.False(none);
        Assert.Equal(6, JigsawAssetUtil.GenJigsawTexFromCache("Illustrate/ut.png").height);
        Assert.Equal("hello", JigsawAssetUtil.ReadFromLocal("ut/t.txt"));
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "ut/empty")));
    }

    [Fact]
    public void TexturesComeFromStreamingAssetsBeforeTheCache()
    {
        const string rel = "ut-tex/pic.png";
        Texture2D got = null;
        // Nothing is found before the file is saved, and the callback leaves the texture null.
        JigsawAssetUtil.FetchTexFromLocal(rel, t => got = t);
        Assert.Null(got);
        Assert.False(JigsawAssetUtil.HasCachedImage(rel));
        JigsawAssetUtil.Save2Local(rel, Png(3, 4));
        Assert.True(JigsawAssetUtil.HasCachedImage(rel));
        JigsawAssetUtil.FetchTexFromLocal(rel, t => got = t);
        Assert.Equal(4, got.height);
        var streamed = Path.Combine(Application.streamingAssetsPath, rel);
        Directory.CreateDirectory(Path.GetDirectoryName(streamed));
        // A copy in streaming assets, 7 pixels wide, wins over the cached one, both when building
        // and when fetching.
        File.WriteAllBytes(streamed, Png(7, 7));
        try
        {
            Assert.Equal(7, JigsawAssetUtil.GenJigsawTexFromCache(rel).width);
            JigsawAssetUtil.FetchTexFromLocal(rel, t => got = t);
            Assert.Equal(7, got.width);
        }
        finally
        {
            // The streaming copy is deleted so later tests do not find it.
            Directory.Delete(Path.GetDirectoryName(streamed), true);
        }
    }

    [Fact]
    public void LocalFilesSaveReadAndHash()
    {
        var root = Application.persistentDataPath;
        // Relative paths resolve under the persistent data path, with directories made as needed;
        // with true the path is taken as it stands.
        JigsawAssetUtil.Save2Local("ut-io/a/b.txt", "héllo");
        Assert.Equal("héllo", JigsawAssetUtil.ReadFromLocal("ut-io/a/b.txt"));
        Assert.Equal("héllo", JigsawAssetUtil.ReadFromLocal(Path.Combine(root, "ut-io/a/b.txt"), true));
        JigsawAssetUtil.Save2Local("ut-io/full.txt", "x", true);
        Assert.True(File.Exists(Path.Combine(root, "ut-io/full.txt")));
        // A missing file read by a relative path gives empty text, but by a full path with true it
        // throws.
        Assert.Equal("", JigsawAssetUtil.ReadFromLocal("ut-io/none.txt"));
        Assert.Throws<FileNotFoundException>(() => JigsawAssetUtil.ReadFromLocal(Path.Combine(root, "ut-io/none.txt"), true));
        // The digest is returned as lowercase hex; this one is of zero bytes.
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", JigsawAssetUtil.FetchMd5(new byte[0]));
    }

    [Fact]
    public void AssetBundlesLoadOnlyFromLocalFiles()
    {
        // Bundles are read from the cache under Brief/; a missing one gives null and is never
        // requested.
        JigsawAssetUtil.Save2Local("Brief/ut.ab", new byte[] { 1 });
        var got = new Dictionary<string, AssetBundle>();
        JigsawAssetBroker.FetchABAsync("ut.ab", (n, ab) => got[n] = ab);
        JigsawAssetBroker.FetchABAsync("ut-none.ab", (n, ab) => got[n] = ab);
        Assert.NotNull(got["ut.ab"]);
        Assert.Null(got["ut-none.ab"]);
        Assert.DoesNotContain(S.requests.ToArray(), r => r.Contains("ut-none.ab"));
    }

    [Fact]
    public void MainlandApiRequestsCarryTheGatewaySignature()
    {
        S.Put("/api/v1/rank", "{}");
        S.Put("/ut/plain", "{}");
        var url = S.root + "/api/v1/rank?uid=7&page=2";
        // The loader is set up again as PreloadInit does at start, for a mainland store account.
        var initLoader = typeof(PreloadInit).GetMethod("InitLoader", BindingFlags.NonPublic | BindingFlags.Instance);
        var preload = UnityEngine.Object.FindObjectOfType<PreloadInit>();
        Environment.SetEnvironmentVariable("GAME_COUNTRY", "CN");
        Environment.SetEnvironmentVariable("GAME_APP_SECRET", "ut-secret");
        try
        {
            initLoader.Invoke(preload, null);
            // A CN country with an app secret turns on the gateway signing.
            Assert.True(GlobalDef.useAliyun);
            int done = 0;
            LoaderCluster.inst.Load(url, (t, b) => done++);
            LoaderCluster.inst.Load(S.root + "/ut/plain", (t, b) => done++);
            Assert.True(GameBoot.RunUntil(() => done == 2, 10, true));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_COUNTRY", null);
            Environment.SetEnvironmentVariable("GAME_APP_SECRET", null);
            // It runs again with the variables cleared, so later tests get the plain loader and
            // the flag is off.
            initLoader.Invoke(preload, null);
        }
        // The signed text is the method, accept type, an empty content hash, content type, an
        // empty date and the path with the query sorted by key, page before uid.
        var toSign = "GET\napplication/json\n\napplication/x-www-form-urlencoded\n\n/v1/rank?page=2&uid=7";
        // The expected header is the Base64 of HMAC-SHA256 over that text, keyed with the app
        // secret.
        var sign = Convert.ToBase64String(new HMACSHA256(Encoding.UTF8.GetBytes("ut-secret")).ComputeHash(Encoding.UTF8.GetBytes(toSign)));
        var sent = S.headers["/api/v1/rank"];
        Assert.Equal(sign, sent["X-Ca-Signature"]);
        Assert.Equal("YOUR_APP_KEY", sent["X-Ca-Key"]);
        Assert.Equal("HmacSHA256", sent["X-Ca-SignatureMethod"]);
        // A URL outside the API path gets no signature.
        Assert.Null(S.headers["/ut/plain"]["X-Ca-Signature"]);
        Assert.False(GlobalDef.useAliyun);
        Assert.False(AliyunUtil.IsUrlRequireHeader(url));
    }

    [Fact]
    public void VipOfferAtStartIsForNonSubscribersOnly()
    {
        // The start of the game already popped the offer once.
        Assert.True(GlobalDef.LastAutoPopVipSec > 0);
        // An active subscription seven days from expiry stops the pop, so the mark stays -1.
        StoreModel.inst.UpdateSubscriptionInfo(new List<PurchaseSubscriptData> { new PurchaseSubscriptData { ExpireDate = DateTime.UtcNow.AddDays(7) } });
        try
        {
            GlobalDef.LastAutoPopVipSec = -1;
            GameUtil.TryAutoPopVip(SUB_OP_TYPE.APP_START);
            Assert.Equal(-1, GlobalDef.LastAutoPopVipSec);
        }
        finally
        {
            // The subscription is expired again, so the next pop goes ahead and records the
            // current time.
            StoreModel.inst.DevExpire();
        }
        GameUtil.TryAutoPopVip(SUB_OP_TYPE.APP_START);
        Assert.Equal(Time.realtimeSinceStartup, GlobalDef.LastAutoPopVipSec);
    }

    [Fact]
    public void CoinEffectPullsItsParticlesToTheCoinCounter()
    {
        var eft = UIAdCoinOutEftCom.FetchInst();
        eft.Play(Vector2.zero, "+1", COIN_OUT_EFT_TYPE.NORMAL);
        var fixer = eft.wrpPfbEft.FetchNativeObject().GetComponentInChildren<ParticleEndPosFixer>();
        // The fixer aims at the coin counter's global position until the test moves it.
        Assert.Equal(UICoinCom.posGlobal, fixer.target);
        fixer.target = new Vector3(100, 0, 0);
        fixer.ani = AnimationCurve.Linear(0, 0, 1, 1);
        // Half its life left, on its path from 0 at last step's blend: it lands halfway to the target.
        float last = 1 - (1 + Time.fixedDeltaTime) / 2;
        var par = fixer.GetComponent<ParticleSystem>();
        par.SetParticles(new[] { new ParticleSystem.Particle { position = new Vector3(100 * last, 0, 0), velocity = Vector3.one, startLifetime = 2, remainingLifetime = 1 } }, 1);
        Engine.Frame();
        var arr = new ParticleSystem.Particle[1];
        par.GetParticles(arr);
        Assert.Equal(50f, arr[0].position.x, 3);
        Assert.Equal(Vector3.zero, arr[0].velocity);
        // The effect removes itself when done; the wait keeps it from reaching later tests.
        GameBoot.RunUntil(() => eft.parent == null, 3);
    }
}
