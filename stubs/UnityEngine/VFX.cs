// Stand-in of Unity's Visual Effect Graph (UnityEngine.VFX), written from the scripts' use (never from Unity's source).
using System.Collections.Generic;

namespace UnityEngine.VFX
{
    /// <summary>
    /// A visual effect: keeps its float properties and whether Play (true) or Stop (false) came last,
    /// which HasAnySystemAwake reports.
    /// </summary>
    public class VisualEffect : Behaviour
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private bool m_Playing;

        public void SetFloat(string name, float f) => floats[name] = f;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);

        public void Play() => m_Playing = true;

        public void Stop() => m_Playing = false;

        public bool HasAnySystemAwake() => m_Playing;
    }
}
