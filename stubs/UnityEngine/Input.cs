// Stand-in of Unity's legacy Input and KeyCode, written from the scripts' use (never from Unity's source).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Key codes the game reads (Unity's names and values).
    /// </summary>
    public enum KeyCode
    {
        Tab = 9,
        Escape = 27,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        G = 103,
        K = 107,
        Q = 113,
        R = 114
    }

    /// <summary>
    /// Input as the host holds it. Each frame takes a snapshot of the held keys and buttons;
    /// down and up are the changes from the previous frame's snapshot.
    /// </summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> held = new HashSet<string>();
        private static HashSet<string> now = new HashSet<string>();
        private static HashSet<string> before = new HashSet<string>();

        public static Vector3 mousePosition { get; internal set; }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetKey(KeyCode key) => now.Contains(Key(key));
        public static bool GetKeyDown(KeyCode key) => Down(Key(key));
        public static bool GetButton(string buttonName) => now.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => Down(buttonName);
        public static bool GetButtonUp(string buttonName) => Up(buttonName);

        // Keys and buttons share one set; a key is kept under a name no button has.
        internal static string Key(KeyCode key) => "\u0001" + key;
        private static bool Down(string name) => now.Contains(name) && !before.Contains(name);
        private static bool Up(string name) => !now.Contains(name) && before.Contains(name);

        internal static void BeginFrame()
        {
            (before, now) = (now, before);
            now.Clear();
            now.UnionWith(held);
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            now.Clear();
            before.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
