// Stand-in for UnityEngine.Resources: loads assets from <AppContext.BaseDirectory>/Resources/.
// Text assets are real files; art is not shipped, so prefabs, materials and sounds are placeholder files.
//
// A prefab is <path>.prefab, a plain-text outline of the hierarchy, one object a line:
//     # comment
//     . : Animator                          (the root itself, named after the file)
//     wurenji1/baoguo0/money                (made with the objects on its path)
//     fx/coin : ParticleSystem, ParticleEndPosFixer
// After " : " come the components to add, by type name (short or full) over all loaded assemblies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] TEXT_EXT = { ".json", ".txt", ".xml", ".bytes" };
        static readonly string[] AUDIO_EXT = { ".wav", ".ogg", ".mp3" };
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>The asset at the path (no extension) of the first kind that fits the type; null if none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var t = systemTypeInstance;
            Object o = null;
            if (t.IsAssignableFrom(typeof(TextAsset))) o = Find(path, TEXT_EXT, f => new TextAsset(File.ReadAllBytes(f)));
            if (o == null && t.IsAssignableFrom(typeof(GameObject))) o = Find(path, new[] { ".prefab" }, f => BuildPrefab(f, Path.GetFileName(path)));
            if (o == null && t.IsAssignableFrom(typeof(Material))) o = Find(path, new[] { ".mat" }, f => new Material(Path.GetFileName(path)));
            if (o == null && t.IsAssignableFrom(typeof(AudioClip))) o = Find(path, AUDIO_EXT, f => new AudioClip());
            return o;
        }

        // Loaded assets are kept per file, as Unity keeps them until unloaded.
        static Object Find(string path, string[] exts, Func<string, Object> make)
        {
            foreach (var ext in exts)
            {
                var file = Path.Combine(Root, path + ext);
                Object o;
                if (_cache.TryGetValue(file, out o) && o) return o;
                if (!File.Exists(file)) continue;
                o = make(file);
                o.name = Path.GetFileName(path);
                _cache[file] = o;
                return o;
            }
            return null;
        }

        // Builds the template: its root is inactive, so its scripts never wake or update, and it is out
        // of the scene, so loading a scene does not end it. Instantiate makes an active copy.
        static GameObject BuildPrefab(string file, string name)
        {
            var root = new GameObject(name);
            root.SetActive(false);
            root._isTemplate = true;
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                var objPath = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                var go = objPath == "." ? root : Child(root.transform, objPath);
                if (colon < 0) continue;
                // Engine components first, so the scripts find them when they wake in a copy.
                var types = new List<Type>();
                foreach (var typeName in line.Substring(colon + 1).Split(','))
                {
                    var type = FindType(typeName.Trim());
                    if (type == null) Debug.LogWarning("Resources: no component type '" + typeName.Trim() + "' (" + file + ")");
                    else if (typeof(MonoBehaviour).IsAssignableFrom(type)) types.Add(type);
                    else types.Insert(0, type);
                }
                foreach (var type in types)
                {
                    Serial.FillDefaults(go.AddComponent(type));
                }
            }
            Unlist(root.transform);
            return root;
        }

        static GameObject Child(Transform root, string path)
        {
            var cur = root;
            foreach (var part in path.Split('/'))
            {
                var next = cur.Find(part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(cur, false);
                }
                cur = next;
            }
            return cur.gameObject;
        }

        static void Unlist(Transform t)
        {
            Engine.liveObjects.Remove(t.gameObject);
            foreach (Transform c in t) Unlist(c);
        }

        static Type FindType(string name)
        {
            Type found;
            if (_types.TryGetValue(name, out found)) return found;
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var full in new[] { name, "UnityEngine." + name })
            {
                foreach (var asm in asms)
                {
                    var t = asm.GetType(full);
                    if (t != null && typeof(Component).IsAssignableFrom(t)) return _types[name] = t;
                }
            }
            foreach (var asm in asms)
            {
                Type[] all;
                try { all = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (var t in all)
                {
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) return _types[name] = t;
                }
            }
            return null;
        }
    }
}
