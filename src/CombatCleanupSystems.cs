/// <summary>
/// A Feature whose only system is DestroyDestroyedCombatSystem, built from contexts.
/// </summary>
public sealed class CombatCleanupSystems : Feature {

    public CombatCleanupSystems(Contexts contexts) {
        Add(new DestroyDestroyedCombatSystem(contexts));
    }
}
