// Stand-in for small outside packages: Deformers, Standard Assets cross-platform input, and the DG.Tweening namespace.
using UnityEngine;

namespace Deformers
{
    public class Deformer : Behaviour
    {
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// Reads the virtual axes the host sets (Input.GetAxis).
    /// </summary>
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }
    }

    public class Joystick : MonoBehaviour
    {
    }
}

namespace DG.Tweening
{
    internal static class TweeningPlaceholder
    {
    }
}
