/*
 * Unique flag component in game state; its presence alone carries meaning.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
public class FlyingComponent : IComponent
{
}
