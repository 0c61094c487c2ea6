// Stand-in for Unity Standard Assets' touch input: an axis holds what the host's on-screen
// steering set.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
