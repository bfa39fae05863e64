/*
 * Unique framework-context value holding the scene transition's progress.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class SceneTransitionComponent : IComponent
{
    public float progress;
}
