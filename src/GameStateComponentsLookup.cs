/*
 * Assigns each game-state component a fixed slot index and lists its name and type in the same
 * order, so entry i of both arrays describes the component whose constant is i. Entities and
 * matchers for game state look components up by these numbers, and readable output takes names
 * from the array. The indices belong only to this context: 0 is Checkpoint here but
 * CameraZoomCommand in the GUI lookup, so an index must never be used with the other context's
 * entities.
 */
using System;
using Entitas.CodeGeneration.Attributes;

public static class GameStateComponentsLookup {

    /// <summary>
    /// Indices follow the alphabetical order of the component type names with case ignored, which
    /// puts EquipmentPartType (14) before EquipOwner (15), because m sorts before o.
    /// </summary>
    public const int Checkpoint = 0;
    public const int ChestID = 1;
    public const int ChestsCollected = 2;
    public const int CurrentQuest = 3;
    /// <summary>
    /// Most listener components sit right after their data component, as with CurrentQuest at 3 and
    /// CurrentQuestListener at 4, because the listener's name extends the data name.
    /// </summary>
    public const int CurrentQuestListener = 4;
    public const int Destroyed = 5;
    public const int DungeonsCleared = 6;
    public const int DungeonsClearedListener = 7;
    public const int EntryPortal = 8;
    public const int Environment = 9;
    public const int EnvironmentListener = 10;
    public const int Equipment = 11;
    public const int EquipmentItemData = 12;
    public const int EquipmentList = 13;
    public const int EquipmentPartType = 14;
    public const int EquipOwner = 15;
    public const int EquippedItems = 16;
    public const int EquippedItemsListener = 17;
    public const int EquippedSpells = 18;
    public const int EquippedSpellsListener = 19;
    public const int ExitPortal = 20;
    public const int Experience = 21;
    public const int ExperienceListener = 22;
    public const int Flying = 23;
    public const int FriendlyReviveEffect = 24;
    public const int GameMode = 25;
    public const int GameModeListener = 26;
    public const int GameOver = 27;
    public const int GameOverListener = 28;
    public const int GameStateCommand = 29;
    /// <summary>
    /// An exception to that pairing: the name sorts under G, so this constant is 30, far from
    /// Destroyed at 5.
    /// </summary>
    public const int GameStateDestroyedListener = 30;
    public const int GameStateFlags = 31;
    public const int Gold = 32;
    public const int GoldListener = 33;
    /// <summary>
    /// InventoryCommand (34) precedes Inventory (35) because InventoryCommandComponent sorts before
    /// InventoryComponent: after the shared prefix InventoryCom, m comes before p. PauseCommand
    /// (47) and Pause (48) follow the same rule.
    /// </summary>
    public const int InventoryCommand = 34;
    public const int Inventory = 35;
    public const int InventoryLevel = 36;
    public const int ItemData = 37;
    public const int KeyCommand = 38;
    public const int KeyID = 39;
    public const int Level = 40;
    public const int LevelListener = 41;
    public const int NextQuest = 42;
    public const int NextQuestListener = 43;
    public const int Obtained = 44;
    public const int ObtainedListener = 45;
    public const int ObtainedRemovedListener = 46;
    public const int PauseCommand = 47;
    public const int Pause = 48;
    public const int PendingSave = 49;
    public const int Player1Cat = 50;
    public const int Player1CatListener = 51;
    public const int PortalID = 52;
    public const int PortalIndex = 53;
    public const int RoyalArtsFlags = 54;
    public const int SavedGame = 55;
    public const int SpellAttained = 56;
    public const int SpellData = 57;
    public const int SpellsAttainedList = 58;
    /// <summary>
    /// SpellsAttainedList and its two listeners come before SpellSlot at 61 because, with case
    /// ignored, the seventh letters compare as a against l.
    /// </summary>
    public const int SpellsAttainedListListener = 59;
    public const int SpellsAttainedListRemovedListener = 60;
    public const int SpellSlot = 61;

    /// <summary>
    /// One past the highest index, 61, so each game-state entity gets 62 component slots; both
    /// arrays below hold exactly 62 entries.
    /// </summary>
    public const int TotalComponents = 62;

