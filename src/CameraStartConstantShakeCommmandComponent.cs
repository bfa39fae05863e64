/*
 * Framework command holding the ConstantShakePreset to start; destroyed by the framework camera
 * cleanup.
 */
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;

[Framework]
public class CameraStartConstantShakeCommmandComponent : IComponent {
    public ConstantShakePreset preset;
}
