// Stand-in for Unity's Input and Time (not Unity's code): the host sets the axes, keys and mouse
// that the game reads, and the frame loop advances the clock.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        static readonly HashSet<string> s_keysDown = new HashSet<string>();
        static readonly HashSet<int> s_mouseButtonsDown = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// HOST: the axis keeps this value until it is set again.
        /// </summary>
        public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }

        /// <summary>
        /// HOST: the key reads as pressed for the next frame only.
        /// </summary>
        public static void SetKeyDown(string name) { s_keysDown.Add(name); }

        /// <summary>
        /// HOST: the button reads as pressed for the next frame only.
        /// </summary>
        public static void SetMouseButtonDown(int button) { s_mouseButtonsDown.Add(button); }

        public static float GetAxis(string axisName)
        {
            float value;
            s_axes.TryGetValue(axisName, out value);
            return value;
        }

        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool GetKeyDown(string name) { return s_keysDown.Contains(name); }
        public static bool GetMouseButtonDown(int button) { return s_mouseButtonsDown.Contains(button); }

        internal static void EndFrame()
        {
            s_keysDown.Clear();
            s_mouseButtonsDown.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            s_axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.k_frameTime; }
        }

        public static float time { get; internal set; }
    }
}
