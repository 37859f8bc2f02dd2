// Stand-in for UnityEngine.AudioSource (AudioClip is in Assets.cs). Nothing is heard: the source
// only keeps its settings and counts as playing for the clip's length, or until stopped when looping.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float _start;
        bool _playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }

        public bool isPlaying
        {
            get { return _playing && clip != null && (loop || Time.time - _start < clip.length); }
        }

        public void Play()
        {
            _start = Time.time;
            _playing = true;
        }

        public void Stop()
        {
            _playing = false;
        }

        /// <summary>Plays a clip over the current one without changing clip or isPlaying.</summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
