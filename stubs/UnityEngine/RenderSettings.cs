// Stand-in of Unity's RenderSettings and FogMode, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>
    /// How fog thickens with distance.
    /// </summary>
    public enum FogMode
    {
        ExponentialSquared = 3
    }

    /// <summary>
    /// The scene's fog settings, kept as set.
    /// </summary>
    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogDensity = 0.01f;

        /// <summary>Back to the defaults; called by Host.Reset.</summary>
        internal static void Reset()
        {
            fog = false;
            fogMode = FogMode.ExponentialSquared;
            fogDensity = 0.01f;
        }
    }
}
