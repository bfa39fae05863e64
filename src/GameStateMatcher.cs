/// <summary>
/// Gives each game-state component one lazily built, cached matcher that selects entities holding
/// that component, plus AllOf and AnyOf helpers that combine indices or matchers. On its first
/// read, each property builds the matcher from the component's index in GameStateComponentsLookup
/// and attaches the lookup's component names. It stores the matcher in a static field and returns
/// that same instance afterward. Systems turn these matchers into triggers and groups, as the
/// game-over and destroyed event systems do with Added().
/// </summary>
public sealed class GameStateMatcher {

    /// <summary>
    /// One static cache slot for each property below; each is null until that property is first
    /// read and then keeps the matcher.
    /// </summary>
    static Entitas.IMatcher<GameStateEntity> _matcherCheckpoint;
    static Entitas.IMatcher<GameStateEntity> _matcherChestID;
    static Entitas.IMatcher<GameStateEntity> _matcherChestsCollected;
    static Entitas.IMatcher<GameStateEntity> _matcherCurrentQuest;
    static Entitas.IMatcher<GameStateEntity> _matcherCurrentQuestListener;
    static Entitas.IMatcher<GameStateEntity> _matcherDestroyed;
    static Entitas.IMatcher<GameStateEntity> _matcherDungeonsCleared;
    static Entitas.IMatcher<GameStateEntity> _matcherDungeonsClearedListener;
    static Entitas.IMatcher<GameStateEntity> _matcherEntryPortal;
    static Entitas.IMatcher<GameStateEntity> _matcherEnvironment;
    static Entitas.IMatcher<GameStateEntity> _matcherEnvironmentListener;
    static Entitas.IMatcher<GameStateEntity> _matcherEquipment;
    static Entitas.IMatcher<GameStateEntity> _matcherEquipmentItemData;
    static Entitas.IMatcher<GameStateEntity> _matcherEquipmentList;
    static Entitas.IMatcher<GameStateEntity> _matcherEquipmentPartType;
    static Entitas.IMatcher<GameStateEntity> _matcherEquipOwner;
    static Entitas.IMatcher<GameStateEntity> _matcherEquippedItems;
    static Entitas.IMatcher<GameStateEntity> _matcherEquippedItemsListener;
    static Entitas.IMatcher<GameStateEntity> _matcherEquippedSpells;
    static Entitas.IMatcher<GameStateEntity> _matcherEquippedSpellsListener;
    static Entitas.IMatcher<GameStateEntity> _matcherExitPortal;
    static Entitas.IMatcher<GameStateEntity> _matcherExperience;
    static Entitas.IMatcher<GameStateEntity> _matcherExperienceListener;
    static Entitas.IMatcher<GameStateEntity> _matcherFlying;
    static Entitas.IMatcher<GameStateEntity> _matcherFriendlyReviveEffect;
    static Entitas.IMatcher<GameStateEntity> _matcherGameMode;
    static Entitas.IMatcher<GameStateEntity> _matcherGameModeListener;
    static Entitas.IMatcher<GameStateEntity> _matcherGameOver;
    static Entitas.IMatcher<GameStateEntity> _matcherGameOverListener;
    static Entitas.IMatcher<GameStateEntity> _matcherGameStateCommand;
    static Entitas.IMatcher<GameStateEntity> _matcherGameStateDestroyedListener;
    static Entitas.IMatcher<GameStateEntity> _matcherGameStateFlags;
    static Entitas.IMatcher<GameStateEntity> _matcherGold;
    static Entitas.IMatcher<GameStateEntity> _matcherGoldListener;
    static Entitas.IMatcher<GameStateEntity> _matcherInventoryCommand;
    static Entitas.IMatcher<GameStateEntity> _matcherInventory;
    static Entitas.IMatcher<GameStateEntity> _matcherInventoryLevel;
    static Entitas.IMatcher<GameStateEntity> _matcherItemData;
    static Entitas.IMatcher<GameStateEntity> _matcherKeyCommand;
    static Entitas.IMatcher<GameStateEntity> _matcherKeyID;
    static Entitas.IMatcher<GameStateEntity> _matcherLevel;
    static Entitas.IMatcher<GameStateEntity> _matcherLevelListener;
    static Entitas.IMatcher<GameStateEntity> _matcherNextQuest;
    static Entitas.IMatcher<GameStateEntity> _matcherNextQuestListener;
    static Entitas.IMatcher<GameStateEntity> _matcherObtained;
    static Entitas.IMatcher<GameStateEntity> _matcherObtainedListener;
    static Entitas.IMatcher<GameStateEntity> _matcherObtainedRemovedListener;
    static Entitas.IMatcher<GameStateEntity> _matcherPauseCommand;
    static Entitas.IMatcher<GameStateEntity> _matcherPause;
    static Entitas.IMatcher<GameStateEntity> _matcherPendingSave;
    static Entitas.IMatcher<GameStateEntity> _matcherPlayer1Cat;
    static Entitas.IMatcher<GameStateEntity> _matcherPlayer1CatListener;
    static Entitas.IMatcher<GameStateEntity> _matcherPortalID;
    static Entitas.IMatcher<GameStateEntity> _matcherPortalIndex;
    static Entitas.IMatcher<GameStateEntity> _matcherRoyalArtsFlags;
    static Entitas.IMatcher<GameStateEntity> _matcherSavedGame;
    static Entitas.IMatcher<GameStateEntity> _matcherSpellAttained;
    static Entitas.IMatcher<GameStateEntity> _matcherSpellData;
    static Entitas.IMatcher<GameStateEntity> _matcherSpellsAttainedList;
    static Entitas.IMatcher<GameStateEntity> _matcherSpellsAttainedListListener;
    static Entitas.IMatcher<GameStateEntity> _matcherSpellsAttainedListRemovedListener;
    static Entitas.IMatcher<GameStateEntity> _matcherSpellSlot;

