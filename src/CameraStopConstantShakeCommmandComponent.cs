/*
 * Framework command asking the camera service to stop constant shake over the given duration.
 */
using Entitas;

[Framework]
public class CameraStopConstantShakeCommmandComponent : IComponent {
    public float duration;
}
