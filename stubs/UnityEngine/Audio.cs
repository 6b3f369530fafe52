// Stand-in of Unity's AudioSource and AudioClip, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>
    /// Sound data, known here by its name only.
    /// </summary>
    public class AudioClip : Object
    {
        private AudioClip() { }

        /// <summary>A new clip of that name (no samples are kept).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }

    /// <summary>
    /// Plays nothing: keeps the volume (clamped to [0, 1]), loop and whether it plays, and
    /// remembers the clip last played in lastPlayedClip.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float m_Volume = 1;
        private bool m_IsPlaying;
        private AudioClip m_LastPlayed;

        public float volume
        {
            get => m_Volume;
            set => m_Volume = Mathf.Clamp01(value);
        }

        public bool loop { get; set; }

        public bool isPlaying => m_IsPlaying;

        /// <summary>Not Unity's: the stand-in's record of the clip that PlayOneShot last started.</summary>
        public AudioClip lastPlayedClip => m_LastPlayed;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            m_LastPlayed = clip;
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }
    }
}
