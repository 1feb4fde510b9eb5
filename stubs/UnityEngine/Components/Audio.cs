// Stand-in for Unity's audio (UnityEngine.AudioSource, AudioListener): records state, plays no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_PlayOnAwake = true;
        private bool playing;
        private int startFrame;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }

        // A looping source plays until Stop; a clip has no length, so a one-shot ends with the frame it started in.
        public bool isPlaying => playing && (m_Loop || Time.frameCount == startFrame);

        public void Play()
        {
            playing = m_Clip != null;
            startFrame = Time.frameCount;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
