// Stand-in for Unity's effects (UnityEngine.ParticleSystem, Animation, Animator, LineRenderer): record state, draw nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] private float m_EmissionRate = 10f;

        public float emissionRate { get => m_EmissionRate; set => m_EmissionRate = value; }

        public void Play()
        {
        }
    }

    // A clip has no length: it plays only during the frame it was started in.
    public class Animation : Behaviour
    {
        private string current;
        private int startFrame = -1;

        public bool isPlaying => current != null && Time.frameCount == startFrame;

        public bool Play()
        {
            return Play("");
        }

        public bool Play(string animation)
        {
            current = animation;
            startFrame = Time.frameCount;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && current == name;
        }

        public void Stop()
        {
            current = null;
        }
    }

    public class Animator : Behaviour
    {
        private string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class LineRenderer : Component
    {
        [SerializeField] private Vector3[] m_Positions = new Vector3[0];
        [SerializeField] private Color m_StartColor = Color.white;
        [SerializeField] private Color m_EndColor = Color.white;

        public int positionCount
        {
            get => m_Positions.Length;
            set => System.Array.Resize(ref m_Positions, Mathf.Max(0, value));
        }

        public void SetPosition(int index, Vector3 position)
        {
            m_Positions[index] = position;
        }

        public void SetColors(Color start, Color end)
        {
            m_StartColor = start;
            m_EndColor = end;
        }
    }
}
