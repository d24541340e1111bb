// Stand-in for UnityEngine.Input (engine input): nothing is pressed unless the host feeds a key or button.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<int> s_PendingButtons = new HashSet<int>();
        private static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_LastKeys = new HashSet<KeyCode>();
        private static HashSet<int> s_Buttons = new HashSet<int>();
        private static HashSet<int> s_LastButtons = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }

        // Non-engine: the host holds a key down for the next frame.
        public static void PressKey(KeyCode key) { s_PendingKeys.Add(key); }

        // Non-engine: the host holds a mouse button down for the next frame.
        public static void PressMouseButton(int button) { s_PendingButtons.Add(button); }

        // Called by EngineLoop at the start of each frame.
        internal static void BeginFrame()
        {
            s_LastKeys = s_Keys;
            s_Keys = new HashSet<KeyCode>(s_PendingKeys);
            s_PendingKeys.Clear();
            s_LastButtons = s_Buttons;
            s_Buttons = new HashSet<int>(s_PendingButtons);
            s_PendingButtons.Clear();
        }

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_LastKeys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return s_Buttons.Contains(button) && !s_LastButtons.Contains(button); }

        public static bool anyKey { get { return s_Keys.Count > 0 || s_Buttons.Count > 0; } }
    }
}
