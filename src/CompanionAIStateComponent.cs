/*
 * Companion AI state: target, remaining attacks, attack delay, selected spell and charge progress.
 */
using Entitas;

[Game]
public class CompanionAIStateComponent : IComponent
{
    public GameEntity target;
    public int attacksLeft;
    public float attackDelayTimeRemaining;
    public int selectedSpellIndex;
    public float spellChargeTimeElapsed;
}
