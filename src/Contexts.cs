/// <summary>
/// Holds one instance of each of ten Entitas contexts, reachable through a lazily created shared
/// instance or through a freshly constructed one. The constructor builds every context first, then
/// finds public methods marked as post-constructors by reflection and runs them. That order lets
/// InitializeEntityIndices register lookup indices on contexts that already exist. The string
/// constants name those indices. Reset clears every context through the same array that allContexts
/// returns.
/// </summary>
public class Contexts : Entitas.IContexts
{
    static Contexts _sharedInstance;
    public static Contexts sharedInstance
    {
        get
        {
            // Created on first read; assigning null through the setter makes the next read build a
            // fresh set of contexts.
            if (_sharedInstance == null)
            {
                _sharedInstance = new Contexts();
            }

            return _sharedInstance;
        }
        set { _sharedInstance = value; }
    }

    /// <summary>
    /// Names under which InitializeEntityIndices registers each entity index, one constant per
    /// index; the same string is needed to fetch an index back from its context.
    /// </summary>
    public const string BehaviorTreeControllerPool = "BehaviorTreeControllerPool";
    public const string ChestID = "ChestID";
    public const string GridState = "GridState";
    public const string KeyID = "KeyID";
    public const string PlayerCharacter = "PlayerCharacter";
    public const string PlayerId = "PlayerId";
    public const string PortalID = "PortalID";
    public const string QuestID = "QuestID";
    public const string QuestParent = "QuestParent";
    public const string QuestUnitFsmVariableName = "QuestUnitFsmVariableName";
    public const string QuestUnitQuestID = "QuestUnitQuestID";
    public const string SensedBy = "SensedBy";
    public const string Sensor = "Sensor";
    public const string Spawner = "Spawner";
    public const string SpawnerRef = "SpawnerRef";
    public const string SpellStatusStack = "SpellStatusStack";
    public const string Trigger = "Trigger";

    public AudioContext audio { get; set; }
    public CombatContext combat { get; set; }
    public ConfigContext config { get; set; }
    public FrameworkContext framework { get; set; }
    public GameContext game { get; set; }
    public GameStateContext gameState { get; set; }
    public GUIContext gUI { get; set; }
    public InputContext input { get; set; }
    public QuestContext quest { get; set; }
    public WorldGridContext worldGrid { get; set; }

    /// <summary>
    /// Builds a new array on each read, in the same order in which the constructor creates the
    /// contexts.
    /// </summary>
    public Entitas.IContext[] allContexts { get { return new Entitas.IContext[] { audio, combat, config, framework, game, gameState, gUI, input, quest, worldGrid }; } }

    public Contexts() {
        audio = new AudioContext();
        combat = new CombatContext();
        config = new ConfigContext();
        framework = new FrameworkContext();
        game = new GameContext();
        gameState = new GameStateContext();
        gUI = new GUIContext();
        input = new InputContext();
        quest = new QuestContext();
        worldGrid = new WorldGridContext();

        // GetMethods returns only public methods, so a post-constructor must be public to be
        // found. It is invoked with no arguments, and runs only after all ten contexts above are
        // assigned, because the indices it adds read them.
        var postConstructors = System.Linq.Enumerable.Where(GetType().GetMethods(), (method) => System.Attribute.IsDefined(method, typeof(Entitas.CodeGeneration.Attributes.PostConstructorAttribute)));
        foreach (var postConstructor in postConstructors) {
            postConstructor.Invoke(this, null);
        }
    }

    public void Reset() {
        // Taken once into a local so the array is built a single time rather than on every loop
        // pass.
        var contexts = allContexts;
        for(int i = 0; i < contexts.Length; i++) {
            contexts[i].Reset();
        }
    }

