/*
 * Stores the game object pool service, unique within the framework context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class GameObjectPoolServiceComponent : IComponent
{
    public IGameObjectPoolService value;
}
