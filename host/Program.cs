using System;
using UnityEngine;

/// <summary>
/// The game's player: declares what each scene holds, loads "Preload" and then reads commands
/// from standard input until it ends or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadScene("Preload");
        Engine.Frame();
        var shell = new Shell(Console.Out);
        string line;
        while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
        {
            shell.Run(line);
        }
        Engine.Quit();
        return 0;
    }
}

/// <summary>
/// The scenes are not shipped: each is the list of MonoBehaviours it starts with.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Preload", () =>
        {
            // The object outlives its scene: LoaderCluster keeps PreloadInit as the coroutine host
            // of every later download.
            var go = new GameObject("PreloadInit");
            UnityEngine.Object.DontDestroyOnLoad(go);
            go.AddComponent<PreloadInit>();
        });
        Engine.AddScene("Lobby", () =>
        {
            new GameObject("GameInit").AddComponent<GameInit>();
            new GameObject("Core").AddComponent<Core>();
            new GameObject("LobbyInit").AddComponent<LobbyInit>();
        });
    }
}
