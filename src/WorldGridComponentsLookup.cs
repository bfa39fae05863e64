/// <summary>
/// Fixed indices for the WorldGrid context's components, in alphabetical order. Each constant
/// indexes both componentNames and componentTypes, so the three must stay aligned when a component
/// is added or removed. TotalComponents must equal the entry count, which is 11. For example,
/// GridLayer is 4, which selects "GridLayer" and typeof(GridLayerComponent) from the two arrays.
/// </summary>
public static class WorldGridComponentsLookup
{
    public const int Active = 0;
    public const int CQ1GameEntityWrapperPool = 1;
    public const int CQ1GridCommand = 2;
    public const int CQ1Grid = 3;
    public const int GridLayer = 4;
    public const int PopGridStateCommand = 5;
    public const int PushGridStateCommand = 6;
    public const int ToBeActivated = 7;
    public const int ToBeDeactivated = 8;
    public const int WorldGridActiveListener = 9;
    public const int WorldGridActivePosition = 10;

    public const int TotalComponents = 11;

    public static readonly string[] componentNames =
    {
        "Active",
        "CQ1GameEntityWrapperPool",
        "CQ1GridCommand",
        "CQ1Grid",
        "GridLayer",
        "PopGridStateCommand",
        "PushGridStateCommand",
        "ToBeActivated",
        "ToBeDeactivated",
        "WorldGridActiveListener",
        "WorldGridActivePosition"
    };

    public static readonly System.Type[] componentTypes =
    {
        typeof(ActiveComponent),
        typeof(CQ1GameEntityWrapperPoolComponent),
        typeof(CQ1GridCommandComponent),
        typeof(CQ1GridComponent),
        typeof(GridLayerComponent),
        typeof(PopGridStateCommandComponent),
        typeof(PushGridStateCommandComponent),
        typeof(ToBeActivatedComponent),
        typeof(ToBeDeactivatedComponent),
        typeof(WorldGridActiveListenerComponent),
        typeof(WorldGridActivePositionComponent)
    };
}
