// Stand-in for Unity's Standard Assets: CrossPlatformInputManager reads the host's axes, the three
// camera image effects are behaviours that can be switched on and off, and one Utility type lets
// PlayerControl's using resolve.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : Behaviour { }

    public class BloomOptimized : Behaviour { }

    public class ContrastEnhance : Behaviour { }
}

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour { }
}
