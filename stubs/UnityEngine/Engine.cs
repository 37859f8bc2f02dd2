// Stand-in for the Unity player itself: the frame loop, the scenes and the MonoBehaviour messages.
// It exists only here; the host registers its scenes and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Each frame advances the clock by this fixed step (30 frames a second).</summary>
        public const float FRAME_STEP = 1f / 30f;

        internal static readonly List<GameObject> liveObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static string _pendingScene;
        static SceneManagement.AsyncOperationHolder _pendingOp;
        static bool _endOfFrame;

        /// <summary>The scene now loaded, or null before the first one.</summary>
        public static string currentScene { get; private set; }

        /// <summary>Declares what a scene holds: the action creates its GameObjects.</summary>
        public static void AddScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        /// <summary>Loads a scene at once, ending the objects of the current one.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!_scenes.TryGetValue(name, out build))
            {
                throw new ArgumentException("Scene '" + name + "' is not in the build");
            }
            foreach (var go in liveObjects.ToArray())
            {
                if (!go._keepOnLoad && go.transform.parent == null)
                {
                    Destroy(go);
                }
            }
            currentScene = name;
            build();
        }

        internal static void RequestScene(string name, SceneManagement.AsyncOperationHolder op)
        {
            if (!_scenes.ContainsKey(name))
            {
                // An unknown scene throws here, whereas Unity's SceneManager.LoadSceneAsync logs
                // an error and returns null.
                throw new ArgumentException("Scene '" + name + "' is not in the build");
            }
            _pendingScene = name;
            _pendingOp = op;
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame.</summary>
        public static void Frame()
        {
            Time.Advance(FRAME_STEP);
            _endOfFrame = false;
            foreach (var mb in _behaviours.ToArray())
            {
                if (IsLive(mb) && !mb._started)
                {
                    mb._started = true;
                    SendMessage(mb, "Start");
                }
            }
            // FixedUpdate is sent exactly once per frame here, while Unity may run it zero or
            // several times in a frame, depending on fixedDeltaTime and the frame's length.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            RunCoroutines(false);
            Broadcast("LateUpdate");
            _endOfFrame = true;
            RunCoroutines(true);
            if (_pendingScene != null)
            {
                var name = _pendingScene;
                var op = _pendingOp;
                _pendingScene = null;
                _pendingOp = null;
                LoadScene(name);
                // An asynchronous load finishes at the end of the frame that requested it, with
                // nothing in between; Unity loads such a scene in the background over one or more
                // frames.
                if (op != null) op.Complete();
            }
        }

        /// <summary>Runs frames until the given number of seconds has passed on the game clock.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FRAME_STEP);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>Ends every object, the kept ones too, as when the player quits.</summary>
        public static void Quit()
        {
            // No OnApplicationQuit message is sent before the objects are ended, unlike Unity's
            // player, which sends it to every behaviour on quit.
            foreach (var go in liveObjects.ToArray())
            {
                if (go.transform.parent == null) Destroy(go);
            }
        }

        static bool IsLive(MonoBehaviour mb)
        {
            return !mb._destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void Broadcast(string message)
        {
            foreach (var mb in _behaviours.ToArray())
            {
                if (IsLive(mb) && mb._started)
                {
                    SendMessage(mb, message);
                }
            }
        }

        internal static void Register(MonoBehaviour mb)
        {
            _behaviours.Add(mb);
            if (mb.gameObject.activeInHierarchy)
            {
                mb._awoken = true;
                SendMessage(mb, "Awake");
                SendMessage(mb, "OnEnable");
            }
        }

        internal static void SendMessage(MonoBehaviour mb, string message)
        {
            var type = mb.GetType();
            Dictionary<string, MethodInfo> table;
            if (!_messages.TryGetValue(type, out table))
            {
                table = new Dictionary<string, MethodInfo>();
                _messages[type] = table;
            }
            MethodInfo method;
            if (!table.TryGetValue(message, out method))
            {
                for (var t = type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                table[message] = method;
            }
            if (method == null)
            {
                return;
            }
            object result;
            try
            {
                result = method.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                // The player logs an exception from a message and goes on with the frame.
                Debug.LogException(e.InnerException);
                return;
            }
            if (result is IEnumerator)
            {
                mb.StartCoroutine((IEnumerator)result);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed)
            {
                return;
            }
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                foreach (var c in go.components.ToArray())
                {
                    Destroy(c);
                }
                go._destroyed = true;
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                liveObjects.Remove(go);
                return;
            }
            var mb = obj as MonoBehaviour;
            if (mb != null)
            {
                if (mb._awoken)
                {
                    SendMessage(mb, "OnDisable");
                    SendMessage(mb, "OnDestroy");
                }
                _behaviours.Remove(mb);
                StopAllCoroutines(mb);
            }
            obj._destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in _coroutines)
            {
                if (ReferenceEquals(co.owner, owner)) co.done = true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in _coroutines.ToArray())
            {
                if (co.done || !Ready(co, endOfFrame)) continue;
                Step(co);
            }
            _coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.owner._destroyed)
            {
                co.done = true;
                return false;
            }
            var w = co.waitFor;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w == null) return Time.frameCount > co.yieldFrame;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }

        // Resumes the routine until its next yield; nested enumerators run on the same coroutine.
        static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    co.done = true;
                    Debug.LogException(e);
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction))
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                co.waitFor = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForEndOfFrame && _endOfFrame) co.waitFor = null;
                return;
            }
            co.done = true;
        }
    }

    public static class Time
    {
        static float _time;

        public static float time { get { return _time; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = Engine.FRAME_STEP;
        /// <summary>
        /// This is the game clock, so it moves only when Frame runs; Unity's realtimeSinceStartup
        /// follows real time.
        /// </summary>
        public static float realtimeSinceStartup { get { return _time; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            // Every frame lasts exactly FRAME_STEP here, whereas in Unity deltaTime is the
            // measured length of the last frame.
            deltaTime = step;
            _time += step;
            frameCount++;
        }
    }

    public static class Debug
    {
        /// <summary>Where the log goes; the standard error stream unless the host changes it.</summary>
        public static System.IO.TextWriter output = Console.Error;

        public static void Log(object message) { output.WriteLine(message); }
        public static void LogWarning(object message) { output.WriteLine("Warning: " + message); }
        public static void LogError(object message) { output.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { output.WriteLine("Exception: " + e); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    internal class AsyncOperationHolder
    {
        internal readonly AsyncOperation op = new AsyncOperation();
        internal void Complete() { op.isDone = true; }
    }

    public struct Scene
    {
    }

    public static class SceneManager
    {

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var holder = new AsyncOperationHolder();
            Engine.RequestScene(sceneName, holder);
            return holder.op;
        }
    }
}
