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
        private List<string> floatNames = new List<string>();
        private List<float> floatValues = new List<float>();
        private bool m_Playing;

        public void SetFloat(string name, float f)
        {
            int i = floatNames.IndexOf(name);
            if (i < 0)
            {
                floatNames.Add(name);
                floatValues.Add(f);
            }
            else
            {
                floatValues[i] = f;
            }
        }

        public float GetFloat(string name)
        {
            int i = floatNames.IndexOf(name);
            return i < 0 ? 0 : floatValues[i];
        }

        public void Play() => m_Playing = true;

        public void Stop() => m_Playing = false;

        public bool HasAnySystemAwake() => m_Playing;
    }
}
