/*
 * Entity that can hold, add, replace or remove an AttackTell value.
 */
using CatQuest.Data;

public interface IAttackTellEntity : Entitas.IEntity {

    AttackTellComponent attackTell { get; }
    bool hasAttackTell { get; }

    void AddAttackTell(AttackTell newValue);
    void ReplaceAttackTell(AttackTell newValue);
    void RemoveAttackTell();
}
