// Stand-in for the TouchControlsKit on-screen joystick asset: the host sets each axis that a touch
// would move; an untouched axis reads 0.
using System.Collections.Generic;

namespace TouchControlsKit
{
    public static class InputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string controllerName, string axisName) =>
            axes.TryGetValue(controllerName + "." + axisName, out float value) ? value : 0;

        public static void SetAxis(string controllerName, string axisName, float value) => axes[controllerName + "." + axisName] = value;
    }
}
