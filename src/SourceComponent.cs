/*
 * Combat-context reference to the source GameEntity, which companion AI reads to detect player
 * hits.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public sealed class SourceComponent : IComponent {
    public GameEntity value;
}
