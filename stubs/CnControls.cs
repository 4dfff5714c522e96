// Stand-in for CN Controls, the on-screen joystick: the host sets its axes and buttons.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    /// <summary>
    /// The virtual joystick's axes and buttons
    /// </summary>
    public static class CnInputManager
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        // Frame of each press, for the buttons held down
        private static readonly Dictionary<string, int> _pressFrames = new Dictionary<string, int>();

        public static float GetAxis(string axisName) => _axes.GetValueOrDefault(axisName);

        public static bool GetButton(string buttonName) => _pressFrames.ContainsKey(buttonName);

        // True only in the frame of the press
        public static bool GetButtonDown(string buttonName) =>
            _pressFrames.TryGetValue(buttonName, out var frame) && frame == Time.frameCount;

        // For the host: the axis' value
        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;

        // For the host: a press counts from the next frame
        public static void SetButton(string buttonName, bool pressed)
        {
            if (!pressed)
                _pressFrames.Remove(buttonName);
            else if (!_pressFrames.ContainsKey(buttonName))
                _pressFrames[buttonName] = Time.frameCount + 1;
        }
    }
}
