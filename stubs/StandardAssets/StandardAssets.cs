// Stand-in for Unity's Standard Assets: the cross-platform input (axes fed by the example host,
// the on-screen Joystick) and the BlurOptimized image effect, which draws nothing here.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>For the host: the axis keeps this value until it is set again.</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static float GetAxis(string name) { return axes.TryGetValue(name, out var value) ? value : 0f; }
    }

    public class Joystick : MonoBehaviour
    {
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
        public float blurSize = 1f;
    }
}
