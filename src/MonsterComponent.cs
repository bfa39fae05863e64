/*
 * Data-less game-context flag component with no fields.
 */
using Entitas;

[Game]
public sealed class MonsterComponent : IComponent {}