    [Entitas.CodeGeneration.Attributes.PostConstructor]
    public void InitializeEntityIndices() {
        // Primary indices map each key to at most one entity, and Entitas rejects a second entity
        // with the same key; plain EntityIndex entries map a key to a set of entities. Each index
        // follows its group, so entities enter and leave it as the component is added or removed.
        framework.AddEntityIndex(new Entitas.PrimaryEntityIndex<FrameworkEntity, BehaviorDesigner.Runtime.ExternalBehavior>(Contexts.BehaviorTreeControllerPool, framework.GetGroup(FrameworkMatcher.BehaviorTreeControllerPool), (FrameworkEntity e, Entitas.IComponent c) => ((BehaviorTreeControllerPoolComponent)c).externalBehavior));
        gameState.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.TriggerID>(Contexts.ChestID, gameState.GetGroup(GameStateMatcher.ChestID), (GameStateEntity e, Entitas.IComponent c) => ((ChestIDComponent)c).value));
        // Keyed by layer, so many entities may share one layer value, which is why this index is
        // non-primary.
        game.AddEntityIndex(new Entitas.EntityIndex<GameEntity, System.Int32>(Contexts.GridState, game.GetGroup(GameMatcher.GridState), (GameEntity e, Entitas.IComponent c) => ((GridStateComponent)c).layer));
        gameState.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.KeyID>(Contexts.KeyID, gameState.GetGroup(GameStateMatcher.KeyID), (GameStateEntity e, Entitas.IComponent c) => ((KeyIDComponent)c).value));
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, PlayerCharacter>(Contexts.PlayerCharacter, game.GetGroup(GameMatcher.PlayerCharacter), (GameEntity e, Entitas.IComponent c) => ((PlayerCharacterComponent)c).value));
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, System.Int32>(Contexts.PlayerId, game.GetGroup(GameMatcher.PlayerId), (GameEntity e, Entitas.IComponent c) => ((PlayerIdComponent)c).value));
        gameState.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.PortalID>(Contexts.PortalID, gameState.GetGroup(GameStateMatcher.PortalID), (GameStateEntity e, Entitas.IComponent c) => ((PortalIDComponent)c).value));
        quest.AddEntityIndex(new Entitas.PrimaryEntityIndex<QuestEntity, CatQuest.Data.QuestID>(Contexts.QuestID, quest.GetGroup(QuestMatcher.QuestID), (QuestEntity e, Entitas.IComponent c) => ((QuestIDComponent)c).value));
        quest.AddEntityIndex(new Entitas.EntityIndex<QuestEntity, CatQuest.Data.QuestID>(Contexts.QuestParent, quest.GetGroup(QuestMatcher.QuestParent), (QuestEntity e, Entitas.IComponent c) => ((QuestParentComponent)c).questID));
        // This and the next index watch the same QuestUnit group: this one finds a single unit by
        // its variable name, the next finds all units of one quest.
        quest.AddEntityIndex(new Entitas.PrimaryEntityIndex<QuestEntity, System.String>(Contexts.QuestUnitFsmVariableName, quest.GetGroup(QuestMatcher.QuestUnit), (QuestEntity e, Entitas.IComponent c) => ((QuestUnitComponent)c).fsmVariableName));
        quest.AddEntityIndex(new Entitas.EntityIndex<QuestEntity, CatQuest.Data.QuestID>(Contexts.QuestUnitQuestID, quest.GetGroup(QuestMatcher.QuestUnit), (QuestEntity e, Entitas.IComponent c) => ((QuestUnitComponent)c).questID));
        // Keyed by a GameEntity, so through this index each game entity can be the target of at
        // most one combat entity.
        combat.AddEntityIndex(new Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>(Contexts.SensedBy, combat.GetGroup(CombatMatcher.SensedBy), (CombatEntity e, Entitas.IComponent c) => ((SensedByComponent)c).target));
        combat.AddEntityIndex(new Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>(Contexts.Sensor, combat.GetGroup(CombatMatcher.Sensor), (CombatEntity e, Entitas.IComponent c) => ((SensorComponent)c).source));
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, UnitSpawner>(Contexts.Spawner, game.GetGroup(GameMatcher.Spawner), (GameEntity e, Entitas.IComponent c) => ((SpawnerComponent)c).link));
        // Non-primary: several entities can point at the same spawner entity, and a lookup returns
        // all of them.
        game.AddEntityIndex(new Entitas.EntityIndex<GameEntity, GameEntity>(Contexts.SpawnerRef, game.GetGroup(GameMatcher.SpawnerRef), (GameEntity e, Entitas.IComponent c) => ((SpawnerRefComponent)c).value));
        combat.AddEntityIndex(new Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>(Contexts.SpellStatusStack, combat.GetGroup(CombatMatcher.SpellStatusStack), (CombatEntity e, Entitas.IComponent c) => ((SpellStatusStackComponent)c).target));
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, GameTrigger>(Contexts.Trigger, game.GetGroup(GameMatcher.Trigger), (GameEntity e, Entitas.IComponent c) => ((TriggerComponent)c).value));
    }
}
