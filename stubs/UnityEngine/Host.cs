// The host's side of the stand-in of Unity: not Unity's API, but what Unity's editor and player do for
// a game (run frames, clear the scene, hold prefab assets, deliver input). Written for this stand-in.

namespace UnityEngine
{
    /// <summary>
    /// Drives the stand-in: frames, scene reset, prefab assets and input.
    /// </summary>
    public static class Host
    {
        /// <summary>Unscaled seconds per frame (one FixedUpdate per frame by default).</summary>
        public static float frameTime = 0.02f;

        /// <summary>
        /// Destroys every object now and resets Time, Input, Random, RenderSettings, the Analytics
        /// records, the cameras and the physics world (frameTime and Time.fixedDeltaTime back to 0.02).
        /// </summary>
        public static void Reset()
        {
            Engine.Reset();
            frameTime = 0.02f;
            Time.Reset();
            Input.Reset();
            Random.Reset();
            RenderSettings.Reset();
            Analytics.Analytics.Reset();
        }

        /// <summary>Runs n frames of the loop.</summary>
        public static void RunFrames(int n = 1)
        {
            for (int i = 0; i < n; i++)
            {
                Engine.Frame(frameTime);
            }
        }

        /// <summary>
        /// The hierarchy under go is a prefab asset: its components get no messages, it is not in
        /// physics queries or Camera.main, and Instantiate gives a live copy.
        /// </summary>
        public static void MarkPrefab(GameObject go)
        {
            go.m_Prefab = true;
        }

        public static void SetAxis(string name, float value)
        {
            Input.axes[name] = value;
        }

        public static void SetButton(string name, bool held)
        {
            if (held)
            {
                Input.held.Add(name);
            }
            else
            {
                Input.held.Remove(name);
            }
        }

        public static void SetKey(KeyCode key, bool held)
        {
            SetButton(Input.Key(key), held);
        }

        public static void SetMousePosition(Vector3 position)
        {
            Input.mousePosition = position;
        }
    }
}
