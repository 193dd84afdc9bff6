// Stand-in for the Unity engine's Input and Screen: the mouse/touch pointer and keys fed by the host (Host.PointerDown,
// PointerMove, PointerUp, KeyPress) and a 1080x1920 portrait screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        RightArrow,
    }

    public static class Input
    {
        internal static Vector3 s_MousePosition;
        internal static bool s_Held, s_Down, s_Up;
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

        // What the host fed since the last frame; it becomes the input of the next frame.
        internal static bool s_PendingDown, s_PendingUp;
        internal static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition => s_MousePosition;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
        public static bool GetMouseButton(int button) => button == 0 && (s_Held || s_Down);
        public static bool GetMouseButtonUp(int button) => button == 0 && s_Up;
        public static bool GetKeyDown(KeyCode key) => s_Keys.Contains(key);

        internal static void BeginFrame()
        {
            s_Down = s_PendingDown;
            s_Up = s_PendingUp;
            s_Keys.Clear();
            s_Keys.UnionWith(s_PendingKeys);
            s_PendingDown = s_PendingUp = false;
            s_PendingKeys.Clear();
        }

        internal static void Reset()
        {
            s_MousePosition = Vector3.zero;
            s_Held = s_Down = s_Up = s_PendingDown = s_PendingUp = false;
            s_Keys.Clear();
            s_PendingKeys.Clear();
        }
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }
}
