// Stand-in for UnityEngine's asset and rendering types: TextAsset, textures, Material, Sprite, Bounds,
// SpriteRenderer, Camera, AssetBundle, AudioClip, ParticleSystem, AnimationCurve and Animator.
// Nothing is drawn: these hold the values the game sets and reads back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] _bytes;

        internal TextAsset(byte[] bytes) { _bytes = bytes; }

        /// <summary>The bytes as UTF-8, without a byte order mark.</summary>
        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }

        public override string ToString() { return text; }
    }

    public enum TextureFormat
    {
        RGBA32 = 4,
        ETC_RGB4 = 34,
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Takes the image's size from a PNG or JPEG header; false for other data.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null) return false;
            int w, h;
            if (!ReadPngSize(data, out w, out h) && !ReadJpegSize(data, out w, out h)) return false;
            width = w;
            height = h;
            return true;
        }

        static int BigEndian(byte[] d, int i, int n)
        {
            int v = 0;
            for (int k = 0; k < n; k++) v = (v << 8) | d[i + k];
            return v;
        }

        static bool ReadPngSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length < 24 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return false;
            w = BigEndian(d, 16, 4);
            h = BigEndian(d, 20, 4);
            return true;
        }

        // Walks the JPEG segments to the first start-of-frame marker, which holds the size.
        static bool ReadJpegSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            int i = 2;
            while (i + 9 < d.Length && d[i] == 0xFF)
            {
                int marker = d[i + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    h = BigEndian(d, i + 5, 2);
                    w = BigEndian(d, i + 7, 2);
                    return true;
                }
                i += 2 + BigEndian(d, i + 2, 2);
            }
            return false;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Material(Material source)
        {
            if (ReferenceEquals(source, null)) throw new ArgumentNullException("source");
            name = source.name;
            mainTexture = source.mainTexture;
        }

        internal Material(string name) { this.name = name; }

        public Texture mainTexture { get; set; }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; set; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first live camera, or null when the scene has none.</summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public class AssetBundle : Object
    {
        /// <summary>A bundle for an existing file, else null. Its content is not read.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            return new AssetBundle { name = Path.GetFileName(path) };
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public enum ParticleSystemSimulationSpace
    {
        World,
    }

    public class ParticleSystem : Component
    {
        // Set by play-on-awake, so a new instance is playing. Clone copies the fields, so the array is
        // only made once particles are set.
        bool _playing = true;
        int _maxParticles = 1000;
        ParticleSystemSimulationSpace _space;
        Particle[] _particles;
        int _count;

        public struct Particle
        {
            public Vector3 position;
            public Vector3 velocity;
            public float remainingLifetime;
            public float startLifetime;
            public float angularVelocity;
        }

        public struct MainModule
        {
            readonly ParticleSystem _ps;
            internal MainModule(ParticleSystem ps) { _ps = ps; }

            public int maxParticles { get { return _ps._maxParticles; } set { _ps._maxParticles = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return _ps._space; } set { _ps._space = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }
        public bool isPlaying { get { return _playing; } }

        /// <summary>Copies the live particles into the array; returns how many were copied.</summary>
        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(_count, particles.Length);
            if (n > 0) Array.Copy(_particles, particles, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            _count = Math.Min(size, _maxParticles);
            _particles = new Particle[_count];
            Array.Copy(particles, _particles, _count);
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>A curve through its keys, linear between them and flat outside.</summary>
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] _keys;

        /// <summary>A straight line from (0, 0) to (1, 1), so an unset curve on a component still works.</summary>
        public AnimationCurve() : this(new Keyframe(0, 0), new Keyframe(1, 1)) { }

        public AnimationCurve(params Keyframe[] keys)
        {
            _keys = (Keyframe[])(keys ?? new Keyframe[0]).Clone();
            Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        public float Evaluate(float time)
        {
            if (_keys.Length == 0) return 0;
            if (time <= _keys[0].time) return _keys[0].value;
            for (int i = 1; i < _keys.Length; i++)
            {
                var a = _keys[i - 1];
                var b = _keys[i];
                if (time <= b.time)
                {
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            }
            return _keys[_keys.Length - 1].value;
        }
    }

    public class Animator : Behaviour
    {
        // Made on first use, so a prefab template and its clones never share one.
        Dictionary<string, bool> _bools;

        public void SetBool(string name, bool value)
        {
            if (_bools == null) _bools = new Dictionary<string, bool>();
            _bools[name] = value;
        }
    }
}

namespace UnityEngine.Sprites
{
    /// <summary>Only imported by the game; this keeps the namespace.</summary>
    public static class DataUtility
    {
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>Only imported by the game; this keeps the namespace.</summary>
    public enum ShadowCastingMode
    {
    }
}
