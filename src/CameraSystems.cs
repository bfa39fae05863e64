/*
 * Bundles the camera systems into one feature run in insertion order, so presets apply first and
 * the manual camera move comes last.
 */
using Entitas;

public sealed class CameraSystems : Feature {
    public CameraSystems(Contexts contexts) {
        Add(new InitializeCameraSystem(contexts));
        Add(new CameraFollowSystem(contexts));
        Add(new CameraShakeSystem(contexts));
        Add(new CameraInfluenceSystem(contexts));
        Add(new TwoPlayerModeCameraInfluenceSystem(contexts));
        Add(new CameraZoomSystem(contexts));
        Add(new UpdateCameraSystem(contexts));
    }
}
