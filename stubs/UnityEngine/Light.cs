// Stand-in of Unity's Light, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>
    /// A light source; only its intensity (and enabled) are kept.
    /// </summary>
    public class Light : Behaviour
    {
        private float m_Intensity = 1;

        public float intensity
        {
            get => m_Intensity;
            set => m_Intensity = value;
        }
    }
}
