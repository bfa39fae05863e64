/// <summary>
/// Equipment sort tabs, 0 to 3 in tab order; the grids cast tab indices to it and cycle
/// through the four.
/// </summary>
public enum EquipmentSortType
{
    Body,
    Head,
    Melee,
    Ranged,
}
