/*
 * Entitas components for the WorldGrid context, which its attribute names; the activation flags
 * also belong to the Game context. The field-less classes act as flags or commands. The others
 * hold one value each: a layer number, an active position, a listener list, a grid, or a wrapper
 * pool indexed by GUID.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;
using UnityEngine;

/// <summary>
/// Subscribers to a world grid entity becoming active.
/// </summary>
[DontGenerate(false)]
public sealed class WorldGridActiveListenerComponent : IComponent
{
    /// <summary>
    /// Listeners notified when the world grid becomes active.
    /// </summary>
    public System.Collections.Generic.List<IWorldGridActiveListener> value;
}

[WorldGrid, Game]
public sealed class ToBeDeactivatedComponent : IComponent
{
}

[WorldGrid, Game]
public sealed class ToBeActivatedComponent : IComponent
{
}

[WorldGrid]
public sealed class GridLayerComponent : IComponent
{
    public int value;
}

[WorldGrid]
public sealed class WorldGridActivePositionComponent : IComponent
{
    public Vector3 value;
}

[CustomEntityIndex("GUID",true)]
[WorldGrid]
public sealed class CQ1GameEntityWrapperPoolComponent : IComponent
{
    public GameEntityWrapperPool value;
}

[WorldGrid]
public sealed class PushGridStateCommandComponent : IComponent
{
}

[WorldGrid]
public sealed class PopGridStateCommandComponent : IComponent
{
}

[WorldGrid]
public sealed class CQ1GridComponent : IComponent
{
    public WorldGrid value;
}