    /// <summary>
    /// The entity must have every index given. These helpers attach no componentNames, unlike the
    /// single-component properties.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameStateEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<GameStateEntity>.AllOf(indices);
    }

    /// <summary>
    /// Merges the indices of the given matchers, so AllOf(Gold, Level) selects entities holding
    /// both components.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameStateEntity> AllOf(params Entitas.IMatcher<GameStateEntity>[] matchers) {
        return Entitas.Matcher<GameStateEntity>.AllOf(matchers);
    }

    /// <summary>
    /// An entity needs at least one of the given indices to match.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameStateEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<GameStateEntity>.AnyOf(indices);
    }

    /// <summary>
    /// AnyOf(Pause, PauseCommand) selects an entity holding either component or both.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameStateEntity> AnyOf(params Entitas.IMatcher<GameStateEntity>[] matchers) {
        return Entitas.Matcher<GameStateEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// The first read builds the matcher and later reads return the stored one, so two reads of
    /// Checkpoint are the same reference.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Checkpoint {
        get {
            if (_matcherCheckpoint == null) {
                // The cast to the concrete Matcher class lets the next line assign componentNames
                // on the result of AllOf.
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Checkpoint);
                // With these names the matcher can describe itself by component name instead of by
                // bare index.
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherCheckpoint = matcher;
            }

            return _matcherCheckpoint;
        }
    }

    /// <summary>
    /// Selects any entity holding a ChestID component, whatever else it holds; use AllOf or AnyOf
    /// above to narrow or widen that.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ChestID {
        get {
            if (_matcherChestID == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ChestID);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherChestID = matcher;
            }

            return _matcherChestID;
        }
    }

    /// <summary>
    /// Once the field is set the null test fails, so every later read just returns the stored
    /// matcher and allocates nothing.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ChestsCollected {
        get {
            if (_matcherChestsCollected == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ChestsCollected);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherChestsCollected = matcher;
            }

            return _matcherChestsCollected;
        }
    }

    /// <summary>
    /// Pairs with CurrentQuestListener: this matcher selects entities with the CurrentQuest
    /// component, and that one selects entities with the listener component.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> CurrentQuest {
        get {
            if (_matcherCurrentQuest == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.CurrentQuest);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherCurrentQuest = matcher;
            }

            return _matcherCurrentQuest;
        }
    }

    /// <summary>
    /// The listener is a component of its own, so an entity can hold CurrentQuest without listeners
    /// or the reverse; only the listener is tested here.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> CurrentQuestListener {
        get {
            if (_matcherCurrentQuestListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.CurrentQuestListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherCurrentQuestListener = matcher;
            }

            return _matcherCurrentQuestListener;
        }
    }

    /// <summary>
    /// GameStateDestroyedEventSystem wraps this in Added() as its trigger, so its collector gathers
    /// an entity when the Destroyed flag is added to it.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Destroyed);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    /// <summary>
    /// Each property has its own cache field; when copying this block for a new component, rename
    /// the field, the null test and the assignment together.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> DungeonsCleared {
        get {
            if (_matcherDungeonsCleared == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.DungeonsCleared);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherDungeonsCleared = matcher;
            }

            return _matcherDungeonsCleared;
        }
    }

    /// <summary>
    /// Selects entities holding the DungeonsClearedListener component; DungeonsClearedEventSystem
    /// is one of GameStateEventSystems' children.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> DungeonsClearedListener {
        get {
            if (_matcherDungeonsClearedListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.DungeonsClearedListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherDungeonsClearedListener = matcher;
            }

            return _matcherDungeonsClearedListener;
        }
    }

    /// <summary>
    /// Tests a single index; AllOf(EntryPortal, PortalID) would require both components on the same
    /// entity.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EntryPortal {
        get {
            if (_matcherEntryPortal == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EntryPortal);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEntryPortal = matcher;
            }

            return _matcherEntryPortal;
        }
    }

    /// <summary>
    /// Every read returns the same instance, so a matcher kept in a field stays the same reference
    /// as later reads of Environment.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Environment {
        get {
            if (_matcherEnvironment == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Environment);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEnvironment = matcher;
            }

            return _matcherEnvironment;
        }
    }

    /// <summary>
    /// Matches holders of EnvironmentListener whether or not they also hold Environment.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EnvironmentListener {
        get {
            if (_matcherEnvironmentListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EnvironmentListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEnvironmentListener = matcher;
            }

            return _matcherEnvironmentListener;
        }
    }

    /// <summary>
    /// Unlike the AllOf helpers, this getter stores componentNames on the matcher it builds, so
    /// printing it shows the component name.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Equipment {
        get {
            if (_matcherEquipment == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Equipment);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquipment = matcher;
            }

            return _matcherEquipment;
        }
    }

    /// <summary>
    /// The matcher holds only this one index in its all-of list and has no any-of or none-of
    /// indices.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquipmentItemData {
        get {
            if (_matcherEquipmentItemData == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquipmentItemData);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquipmentItemData = matcher;
            }

            return _matcherEquipmentItemData;
        }
    }

    /// <summary>
    /// Calling Added() on this result, as GameOverEventSystem does with GameOver, turns it into a
    /// trigger for a collector.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquipmentList {
        get {
            if (_matcherEquipmentList == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquipmentList);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquipmentList = matcher;
            }

            return _matcherEquipmentList;
        }
    }

    /// <summary>
    /// Matchers test only whether the component is present; selecting entities by the component's
    /// contents takes an extra check in the consuming system.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquipmentPartType {
        get {
            if (_matcherEquipmentPartType == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquipmentPartType);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquipmentPartType = matcher;
            }

            return _matcherEquipmentPartType;
        }
    }

    /// <summary>
    /// The static cache lives as long as the loaded class, so this matcher is reused by every
    /// context of GameStateEntity instead of being rebuilt per context.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquipOwner {
        get {
            if (_matcherEquipOwner == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquipOwner);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquipOwner = matcher;
            }

            return _matcherEquipOwner;
        }
    }

    /// <summary>
    /// Pairs with EquippedItemsListener: this selects entities having EquippedItems, and the next
    /// one selects entities having the listener component.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquippedItems {
        get {
            if (_matcherEquippedItems == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquippedItems);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquippedItems = matcher;
            }

            return _matcherEquippedItems;
        }
    }

    /// <summary>
    /// An entity can hold this listener component without holding EquippedItems; the matcher checks
    /// the listener alone.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquippedItemsListener {
        get {
            if (_matcherEquippedItemsListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquippedItemsListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquippedItemsListener = matcher;
            }

            return _matcherEquippedItemsListener;
        }
    }

    /// <summary>
    /// On the first access the null field leads to AllOf with the EquippedSpells index; the result
    /// is stored and returned from then on.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquippedSpells {
        get {
            if (_matcherEquippedSpells == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquippedSpells);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquippedSpells = matcher;
            }

            return _matcherEquippedSpells;
        }
    }

    /// <summary>
    /// An entity matches as soon as it holds the EquippedSpellsListener component, whatever that
    /// component contains.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> EquippedSpellsListener {
        get {
            if (_matcherEquippedSpellsListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.EquippedSpellsListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherEquippedSpellsListener = matcher;
            }

            return _matcherEquippedSpellsListener;
        }
    }

    /// <summary>
    /// Separate from EntryPortal: an entity with both components matches both properties, and
    /// AnyOf(EntryPortal, ExitPortal) would match either.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ExitPortal {
        get {
            if (_matcherExitPortal == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ExitPortal);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherExitPortal = matcher;
            }

            return _matcherExitPortal;
        }
    }

    /// <summary>
    /// The object is shared, so assigning its componentNames elsewhere would change what every
    /// later read of Experience sees.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Experience {
        get {
            if (_matcherExperience == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Experience);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherExperience = matcher;
            }

            return _matcherExperience;
        }
    }

    /// <summary>
    /// Tests only the ExperienceListener component; an entity without Experience can still match.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ExperienceListener {
        get {
            if (_matcherExperienceListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ExperienceListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherExperienceListener = matcher;
            }

            return _matcherExperienceListener;
        }
    }

    /// <summary>
    /// Matching depends only on whether the index is present, so it works the same for flag
    /// components and for components that carry data.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Flying {
        get {
            if (_matcherFlying == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Flying);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherFlying = matcher;
            }

            return _matcherFlying;
        }
    }

    /// <summary>
    /// The first read anywhere in the program builds this matcher, and every other read reuses it.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> FriendlyReviveEffect {
        get {
            if (_matcherFriendlyReviveEffect == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.FriendlyReviveEffect);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherFriendlyReviveEffect = matcher;
            }

            return _matcherFriendlyReviveEffect;
        }
    }

    /// <summary>
    /// Passing this matcher to the context's GetGroup gives the live set of entities that currently
    /// hold GameMode.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameMode {
        get {
            if (_matcherGameMode == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameMode);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameMode = matcher;
            }

            return _matcherGameMode;
        }
    }

    /// <summary>
    /// Pairs with GameMode: this matcher selects holders of the listener component, not of the mode
    /// component.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameModeListener {
        get {
            if (_matcherGameModeListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameModeListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameModeListener = matcher;
            }

            return _matcherGameModeListener;
        }
    }

    /// <summary>
    /// GameOverEventSystem makes its trigger from this with Added(), so adding GameOver to an
    /// entity queues it for that system's next Execute.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameOver {
        get {
            if (_matcherGameOver == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameOver);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameOver = matcher;
            }

            return _matcherGameOver;
        }
    }

    /// <summary>
    /// GameOverEventSystem tests the same component per entity with hasGameOverListener in its
    /// Filter instead of using this matcher.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameOverListener {
        get {
            if (_matcherGameOverListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameOverListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameOverListener = matcher;
            }

            return _matcherGameOverListener;
        }
    }

    /// <summary>
    /// Inside this class the name means this matcher, not the GameStateCommand enum; outside it,
    /// GameStateMatcher.GameStateCommand and the enum stay separate.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameStateCommand {
        get {
            if (_matcherGameStateCommand == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameStateCommand);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameStateCommand = matcher;
            }

            return _matcherGameStateCommand;
        }
    }

    /// <summary>
    /// Matches the component that GameStateDestroyedEventSystem requires in its Filter through
    /// hasGameStateDestroyedListener.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameStateDestroyedListener {
        get {
            if (_matcherGameStateDestroyedListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameStateDestroyedListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameStateDestroyedListener = matcher;
            }

            return _matcherGameStateDestroyedListener;
        }
    }

    /// <summary>
    /// Shares its name with the GameStateFlags enum, but this matcher tests only that the component
    /// exists, never any value inside it.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameStateFlags {
        get {
            if (_matcherGameStateFlags == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameStateFlags);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGameStateFlags = matcher;
            }

            return _matcherGameStateFlags;
        }
    }

    /// <summary>
    /// Its AllOf result can be narrowed further, for example with NoneOf, to exclude entities
    /// holding some other component.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Gold {
        get {
            if (_matcherGold == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Gold);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGold = matcher;
            }

            return _matcherGold;
        }
    }

    /// <summary>
    /// Selects entities holding GoldListener; GoldEventSystem is one of GameStateEventSystems'
    /// children.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GoldListener {
        get {
            if (_matcherGoldListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GoldListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherGoldListener = matcher;
            }

            return _matcherGoldListener;
        }
    }

    /// <summary>
    /// A different index from Inventory and InventoryLevel, so an entity holding just this
    /// component matches only this property.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> InventoryCommand {
        get {
            if (_matcherInventoryCommand == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.InventoryCommand);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherInventoryCommand = matcher;
            }

            return _matcherInventoryCommand;
        }
    }

    /// <summary>
    /// Has its own field, separate from _matcherInventoryCommand and _matcherInventoryLevel, so the
    /// neighbouring properties never return each other's matcher.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Inventory {
        get {
            if (_matcherInventory == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Inventory);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherInventory = matcher;
            }

            return _matcherInventory;
        }
    }

    /// <summary>
    /// Built and stored on the first read like the others; no reset path clears the static field.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> InventoryLevel {
        get {
            if (_matcherInventoryLevel == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.InventoryLevel);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherInventoryLevel = matcher;
            }

            return _matcherInventoryLevel;
        }
    }

    /// <summary>
    /// Separate from EquipmentItemData above: the two look up different indices, and an entity with
    /// only one of those components matches only that property.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ItemData {
        get {
            if (_matcherItemData == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ItemData);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherItemData = matcher;
            }

            return _matcherItemData;
        }
    }

    /// <summary>
    /// Tests KeyCommand only; KeyID below is a separate index, so AllOf(KeyCommand, KeyID) is
    /// needed to require both.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> KeyCommand {
        get {
            if (_matcherKeyCommand == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.KeyCommand);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherKeyCommand = matcher;
            }

            return _matcherKeyCommand;
        }
    }

    /// <summary>
    /// Matches any entity holding KeyID, whatever else it holds.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> KeyID {
        get {
            if (_matcherKeyID == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.KeyID);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherKeyID = matcher;
            }

            return _matcherKeyID;
        }
    }

    /// <summary>
    /// Pairs with LevelListener: this one tests the Level component, the next one the listener
    /// component.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Level {
        get {
            if (_matcherLevel == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Level);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherLevel = matcher;
            }

            return _matcherLevel;
        }
    }

    /// <summary>
    /// Selects holders of LevelListener; LevelEventSystem is one of GameStateEventSystems'
    /// children.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> LevelListener {
        get {
            if (_matcherLevelListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.LevelListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherLevelListener = matcher;
            }

            return _matcherLevelListener;
        }
    }

    /// <summary>
    /// Separate from CurrentQuest; AllOf(CurrentQuest, NextQuest) would select only entities
    /// carrying both components.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> NextQuest {
        get {
            if (_matcherNextQuest == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.NextQuest);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherNextQuest = matcher;
            }

            return _matcherNextQuest;
        }
    }

    /// <summary>
    /// Tests only the NextQuestListener component, whether or not NextQuest is on the same entity.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> NextQuestListener {
        get {
            if (_matcherNextQuestListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.NextQuestListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherNextQuestListener = matcher;
            }

            return _matcherNextQuestListener;
        }
    }

    /// <summary>
    /// Selects entities holding Obtained; its two listener kinds below are separate components with
    /// their own matchers.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Obtained {
        get {
            if (_matcherObtained == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Obtained);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherObtained = matcher;
            }

            return _matcherObtained;
        }
    }

    /// <summary>
    /// Matches holders of ObtainedListener; an entity with only ObtainedRemovedListener does not
    /// match.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ObtainedListener {
        get {
            if (_matcherObtainedListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ObtainedListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherObtainedListener = matcher;
            }

            return _matcherObtainedListener;
        }
    }

    /// <summary>
    /// Tests the removal-listener component, which is separate from ObtainedListener, so an entity
    /// can hold either one or both.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> ObtainedRemovedListener {
        get {
            if (_matcherObtainedRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ObtainedRemovedListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherObtainedRemovedListener = matcher;
            }

            return _matcherObtainedRemovedListener;
        }
    }

    /// <summary>
    /// A different index from Pause below; an entity holding only PauseCommand does not match
    /// Pause.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> PauseCommand {
        get {
            if (_matcherPauseCommand == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.PauseCommand);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPauseCommand = matcher;
            }

            return _matcherPauseCommand;
        }
    }

    /// <summary>
    /// Matches any entity holding Pause; AnyOf(Pause, PauseCommand) above would also accept one
    /// holding just the command.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Pause {
        get {
            if (_matcherPause == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Pause);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPause = matcher;
            }

            return _matcherPause;
        }
    }

    /// <summary>
    /// Separate from SavedGame; AllOf(SavedGame, PendingSave) would select only entities carrying
    /// both components.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> PendingSave {
        get {
            if (_matcherPendingSave == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.PendingSave);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPendingSave = matcher;
            }

            return _matcherPendingSave;
        }
    }

    /// <summary>
    /// Pairs with Player1CatListener: this matcher tests the Player1Cat component, the next one its
    /// listener component.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Player1Cat {
        get {
            if (_matcherPlayer1Cat == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Player1Cat);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPlayer1Cat = matcher;
            }

            return _matcherPlayer1Cat;
        }
    }

    /// <summary>
    /// Selects holders of Player1CatListener; Player1CatEventSystem is one of
    /// GameStateEventSystems' children.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Player1CatListener {
        get {
            if (_matcherPlayer1CatListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Player1CatListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPlayer1CatListener = matcher;
            }

            return _matcherPlayer1CatListener;
        }
    }

    /// <summary>
    /// Tests PortalID alone; PortalIndex below is a different index and needs its own matcher or
    /// AllOf to combine them.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> PortalID {
        get {
            if (_matcherPortalID == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.PortalID);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPortalID = matcher;
            }

            return _matcherPortalID;
        }
    }

    /// <summary>
    /// Matches any entity holding PortalIndex, whatever else it holds.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> PortalIndex {
        get {
            if (_matcherPortalIndex == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.PortalIndex);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherPortalIndex = matcher;
            }

            return _matcherPortalIndex;
        }
    }

    /// <summary>
    /// Like the other getters, this one always returns a non-null matcher, building it on the first
    /// read if needed.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> RoyalArtsFlags {
        get {
            if (_matcherRoyalArtsFlags == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.RoyalArtsFlags);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherRoyalArtsFlags = matcher;
            }

            return _matcherRoyalArtsFlags;
        }
    }

    /// <summary>
    /// Matches holders of SavedGame only; PendingSave is tested by its own property.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SavedGame {
        get {
            if (_matcherSavedGame == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SavedGame);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSavedGame = matcher;
            }

            return _matcherSavedGame;
        }
    }

    /// <summary>
    /// A different index from SpellsAttainedList further down; matching one of them says nothing
    /// about the other.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellAttained {
        get {
            if (_matcherSpellAttained == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellAttained);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellAttained = matcher;
            }

            return _matcherSpellAttained;
        }
    }

    /// <summary>
    /// Matches any entity holding SpellData; the cache field is filled on the first read and reused
    /// afterward.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellData {
        get {
            if (_matcherSpellData == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellData);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellData = matcher;
            }

            return _matcherSpellData;
        }
    }

    /// <summary>
    /// Pairs with two listener matchers below, one for the list component and one for its removal
    /// listener, each testing its own index.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellsAttainedList {
        get {
            if (_matcherSpellsAttainedList == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellsAttainedList);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellsAttainedList = matcher;
            }

            return _matcherSpellsAttainedList;
        }
    }

    /// <summary>
    /// Tests only SpellsAttainedListListener; SpellsAttainedListEventSystem is one of
    /// GameStateEventSystems' children.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellsAttainedListListener {
        get {
            if (_matcherSpellsAttainedListListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellsAttainedListListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellsAttainedListListener = matcher;
            }

            return _matcherSpellsAttainedListListener;
        }
    }

    /// <summary>
    /// Separate from SpellsAttainedListListener, so an entity holding only one of those listener
    /// components matches only that property.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellsAttainedListRemovedListener {
        get {
            if (_matcherSpellsAttainedListRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellsAttainedListRemovedListener);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellsAttainedListRemovedListener = matcher;
            }

            return _matcherSpellsAttainedListRemovedListener;
        }
    }

    /// <summary>
    /// To add a component here, add one static field at the top and one property like this one,
    /// built from the component's lookup index.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellSlot {
        get {
            if (_matcherSpellSlot == null) {
                var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellSlot);
                matcher.componentNames = GameStateComponentsLookup.componentNames;
                _matcherSpellSlot = matcher;
            }

            return _matcherSpellSlot;
        }
    }
}
