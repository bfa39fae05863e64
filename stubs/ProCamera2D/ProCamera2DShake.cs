// Stand-in for Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake and its presets (ProCamera2D
// camera rig, shake extension): it keeps which shake runs as values and moves no camera.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        static ProCamera2DShake instance;

        /// <summary>The shake extension in the scene, or a new one when the scene has none.</summary>
        public static ProCamera2DShake Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<ProCamera2DShake>();
                if (instance == null) instance = new GameObject("ProCamera2DShake").AddComponent<ProCamera2DShake>();
                return instance;
            }
        }

        public bool isShakeAllowed = true;

        ShakePreset currentShake;
        ConstantShakePreset currentConstantShake;
        Vector3 rotation;

        /// <summary>A one-off shake; ignored while shaking is not allowed.</summary>
        public void Shake(ShakePreset preset)
        {
            if (!isShakeAllowed) return;
            currentShake = preset;
        }

        public void StopShaking()
        {
            currentShake = null;
        }

        public void ConstantShake(ConstantShakePreset preset)
        {
            currentConstantShake = preset;
        }

        public void StopConstantShaking(float duration = 0f)
        {
            currentConstantShake = null;
        }

        /// <summary>The rotation the shake is applied in, so shakes line up with a tilted camera.</summary>
        public void SetRotation(Vector3 rotation)
        {
            this.rotation = rotation;
        }
    }

    public class ShakePreset : ScriptableObject
    {
    }

    public class ConstantShakePreset : ScriptableObject
    {
    }

    /// <summary>The screen transition effects of the transitions extension; src names the type only.</summary>
    public enum TransitionsFXShaders
    {
    }
}
