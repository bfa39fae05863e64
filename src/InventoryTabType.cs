/// <summary>
/// Inventory tabs in the order of the tab list; TabsViewControllerV2 casts list indices to it.
/// </summary>
public enum InventoryTabType
{
    Map,
    Equipments,
    Spells,
    Options,
}
