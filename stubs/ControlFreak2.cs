// Stand-in for Control Freak 2 (ControlFreak2): CF2Input reads the rig's named axes and buttons,
// which the host sets through StandIn.Host.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static float GetAxis(string axisName) { return Input.axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static bool GetButton(string buttonName) { return Input.IsHeld(buttonName); }

        /// <summary>True on the frame of the press only.</summary>
        public static bool GetButtonDown(string buttonName) { return Input.down.Contains(buttonName); }
    }
}
