/// <summary>
/// Groups the game's event systems into one Entitas Feature, building each with the same Contexts
/// and adding them in a fixed order. Entitas runs a Feature's systems in the order they were added,
/// so, for example, PlayerIdRemovedEventSystem runs before PlayerIdEventSystem, which comes last.
/// </summary>
public sealed class GameEventSystems : Feature {

    public GameEventSystems(Contexts contexts) {
        Add(new AttackAnimationTimeEventSystem(contexts));
        Add(new BehaviorTreeControllerEventSystem(contexts));
        Add(new DespawnedEventSystem(contexts));
        Add(new GameActiveEventSystem(contexts));
        Add(new GameDestroyedEventSystem(contexts));
        Add(new HealthEventSystem(contexts));
        Add(new InCombatModeEventSystem(contexts));
        Add(new InCombatModeRemovedEventSystem(contexts));
        Add(new KilledEventSystem(contexts));
        Add(new LastSpellUsedEventSystem(contexts));
        Add(new ManaEventSystem(contexts));
        Add(new PlayerIdRemovedEventSystem(contexts));
        Add(new RangedWeaponHPReductionEventSystem(contexts));
        Add(new RangedWeaponHPReductionRemovedEventSystem(contexts));
        Add(new ReviveCountEventSystem(contexts));
        Add(new ReviveCountRemovedEventSystem(contexts));
        Add(new RevivedEventSystem(contexts));
        Add(new SpawnedEventSystem(contexts));
        Add(new SpellStatusRefEventSystem(contexts));
        Add(new PlayerIdEventSystem(contexts));
    }
}
