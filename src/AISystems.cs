
/// <summary>
/// Groups the combat and AI-state systems; a Feature runs its systems in the order they are added,
/// so hits set combat mode before AI state updates read it.
/// </summary>
public class AISystems : Feature
{
    public AISystems(Contexts contexts)
    {
        Add(new ProcessCombatActionsSystem(contexts));
        Add(new MonsterEnterCombatSystem(contexts));
        Add(new MonsterExitCombatSystem(contexts));
        Add(new UpdateCombatModeSystem(contexts));
        Add(new UpdateAIStateSystem(contexts));
        Add(new UpdateCompanionAIStateSystem(contexts));
    }
}
