using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// The grid layer a pushed grid state belongs to; indexed so a pop finds every entity of a layer.
/// </summary>
[Game]
public sealed class GridStateComponent : IComponent
{
    [EntityIndex]
    public int layer;
}
