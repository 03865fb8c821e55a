// Stand-in for Unity Standard Assets' CrossPlatformInputManager: the on-screen joystick's axes and
// buttons, set by the host's on-screen controls.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, int> pressed = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>True for the one frame after an on-screen button pressed it.</summary>
        public static bool GetButtonDown(string name) => pressed.TryGetValue(name, out int f) && f == Time.frameCount;
        public static void SetButtonDown(string name) => pressed[name] = Time.frameCount + 1;
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void Reset()
        {
            pressed.Clear();
            axes.Clear();
        }
    }
}
