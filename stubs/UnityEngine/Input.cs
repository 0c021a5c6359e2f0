// Stand-in for the engine's input (UnityEngine.Input, KeyCode). The start sets it each frame
// from its input script: keys and buttons by name, axes by name with their values, and the text
// typed this frame. Buttons and axes are not derived from keys.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> heldLastFrame = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The text typed this frame.</summary>
        public static string inputString = "";

        /// <summary>Holds or releases a key (a KeyCode name) or a button (Jump, Attack, ...).</summary>
        public static void Set(string name, bool down)
        {
            if (down) held.Add(name); else held.Remove(name);
        }

        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void Clear()
        {
            held.Clear();
            heldLastFrame.Clear();
            axes.Clear();
            inputString = "";
        }

        internal static void EndFrame()
        {
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
            inputString = "";
        }

        static bool Down(string name) { return held.Contains(name) && !heldLastFrame.Contains(name); }
        static bool Up(string name) { return !held.Contains(name) && heldLastFrame.Contains(name); }

        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return Down(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return Up(key.ToString()); }
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { return Down(name); }
        public static bool GetButtonUp(string name) { return Up(name); }

        public static float GetAxis(string name)
        {
            float v;
            return axes.TryGetValue(name, out v) ? v : 0;
        }

        public static float GetAxisRaw(string name) { return GetAxis(name); }
    }
}
