namespace CatQuest.Data
{
    /// <summary>
    /// Equipment slots; the value is the slot index in the equipped-item arrays and saves, which
    /// the reskin reads as helmet, armor and weapon.
    /// </summary>
    public enum EquipmentPartType
    {
        Head,
        Body,
        Weapon,
    }
}
