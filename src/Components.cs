using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;
using UnityEngine;

/// <summary>
/// Empty components carry meaning only by being present on an entity.
/// </summary>
[WorldGrid]
public sealed class WorldGridActiveListenerComponent : IComponent
{
}

[WorldGrid]
public sealed class ToBeDeactivatedComponent : IComponent
{
    public int recursiveValue;
}

[WorldGrid]
public sealed class ToBeActivatedComponent : IComponent
{
    public int recursiveValue;
}

[WorldGrid]
public sealed class GridLayerComponent : IComponent
{
    public GameObject root;
    public IWorldGrid worldGrid;
    public IWorldGridTileProvider tileProvider;
    public IWorldGridObjectProvider objectProvider;
}

[WorldGrid]
public sealed class WorldGridActivePositionComponent : IComponent
{
    public Vector3Int position;
}

/// <summary>
/// Entitas builds a custom entity index for this component from the attribute's arguments.
/// </summary>
[CustomEntityIndex("GUID",true)]
[WorldGrid]
public sealed class CQ1GameEntityWrapperPoolComponent : IComponent
{
    public CQ1GameEntity parameterEntity;
    public Vector3Int worldPosition;
}

[WorldGrid]
public sealed class CQ1GridCommandComponent : IComponent
{
    public VO.Input input;
}

[WorldGrid]
public sealed class PushGridStateCommandComponent : IComponent
{
    public VO.StateChange stateChange;
}

[WorldGrid]
public sealed class PopGridStateCommandComponent : IComponent
{
}

[WorldGrid]
public sealed class CQ1GridComponent : IComponent
{
	public Transform root;
	public string sceneName;
    public WorldSectionData section;
    public TypeGridSize size;
	/// <summary>
	/// These fields hold indices only; what each one selects is decided by the code that reads
	/// them.
	/// </summary>
	public int FLOOR_BUFFER_INDEX;
    public int WALL_BUFFER_INDEX;
	public int PROP_INTERACTIVE_BUFFER_INDEX;
    public int PROP_LOWER_BUFFER_INDEX;
    public int PROP_UPPER_BUFFER_INDEX;
	public int PROP_BACKGROUND_BUFFER_INDEX;
	public int ACTION_TIMER_BUFFER_INDEX;
	public bool pauseActionTimer;
}
