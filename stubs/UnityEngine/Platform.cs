// Stand-in for UnityEngine's device side: Application, Screen, Input (touches), Random and their enums.
// Paths and settings come from environment variables; the host feeds touches and reads the quit flag.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        /// <summary>Stand-in only: set by Quit; the host ends its loop when it sees it.</summary>
        public static bool isQuitRequested;

        public static event Action quitting;

        /// <summary>The save folder: $GAME_DATA_DIR, else &lt;LocalApplicationData&gt;/idle-tycoon; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "idle-tycoon");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static string version
        {
            get { return Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0.0"; }
        }

        /// <summary>NotReachable when $GAME_OFFLINE is "1".</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1"
                    ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        public static string identifier { get { return "com.example.idletycoon"; } }

        /// <summary>Stand-in only: the URLs OpenURL was asked to open, in order.</summary>
        public static readonly System.Collections.Generic.List<string> openedURLs = new System.Collections.Generic.List<string>();

        /// <summary>A device call: recorded and logged, not performed.</summary>
        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }

        public static void Quit()
        {
            if (isQuitRequested) return;
            isQuitRequested = true;
            quitting?.Invoke();
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 750;
        public static int height { get; private set; } = 1334;
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static Vector2[] _positions = new Vector2[0];

        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>
        /// Stand-in only: the host puts fingers on the screen (Unity screen coordinates, origin at the
        /// bottom left). They stay until the next call; <c>SetTouches()</c> lifts them all.
        /// </summary>
        public static void SetTouches(params Vector2[] positions)
        {
            _positions = positions ?? new Vector2[0];
        }

        public static int touchCount { get { return multiTouchEnabled ? _positions.Length : Math.Min(1, _positions.Length); } }

        public static Touch[] touches
        {
            get
            {
                var arr = new Touch[touchCount];
                for (int i = 0; i < arr.Length; i++) arr[i] = new Touch { position = _positions[i] };
                return arr;
            }
        }
    }

    public static class Random
    {
        static System.Random _rng = new System.Random();

        /// <summary>Reseeds the generator, for repeatable runs.</summary>
        public static void InitState(int seed) { _rng = new System.Random(seed); }

        /// <summary>A number in [0, 1], both ends included.</summary>
        public static float value { get { return _rng.Next(0, 16777217) / 16777216f; } }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>An int in [min, max), max excluded; min when the range is empty.</summary>
        public static int Range(int min, int max) { return max <= min ? min : min + _rng.Next(max - min); }
    }

    public static class ScreenCapture
    {
        /// <summary>Nothing is drawn, so the capture is a blank texture of screen size.</summary>
        public static Texture2D CaptureScreenshotAsTexture()
        {
            return new Texture2D(Screen.width, Screen.height);
        }
    }
}
