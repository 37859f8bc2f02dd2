using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound ids (clips at Resources/Sound/&lt;id&gt;), their preloading per screen, and the
/// challenge screens' background music, played through SoundTool.
/// </summary>
public static class SoundCache
{
    private const string DIR = "Sound/";

    public static readonly string achieve = "achieve";
    public static readonly string celebrate = "celebrate";
    public static readonly string coin_out = "coin_out";
    public static readonly string diamond = "diamond";
    public static readonly string employee = "employee";
    public static readonly string glod = "glod";
    public static readonly string glod2 = "glod2";
    public static readonly string glod3 = "glod3";
    public static readonly string openshop = "openshop";
    public static readonly string prestige_up = "prestige_up";
    public static readonly string upgrade = "upgrade";
    public static readonly string cluster_begin = "cluster_begin";
    public static readonly string feed_begin = "feed_begin";
    public static readonly string feed_going = "feed_going";

    private static readonly HashSet<string> _loaded = new HashSet<string>();
    private static bool _uiBgOn;
    private static string _bgBeforeUI;

    public static void Init()
    {
        Preload(achieve, celebrate, coin_out, diamond, employee, glod, glod2, glod3, openshop, prestige_up, upgrade);
    }

    public static void InitCluster()
    {
        Preload(cluster_begin);
    }

    public static void InitFeedChallenge()
    {
        Preload(feed_begin, feed_going);
    }

    public static void Play(string id)
    {
        SoundTool.inst.PlaySoundEffect(DIR + id);
    }

    /// <summary>
    /// Switches the music for a challenge screen; the music before the first switch comes back
    /// with RevertUIBg.
    /// </summary>
    public static void PlayUIBg(string id)
    {
        if (!_uiBgOn)
        {
            _uiBgOn = true;
            _bgBeforeUI = SoundTool.inst.curMusic;
        }
        SoundTool.inst.PlayMusic(DIR + id);
    }

    /// <summary>
    /// Does nothing when no screen music is on, as when a challenge window closes before it began.
    /// </summary>
    public static void RevertUIBg()
    {
        if (!_uiBgOn)
        {
            return;
        }
        _uiBgOn = false;
        if (_bgBeforeUI == null)
        {
            SoundTool.inst.StopMusic();
        }
        else
        {
            SoundTool.inst.PlayMusic(_bgBeforeUI);
        }
    }

    // Loads each clip once; Resources keeps loaded clips, so later plays find them at once.
    private static void Preload(params string[] ids)
    {
        foreach (string id in ids)
        {
            if (_loaded.Add(id))
            {
                Resources.Load<AudioClip>(DIR + id);
            }
        }
    }
}
