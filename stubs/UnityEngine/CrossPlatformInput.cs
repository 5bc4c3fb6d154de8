// A stand-in for the CrossPlatformInputManager of Unity's standard assets: virtual axes and
// buttons that the program driving the engine sets.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> down = new HashSet<string>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;

        public static bool GetButtonDown(string name) => down.Contains(name);

        /// <summary>Held until it is set again.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        /// <summary>Down for the next frame.</summary>
        public static void SetButtonDown(string name) => down.Add(name);

        internal static void EndFrame() => down.Clear();
    }
}
