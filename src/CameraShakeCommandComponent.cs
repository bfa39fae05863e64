/*
 * Framework command carrying a ShakePreset; FrameworkCameraShakeSystem consumes it and the cleanup
 * system destroys it.
 */
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;

[Framework]
public class CameraShakeCommandComponent : IComponent {
    public ShakePreset preset;
}
