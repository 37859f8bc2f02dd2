using UnityEngine;

/// <summary>
/// Plays sounds from Resources through two AudioSources (effects, looping music) on a persistent
/// GameObject. The effect mute is saved under "sfx_mute"; missing clips are skipped.
/// </summary>
public class SoundTool
{
    private const string KEY_SFX_MUTE = "sfx_mute";

    private static SoundTool _inst;

    public static SoundTool inst
    {
        get { return _inst ?? (_inst = new SoundTool()); }
    }

    private AudioSource _sfx;
    private AudioSource _music;

    public bool sfxMute { get; private set; }

    /// <summary>
    /// Resources path of the music last asked for, or null after StopMusic.
    /// </summary>
    public string curMusic { get; private set; }

    private SoundTool()
    {
        sfxMute = PlayerPrefs.GetInt(KEY_SFX_MUTE, 0) == 1;
    }

    public void PlaySoundEffect(string resPath)
    {
        AudioClip clip = Resources.Load<AudioClip>(resPath);
        if (sfxMute || clip == null)
        {
            return;
        }
        FetchSources();
        _sfx.PlayOneShot(clip);
    }

    public void SwitchSfxMute()
    {
        sfxMute = !sfxMute;
        PlayerPrefs.SetInt(KEY_SFX_MUTE, sfxMute ? 1 : 0);
        if (_sfx != null)
        {
            _sfx.mute = sfxMute;
        }
    }

    /// <summary>
    /// Loops the clip; asking again for the music already playing does not restart it.
    /// </summary>
    public void PlayMusic(string resPath)
    {
        curMusic = resPath;
        AudioClip clip = Resources.Load<AudioClip>(resPath);
        if (clip == null)
        {
            if (_music != null) { _music.Stop(); }
            return;
        }
        FetchSources();
        if (_music.clip == clip && _music.isPlaying)
        {
            return;
        }
        _music.clip = clip;
        _music.Play();
    }

    public void StopMusic()
    {
        curMusic = null;
        if (_music != null)
        {
            _music.Stop();
        }
    }

    // Made on first use, and again if the object was destroyed.
    private void FetchSources()
    {
        if (_sfx != null)
        {
            return;
        }
        var go = new GameObject("SoundTool");
        Object.DontDestroyOnLoad(go);
        _sfx = go.AddComponent<AudioSource>();
        _sfx.mute = sfxMute;
        _music = go.AddComponent<AudioSource>();
        _music.loop = true;
    }
}
