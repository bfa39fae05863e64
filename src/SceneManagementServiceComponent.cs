/*
 * Stores the scene management service, unique within the framework context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;

[Framework]
[Unique]
public class SceneManagementServiceComponent : IComponent
{
    public ISceneManagementService value;
}
