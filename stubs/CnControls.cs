// Stand-in for the CnControls on-screen controls package (not its code): the host reports what the
// player's touches on the controls would report, and the game reads it.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        static readonly Dictionary<string, bool> s_buttons = new Dictionary<string, bool>();

        public static float GetAxis(string axisName)
        {
            float value;
            s_axes.TryGetValue(axisName, out value);
            return value;
        }

        public static bool GetButton(string buttonName)
        {
            bool pressed;
            return s_buttons.TryGetValue(buttonName, out pressed) && pressed;
        }

        /// <summary>
        /// HOST: what the on-screen joystick reports for an axis.
        /// </summary>
        public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }

        /// <summary>
        /// HOST: whether an on-screen button is held.
        /// </summary>
        public static void SetButton(string buttonName, bool pressed) { s_buttons[buttonName] = pressed; }

        internal static void Clear()
        {
            s_axes.Clear();
            s_buttons.Clear();
        }
    }

    public static class SimpleJoystick
    {
        static bool s_touched;

        /// <summary>
        /// True while the on-screen joystick is held.
        /// </summary>
        public static bool GetTouchJoystic() { return s_touched; }

        /// <summary>
        /// HOST: holds or releases the on-screen joystick.
        /// </summary>
        public static void SetTouchJoystic(bool touched) { s_touched = touched; }
    }
}
