// Stand-in of Unity's volume framework (UnityEngine.Rendering) and of the URP overrides the scripts use
// (UnityEngine.Rendering.Universal), written from the scripts' use (never from Unity's source).
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    /// <summary>
    /// A post-processing volume; its profile holds the overrides.
    /// </summary>
    public class Volume : Behaviour
    {
        private VolumeProfile m_Profile;

        public VolumeProfile profile
        {
            get => m_Profile;
            set => m_Profile = value;
        }
    }

    /// <summary>
    /// A list of volume overrides, at most one of each type.
    /// </summary>
    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        /// <summary>Adds a new override of type T with its default values.</summary>
        public T Add<T>(bool overrides = false) where T : VolumeComponent
        {
            T component = ScriptableObject.CreateInstance<T>();
            components.Add(component);
            return component;
        }

        /// <summary>The override of exactly type T; false and null when the profile has none.</summary>
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            foreach (VolumeComponent c in components)
            {
                if (c.GetType() == typeof(T))
                {
                    component = (T)c;
                    return true;
                }
            }
            component = null;
            return false;
        }
    }

    /// <summary>
    /// The base of the volume overrides.
    /// </summary>
    public class VolumeComponent : ScriptableObject { }

    /// <summary>
    /// One setting of a volume override.
    /// </summary>
    public class VolumeParameter<T>
    {
        protected T m_Value;

        public VolumeParameter(T value)
        {
            m_Value = value;
        }

        public virtual T value
        {
            get => m_Value;
            set => m_Value = value;
        }
    }

    /// <summary>
    /// A float kept within [min, max] when set.
    /// </summary>
    public class ClampedFloatParameter : VolumeParameter<float>
    {
        public float min;
        public float max;

        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value)
        {
            this.min = min;
            this.max = max;
        }

        public override float value
        {
            get => m_Value;
            set => m_Value = Mathf.Clamp(value, min, max);
        }
    }

    /// <summary>
    /// A float kept at or above min when set.
    /// </summary>
    public class MinFloatParameter : VolumeParameter<float>
    {
        public float min;

        public MinFloatParameter(float value, float min, bool overrideState = false) : base(value)
        {
            this.min = min;
        }

        public override float value
        {
            set => m_Value = Mathf.Max(value, min);
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    /// <summary>
    /// Darkens the screen edges.
    /// </summary>
    public class Vignette : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }

    /// <summary>
    /// Splits colours towards the screen edges.
    /// </summary>
    public class ChromaticAberration : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }

    /// <summary>
    /// Blurs what is away from the focus distance.
    /// </summary>
    public class DepthOfField : VolumeComponent
    {
        public MinFloatParameter focusDistance = new MinFloatParameter(10f, 0.1f);
        public ClampedFloatParameter aperture = new ClampedFloatParameter(5.6f, 1f, 32f);
    }
}
