// Stand-in for the touch joystick's input: an axis returns the value that the host last set for
// it, 0 if none. The start's `stick X Z` line sets "Horizontal" and "Vertical".
using System.Collections.Generic;

namespace ControlFreak2
{
    public static class CF2Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.GetValueOrDefault(name);

        /// <summary>Host call: holds the stick's axis at this value.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
