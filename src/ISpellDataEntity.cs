/*
 * Entity that can hold one SpellData, add it, replace it or remove it.
 */
using CatQuest.Data;

public interface ISpellDataEntity : Entitas.IEntity {

    SpellDataComponent spellData { get; }
    bool hasSpellData { get; }

    void AddSpellData(SpellData newData);
    void ReplaceSpellData(SpellData newData);
    void RemoveSpellData();
}
