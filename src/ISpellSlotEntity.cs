/*
 * Entity that can hold an int spell slot, add it, replace it or remove it.
 */
using CatQuest.Data;

public interface ISpellSlotEntity : Entitas.IEntity {

    SpellSlotComponent spellSlot { get; }
    bool hasSpellSlot { get; }

    void AddSpellSlot(int newValue);
    void ReplaceSpellSlot(int newValue);
    void RemoveSpellSlot();
}
