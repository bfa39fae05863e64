namespace CatQuest.Data
{
    /// <summary>
    /// Equipment slots; the value is the slot index in the equipped-item arrays and saves.
    /// </summary>
    public enum EquipmentPartType
    {
        Body,
        Head,
        Weapon,
    }
}
