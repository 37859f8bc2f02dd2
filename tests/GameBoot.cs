using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameBoot>
{
}

/// <summary>
/// One booted game per test process, as the host starts it: a fresh data folder, scene "Preload",
/// then frames until the lobby is up. A local server stands behind the game's URL root.
/// </summary>
public class GameBoot
{
    public static readonly LocalServer server = new LocalServer();
    public readonly string dataDir;
    public readonly Shell shell;
    private readonly StringWriter _out = new StringWriter();

    public GameBoot()
    {
        server.Put("/apk/taptap/updateWizard.json", "{\"infoAlpha\":{\"version\":\"9.9.9\",\"url\":\"\",\"brief\":\"\",\"size\":\"1M\"}}");
        dataDir = Directory.CreateTempSubdirectory("game-test").FullName;
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        Environment.SetEnvironmentVariable("GAME_URL_ROOT", server.root);
        // The tutorial is marked done, so its windows stay out of the way; its own tests run the
        // host with a fresh data folder.
        PlayerPrefs.SetString("guide_mark", new string('1', 56));
        Scenes.Register();
        Engine.LoadScene("Preload");
        Engine.Frame();
        shell = new Shell(_out);
        RunUntil(() => Engine.currentScene == "Lobby", 10);
        // The first-launch story plays, then the rows fade in and the lobby takes input.
        RunUntil(() => main != null && ((UI.Lobby.UIMainFrame)main.contentPane).comGrowth.lstGrowth.numChildren > 0 && main.touchable, 60);
    }

    public static GameModel model
    {
        get { return GameModel.instHack; }
    }

    public static UI.Lobby.UIMainFrame frame
    {
        get { return (UI.Lobby.UIMainFrame)main.contentPane; }
    }

    /// <summary>
    /// Closes every window but the lobby and lets them finish their fade-out.
    /// </summary>
    public static void CloseAll()
    {
        WindowManager.CloseAllWindowWithout(WindowId.MAIN);
        RunUntil(() => FairyGUI.GRoot.inst.numChildren == 1 || (FairyGUI.GRoot.inst.numChildren == 2 && FairyGUI.GRoot.inst.modalLayer.parent != null), 2);
    }

    public static bool Closed(WindowId id)
    {
        return RunUntil(() => !WindowManager.IsOpened(id), 2);
    }

    public static MainWindow main
    {
        get
        {
            var lst = WindowManager.GetWindows<MainWindow>(WindowId.MAIN);
            return lst.Count > 0 ? lst[0] : null;
        }
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the given seconds of game time.
    /// </summary>
    public static bool RunUntil(Func<bool> done, float seconds, bool realTime = false)
    {
        for (int i = 0; i < seconds / Engine.FRAME_STEP; i++)
        {
            if (done())
            {
                return true;
            }
            Engine.Frame();
            if (realTime)
            {
                // Downloads run on the wall clock, not on the frame clock.
                Thread.Sleep(5);
            }
        }
        return done();
    }

    /// <summary>
    /// Runs a host command and returns what it printed.
    /// </summary>
    public string Cmd(string line)
    {
        _out.GetStringBuilder().Clear();
        shell.Run(line);
        return _out.ToString();
    }

    /// <summary>
    /// Starts the host as a child process with its own data folder, types the input and returns
    /// what it printed.
    /// </summary>
    public static string RunHost(string dataDir, string input, params string[] env)
    {
        var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        psi.Environment["GAME_DATA_DIR"] = dataDir;
        psi.Environment["GAME_URL_ROOT"] = server.root;
        for (int i = 0; i + 1 < env.Length; i += 2)
        {
            psi.Environment[env[i]] = env[i + 1];
        }
        using (var p = Process.Start(psi))
        {
            var err = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(input);
            p.StandardInput.Close();
            var output = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(120000), "host did not end");
            Assert.True(p.ExitCode == 0, err.Result);
            return output;
        }
    }

    /// <summary>
    /// Whether a timer, a static ticker of GrowthManager or a message listener still calls into
    /// the target.
    /// </summary>
    public static bool Hooked(object target)
    {
        const BindingFlags ALL = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        var lst = new List<Delegate>();
        foreach (var e in (System.Collections.IEnumerable)typeof(FairyGUI.Timers).GetField("_items", ALL).GetValue(FairyGUI.Timers.inst))
        {
            lst.Add((Delegate)e.GetType().GetField("callback").GetValue(e));
        }
        foreach (var name in new[] { "calleeSecTicker", "calleeRenderTicker" })
        {
            var d = (Delegate)typeof(GrowthManager).GetField(name, ALL).GetValue(null);
            lst.AddRange(d == null ? new Delegate[0] : d.GetInvocationList());
        }
        foreach (System.Collections.IEnumerable handlers in ((System.Collections.IDictionary)typeof(Message).GetField("_dictListener", ALL).GetValue(null)).Values)
        {
            lst.AddRange(handlers.Cast<Delegate>());
        }
        return lst.Exists(d => d.Target == target);
    }

    public static string NewDataDir()
    {
        return Directory.CreateTempSubdirectory("game-host").FullName;
    }
}

/// <summary>
/// A local HTTP server on this machine for the game's URL root: serves what a test puts in files
/// and records the requests. It answers one request at a time, each under the files lock, so a
/// test that holds that lock keeps every download waiting.
/// </summary>
public class LocalServer
{
    public readonly string root;
    public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
    public readonly List<string> requests = new List<string>();
    /// <summary>The request headers last sent for each path.</summary>
    public readonly Dictionary<string, System.Collections.Specialized.NameValueCollection> headers = new Dictionary<string, System.Collections.Specialized.NameValueCollection>();
    private HttpListener _listener = new HttpListener();

    public LocalServer()
    {
        for (int port = 18080; ; port++)
        {
            try
            {
                root = "http://localhost:" + port;
                _listener.Prefixes.Add(root + "/");
                _listener.Start();
                break;
            }
            catch (HttpListenerException)
            {
                _listener = new HttpListener();
            }
        }
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Put(string path, string text)
    {
        lock (files)
        {
            files[path] = Encoding.UTF8.GetBytes(text);
        }
    }

    private void Serve()
    {
        while (true)
        {
            var ctx = _listener.GetContext();
            byte[] body;
            lock (files)
            {
                requests.Add(ctx.Request.Url.AbsolutePath);
                headers[ctx.Request.Url.AbsolutePath] = ctx.Request.Headers;
                files.TryGetValue(ctx.Request.Url.AbsolutePath, out body);
            }
            try
            {
                ctx.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                {
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                }
                ctx.Response.Close();
            }
            catch (HttpListenerException)
            {
                // A host that has ended hangs up before the answer is written.
            }
        }
    }
}
