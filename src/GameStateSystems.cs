/// <summary>
/// Groups the game-state systems into one Feature that runs them in the order added:
/// initialization, reset, the per-frame update, inventory add and remove, then unequip before equip
/// for items and spells. Achievement checks, pause handling, water walking and game over follow.
/// </summary>
public class GameStateSystems : Feature
{
    public GameStateSystems(Contexts contexts) : base()
    {
        Add(new InitializeGameStateSystem(contexts));
        Add(new ResetGameStateSystem(contexts));
        Add(new UpdateGameStateSystem(contexts));
        Add(new AddEquipmentSystem(contexts));
        Add(new RemoveEquipmentSystem(contexts));
        Add(new AddSpellSystem(contexts));
        Add(new RemoveSpellSystem(contexts));
        Add(new UnequipItemSystem(contexts));
        Add(new EquipItemSystem(contexts));
        Add(new UnequipSpellSystem(contexts));
        Add(new EquipSpellSystem(contexts));
        Add(new GameStateChangedSystem(contexts));
        Add(new ProcessPauseCommandSystem(contexts));
        Add(new WaterWalkSystem(contexts));        
        Add(new GameOverSystem(contexts));
    }
}
