/*
 * Holds an AttackTell value, available in both game and combat contexts.
 */
using Entitas;
using CatQuest.Data;

[Game]
[Combat]
public sealed class AttackTellComponent : IComponent {
    public AttackTell value;
}