    /// <summary>
    /// Names by index for readable output; entry 5 is Destroyed, matching the constant above.
    /// </summary>
    public static readonly string[] componentNames = {
        "Checkpoint",
        "ChestID",
        "ChestsCollected",
        "CurrentQuest",
        "CurrentQuestListener",
        "Destroyed",
        "DungeonsCleared",
        "DungeonsClearedListener",
        "EntryPortal",
        "Environment",
        "EnvironmentListener",
        "Equipment",
        "EquipmentItemData",
        "EquipmentList",
        "EquipmentPartType",
        "EquipOwner",
        "EquippedItems",
        "EquippedItemsListener",
        "EquippedSpells",
        "EquippedSpellsListener",
        "ExitPortal",
        "Experience",
        "ExperienceListener",
        "Flying",
        "FriendlyReviveEffect",
        "GameMode",
        "GameModeListener",
        "GameOver",
        "GameOverListener",
        "GameStateCommand",
        "GameStateDestroyedListener",
        "GameStateFlags",
        "Gold",
        "GoldListener",
        "InventoryCommand",
        "Inventory",
        "InventoryLevel",
        "ItemData",
        "KeyCommand",
        "KeyID",
        "Level",
        "LevelListener",
        "NextQuest",
        "NextQuestListener",
        "Obtained",
        "ObtainedListener",
        "ObtainedRemovedListener",
        "PauseCommand",
        "Pause",
        "PendingSave",
        "Player1Cat",
        "Player1CatListener",
        "PortalID",
        "PortalIndex",
        "RoyalArtsFlags",
        "SavedGame",
        "SpellAttained",
        "SpellData",
        "SpellsAttainedList",
        "SpellsAttainedListListener",
        "SpellsAttainedListRemovedListener",
        "SpellSlot"
    };

    /// <summary>
    /// Types by index. GUIContext passes its own counterpart of this array into ContextInfo, where
    /// position alone ties a type to its index; here entry 35 is InventoryComponent, matching
    /// Inventory = 35.
    /// </summary>
    public static readonly Type[] componentTypes = {
        typeof(CheckpointComponent),
        typeof(ChestIDComponent),
        typeof(ChestsCollectedComponent),
        typeof(CurrentQuestComponent),
        typeof(CurrentQuestListenerComponent),
        typeof(DestroyedComponent),
        typeof(DungeonsClearedComponent),
        typeof(DungeonsClearedListenerComponent),
        typeof(EntryPortalComponent),
        typeof(EnvironmentComponent),
        typeof(EnvironmentListenerComponent),
        typeof(EquipmentComponent),
        typeof(EquipmentItemDataComponent),
        typeof(EquipmentListComponent),
        typeof(EquipmentPartTypeComponent),
        typeof(EquipOwnerComponent),
        typeof(EquippedItemsComponent),
        typeof(EquippedItemsListenerComponent),
        typeof(EquippedSpellsComponent),
        typeof(EquippedSpellsListenerComponent),
        typeof(ExitPortalComponent),
        typeof(ExperienceComponent),
        typeof(ExperienceListenerComponent),
        typeof(FlyingComponent),
        typeof(FriendlyReviveEffectComponent),
        typeof(GameModeComponent),
        typeof(GameModeListenerComponent),
        typeof(GameOverComponent),
        typeof(GameOverListenerComponent),
        typeof(GameStateCommandComponent),
        typeof(GameStateDestroyedListenerComponent),
        typeof(GameStateFlagsComponent),
        typeof(GoldComponent),
        typeof(GoldListenerComponent),
        typeof(InventoryCommandComponent),
        typeof(InventoryComponent),
        typeof(InventoryLevelComponent),
        typeof(ItemDataComponent),
        typeof(KeyCommandComponent),
        typeof(KeyIDComponent),
        typeof(LevelComponent),
        typeof(LevelListenerComponent),
        typeof(NextQuestComponent),
        typeof(NextQuestListenerComponent),
        typeof(ObtainedComponent),
        typeof(ObtainedListenerComponent),
        typeof(ObtainedRemovedListenerComponent),
        typeof(PauseCommandComponent),
        typeof(PauseComponent),
        typeof(PendingSaveComponent),
        typeof(Player1CatComponent),
        typeof(Player1CatListenerComponent),
        typeof(PortalIDComponent),
        typeof(PortalIndexComponent),
        typeof(RoyalArtsFlagsComponent),
        typeof(SavedGameComponent),
        typeof(SpellAttainedComponent),
        typeof(SpellDataComponent),
        typeof(SpellsAttainedListComponent),
        typeof(SpellsAttainedListListenerComponent),
        typeof(SpellsAttainedListRemovedListenerComponent),
        typeof(SpellSlotComponent)
    };
}
