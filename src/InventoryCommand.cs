/// <summary>
/// Commands for equipment and spells in the inventory.
/// </summary>
public enum InventoryCommand
{
    Add,
    Remove,
    UnequipItem,
    UnequipSpell,
}
