/// <summary>
/// Groups the game-state event systems into one Feature, each built from the same Contexts, so
/// adding this feature to a system tree runs all of them. A Feature executes its children in the
/// order they are added. This alphabetical list therefore also sets which kind of change reaches
/// its listeners first within a frame.
/// </summary>
public sealed class GameStateEventSystems : Feature {

    public GameStateEventSystems(Contexts contexts) {
        Add(new CurrentQuestEventSystem(contexts));
        Add(new DungeonsClearedEventSystem(contexts));
        Add(new EnvironmentEventSystem(contexts));
        Add(new EquippedItemsEventSystem(contexts));
        Add(new EquippedSpellsEventSystem(contexts));
        Add(new ExperienceEventSystem(contexts));
        Add(new GameModeEventSystem(contexts));
        Add(new GameOverEventSystem(contexts));
        Add(new GameStateDestroyedEventSystem(contexts));
        Add(new GoldEventSystem(contexts));
        Add(new LevelEventSystem(contexts));
        Add(new NextQuestEventSystem(contexts));
        Add(new ObtainedEventSystem(contexts));
        Add(new ObtainedRemovedEventSystem(contexts));
        Add(new Player1CatEventSystem(contexts));
        Add(new SpellsAttainedListEventSystem(contexts));
        Add(new SpellsAttainedListRemovedEventSystem(contexts));
    }
}
