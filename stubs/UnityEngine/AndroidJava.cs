// Stand-in for UnityEngine.AndroidJavaObject / AndroidJavaClass: there is no Java VM, so every call is
// recorded in AndroidJavaObject.calls and logged, one line each, and answered with a plausible value.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Stand-in only: the calls made so far, e.g. "new android.content.Intent(ACTION_VIEW)",
        /// "get com.unity3d.player.UnityPlayer.currentActivity", "call currentActivity.startActivity(android.content.Intent)".</summary>
        public static List<string> calls = new List<string>();

        // Known static int fields; other ints read as 0.
        static readonly Dictionary<string, int> INT_FIELDS = new Dictionary<string, int>
        {
            { "SDK_INT", 29 },
            { "FLAG_ACTIVITY_NEW_TASK", 0x10000000 },
            { "FLAG_GRANT_READ_URI_PERMISSION", 1 },
        };

        // Known string results of calls; other strings are "".
        static readonly Dictionary<string, string> STRING_CALLS = new Dictionary<string, string>
        {
            { "getPackageName", "com.example.game" },
        };

        /// <summary>The Java class, or for a returned object the field or method it came from.</summary>
        readonly string _name;

        public AndroidJavaObject(string className, params object[] args)
        {
            _name = className;
            Log("new " + className + "(" + Args(args) + ")");
        }

        internal AndroidJavaObject(string name, bool recorded)
        {
            _name = name;
            if (recorded) Log("class " + name);
        }

        public void Call(string methodName, params object[] args) { Record("call", methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Record("callstatic", methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            Record("call", methodName, args);
            return Result<T>(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record("callstatic", methodName, args);
            return Result<T>(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            Log("get " + _name + "." + fieldName);
            if (typeof(T) == typeof(int))
            {
                int v;
                INT_FIELDS.TryGetValue(fieldName, out v);
                return (T)(object)v;
            }
            // Reading a string field gives back the field's own name in this stub, whereas Unity
            // returns the value of that static field from Java.
            if (typeof(T) == typeof(string)) return (T)(object)fieldName;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName, false);
            return default(T);
        }

        /// <summary>
        /// This stub has nothing to release, while Unity's Dispose frees the reference it holds to
        /// the Java object.
        /// </summary>
        public void Dispose()
        {
        }

        public override string ToString() { return _name; }

        void Record(string kind, string methodName, object[] args)
        {
            Log(kind + " " + _name + "." + methodName + "(" + Args(args) + ")");
        }

        static void Log(string call)
        {
            calls.Add(call);
            Debug.Log("[Android] " + call);
        }

        static T Result<T>(string methodName)
        {
            // An object result is always a new AndroidJavaObject named after the method in this
            // stub, while Unity wraps what Java returned and gives null when the Java method
            // returns null.
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(methodName, false);
            if (typeof(T) == typeof(string))
            {
                string s;
                return (T)(object)(STRING_CALLS.TryGetValue(methodName, out s) ? s : "");
            }
            return default(T);
        }

        static string Args(object[] args)
        {
            if (args == null) return "";
            var parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                parts[i] = args[i] == null ? "null" : Convert.ToString(args[i], CultureInfo.InvariantCulture);
            }
            return string.Join(", ", parts);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
