/// <summary>
/// Gives typed lookups into entity indexes registered on the Framework, GameState, Game, Quest and
/// Combat contexts. Each method fetches an index by its string name, casts it to the entity and key
/// types that name was registered with, and queries it with the argument. Methods returning one
/// entity use a PrimaryEntityIndex, where a key maps to at most one entity and a miss gives null.
/// Methods returning a HashSet use an EntityIndex, where many entities can share a key. Each name
/// must already be registered with exactly these types before any call, or the cast fails.
/// </summary>
public static class ContextsExtensions {

    /// <summary>
    /// Finds the one FrameworkEntity stored under this ExternalBehavior in the
    /// BehaviorTreeControllerPool index, or null when none is.
    /// </summary>
    public static FrameworkEntity GetEntityWithBehaviorTreeControllerPool(this FrameworkContext context, BehaviorDesigner.Runtime.ExternalBehavior externalBehavior) {
        return ((Entitas.PrimaryEntityIndex<FrameworkEntity, BehaviorDesigner.Runtime.ExternalBehavior>)context.GetEntityIndex("BehaviorTreeControllerPool")).GetEntity(externalBehavior);
    }

    public static GameStateEntity GetEntityWithChestID(this GameStateContext context, CatQuest.Data.TriggerID value) {
        return ((Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.TriggerID>)context.GetEntityIndex("ChestID")).GetEntity(value);
    }

    /// <summary>
    /// Several GameEntity instances may share a layer, so this returns a set; a layer with no
    /// entities gives an empty set rather than null.
    /// </summary>
    public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithGridState(this GameContext context, int layer) {
        return ((Entitas.EntityIndex<GameEntity, int>)context.GetEntityIndex("GridState")).GetEntities(layer);
    }

    public static GameStateEntity GetEntityWithKeyID(this GameStateContext context, CatQuest.Data.KeyID value) {
        return ((Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.KeyID>)context.GetEntityIndex("KeyID")).GetEntity(value);
    }

    public static GameEntity GetEntityWithPlayerCharacter(this GameContext context, PlayerCharacter value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, PlayerCharacter>)context.GetEntityIndex("PlayerCharacter")).GetEntity(value);
    }

    /// <summary>
    /// PlayerId is keyed by int like GridState, but as a primary index each id resolves to one
    /// entity, e.g. id 1 gives that entity or null.
    /// </summary>
    public static GameEntity GetEntityWithPlayerId(this GameContext context, int value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex("PlayerId")).GetEntity(value);
    }

    public static GameStateEntity GetEntityWithPortalID(this GameStateContext context, CatQuest.Data.PortalID value) {
        return ((Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.PortalID>)context.GetEntityIndex("PortalID")).GetEntity(value);
    }

    public static QuestEntity GetEntityWithQuestID(this QuestContext context, CatQuest.Data.QuestID value) {
        return ((Entitas.PrimaryEntityIndex<QuestEntity, CatQuest.Data.QuestID>)context.GetEntityIndex("QuestID")).GetEntity(value);
    }

    /// <summary>
    /// QuestParent and QuestUnitQuestID are both keyed by QuestID but are separate indexes, so the
    /// same questID can return different sets from each.
    /// </summary>
    public static System.Collections.Generic.HashSet<QuestEntity> GetEntitiesWithQuestParent(this QuestContext context, CatQuest.Data.QuestID questID) {
        return ((Entitas.EntityIndex<QuestEntity, CatQuest.Data.QuestID>)context.GetEntityIndex("QuestParent")).GetEntities(questID);
    }

    /// <summary>
    /// Keyed by the string fsmVariableName, with at most one QuestEntity per name.
    /// </summary>
    public static QuestEntity GetEntityWithQuestUnitFsmVariableName(this QuestContext context, string fsmVariableName) {
        return ((Entitas.PrimaryEntityIndex<QuestEntity, string>)context.GetEntityIndex("QuestUnitFsmVariableName")).GetEntity(fsmVariableName);
    }

    public static System.Collections.Generic.HashSet<QuestEntity> GetEntitiesWithQuestUnitQuestID(this QuestContext context, CatQuest.Data.QuestID questID) {
        return ((Entitas.EntityIndex<QuestEntity, CatQuest.Data.QuestID>)context.GetEntityIndex("QuestUnitQuestID")).GetEntities(questID);
    }

    /// <summary>
    /// SensedBy, Sensor and SpellStatusStack each map a GameEntity to one CombatEntity through
    /// their own index, so one GameEntity can resolve differently in each.
    /// </summary>
    public static CombatEntity GetEntityWithSensedBy(this CombatContext context, GameEntity target) {
        return ((Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>)context.GetEntityIndex("SensedBy")).GetEntity(target);
    }

    public static CombatEntity GetEntityWithSensor(this CombatContext context, GameEntity source) {
        return ((Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>)context.GetEntityIndex("Sensor")).GetEntity(source);
    }

    public static GameEntity GetEntityWithSpawner(this GameContext context, UnitSpawner link) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, UnitSpawner>)context.GetEntityIndex("Spawner")).GetEntity(link);
    }

    /// <summary>
    /// Returns every GameEntity whose SpawnerRef key is the given entity, whereas
    /// GetEntityWithSpawner maps a UnitSpawner to a single GameEntity.
    /// </summary>
    public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithSpawnerRef(this GameContext context, GameEntity value) {
        return ((Entitas.EntityIndex<GameEntity, GameEntity>)context.GetEntityIndex("SpawnerRef")).GetEntities(value);
    }

    public static CombatEntity GetEntityWithSpellStatusStack(this CombatContext context, GameEntity target) {
        return ((Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>)context.GetEntityIndex("SpellStatusStack")).GetEntity(target);
    }

    public static GameEntity GetEntityWithTrigger(this GameContext context, GameTrigger value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameTrigger>)context.GetEntityIndex("Trigger")).GetEntity(value);
    }
}
