/*
 * Framework-context command pairing a scene action with its scene data and camera transition.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;

[Framework]
public class SceneCommandComponent : IComponent
{
    public SceneCommand sceneCommand;
    public SceneData sceneData;
    public CameraTransitionData cameraTransitionData;
}
