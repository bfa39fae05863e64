// Stands in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): the
// ScreenOverlay camera effect, which blends a texture over the rendered screen. There is no
// renderer here; the component is only switched on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ScreenOverlay : MonoBehaviour
    {
    }
}
