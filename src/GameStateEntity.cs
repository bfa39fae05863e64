/// <summary>
/// Gives a game-state entity typed access to each of its component kinds, each one found by an
/// index from GameStateComponentsLookup. Value components have a getter, a has-check and Add,
/// Replace and Remove methods; these build an instance through CreateComponent, fill every field,
/// and pass it to the base Entitas entity. Flag components are bool properties that attach or
/// detach a field-less instance. Listener components hold a List of listener interfaces, and
/// single-listener helpers grow or shrink that list and then write it back through Replace. All
/// state lives in the base entity's component slots, apart from the static fallback flag instances.
/// Add throws when the slot is already filled, the getters and Remove throw when it is empty, and
/// Replace works in both cases.
/// </summary>
public sealed class GameStateEntity : Entitas.Entity, IDestroyedEntity, ISpellDataEntity, ISpellSlotEntity {

    /// <summary>
    /// The getter casts whatever sits in the Checkpoint slot. Entitas throws when the slot is
    /// empty, so read hasCheckpoint first whenever a checkpoint may not have been set yet.
    /// </summary>
    public CheckpointComponent checkpoint { get { return (CheckpointComponent)GetComponent(GameStateComponentsLookup.Checkpoint); } }
    public bool hasCheckpoint { get { return HasComponent(GameStateComponentsLookup.Checkpoint); } }

    /// <summary>
    /// Adding needs an empty slot, because Entitas throws on a second add. Both player positions
    /// and the save-stone flag arrive together, so the stored checkpoint is always written as a
    /// whole, never field by field.
    /// </summary>
    public void AddCheckpoint(UnityEngine.Vector3 newP1position, UnityEngine.Vector3 newP2position, bool newIsSaveStone) {
        var index = GameStateComponentsLookup.Checkpoint;
        // CreateComponent can return a pooled instance that still holds values from an earlier
        // use. That is why all three fields are assigned before the component is attached.
        var component = (CheckpointComponent)CreateComponent(index, typeof(CheckpointComponent));
        component.p1position = newP1position;
        component.p2position = newP2position;
        component.isSaveStone = newIsSaveStone;
        AddComponent(index, component);
    }

    /// <summary>
    /// This can be called whether or not a checkpoint exists. Entitas adds the component when the
    /// slot is empty; otherwise it swaps in this new instance, fires its replaced event and pushes
    /// the old instance back to the pool. An old reference taken from the getter may therefore be
    /// reused and overwritten later.
    /// </summary>
    public void ReplaceCheckpoint(UnityEngine.Vector3 newP1position, UnityEngine.Vector3 newP2position, bool newIsSaveStone) {
        var index = GameStateComponentsLookup.Checkpoint;
        var component = (CheckpointComponent)CreateComponent(index, typeof(CheckpointComponent));
        component.p1position = newP1position;
        component.p2position = newP2position;
        component.isSaveStone = newIsSaveStone;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws when removing a component that is absent, so guard with hasCheckpoint if the
    /// checkpoint may already be gone.
    /// </summary>
    public void RemoveCheckpoint() {
        RemoveComponent(GameStateComponentsLookup.Checkpoint);
    }

    /// <summary>
    /// Holds one TriggerID in a slot separate from ChestsCollected, so setting it records nothing
    /// in that list.
    /// </summary>
    public ChestIDComponent chestID { get { return (ChestIDComponent)GetComponent(GameStateComponentsLookup.ChestID); } }
    public bool hasChestID { get { return HasComponent(GameStateComponentsLookup.ChestID); } }

    /// <summary>
    /// A second call without removing first throws. Use ReplaceChestID to change the id on an
    /// entity that already has one.
    /// </summary>
    public void AddChestID(CatQuest.Data.TriggerID newValue) {
        var index = GameStateComponentsLookup.ChestID;
        var component = (ChestIDComponent)CreateComponent(index, typeof(ChestIDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceChestID(CatQuest.Data.TriggerID newValue) {
        var index = GameStateComponentsLookup.ChestID;
        var component = (ChestIDComponent)CreateComponent(index, typeof(ChestIDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveChestID() {
        RemoveComponent(GameStateComponentsLookup.ChestID);
    }

    /// <summary>
    /// The collected ids live in a List held by reference. A caller that keeps that list and edits
    /// it changes the stored state without Entitas seeing any add or replace.
    /// </summary>
    public ChestsCollectedComponent chestsCollected { get { return (ChestsCollectedComponent)GetComponent(GameStateComponentsLookup.ChestsCollected); } }
    public bool hasChestsCollected { get { return HasComponent(GameStateComponentsLookup.ChestsCollected); } }

    /// <summary>
    /// The list passed in is stored as is, not copied, so giving the same list to two entities
    /// makes both see the same edits.
    /// </summary>
    public void AddChestsCollected(System.Collections.Generic.List<CatQuest.Data.TriggerID> newValue) {
        var index = GameStateComponentsLookup.ChestsCollected;
        var component = (ChestsCollectedComponent)CreateComponent(index, typeof(ChestsCollectedComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// To record a newly collected chest so that Entitas registers a change, append to the list and
    /// pass it back here. For example, with two ids stored, adding a third and calling
    /// ReplaceChestsCollected with the same list installs a fresh component wrapping those three
    /// ids.
    /// </summary>
    public void ReplaceChestsCollected(System.Collections.Generic.List<CatQuest.Data.TriggerID> newValue) {
        var index = GameStateComponentsLookup.ChestsCollected;
        var component = (ChestsCollectedComponent)CreateComponent(index, typeof(ChestsCollectedComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveChestsCollected() {
        RemoveComponent(GameStateComponentsLookup.ChestsCollected);
    }

    /// <summary>
    /// Returns the component wrapping the current QuestID. Its field is named questID rather than
    /// value, unlike most single-value components here.
    /// </summary>
    public CurrentQuestComponent currentQuest { get { return (CurrentQuestComponent)GetComponent(GameStateComponentsLookup.CurrentQuest); } }
    public bool hasCurrentQuest { get { return HasComponent(GameStateComponentsLookup.CurrentQuest); } }

    /// <summary>
    /// Throws if a current quest is already present. ReplaceCurrentQuest is the call for moving
    /// from one quest to another.
    /// </summary>
    public void AddCurrentQuest(CatQuest.Data.QuestID newQuestID) {
        var index = GameStateComponentsLookup.CurrentQuest;
        var component = (CurrentQuestComponent)CreateComponent(index, typeof(CurrentQuestComponent));
        component.questID = newQuestID;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each call builds a new component rather than editing the attached one, so the change goes
    /// through Entitas's replace path instead of being a silent in-place write.
    /// </summary>
    public void ReplaceCurrentQuest(CatQuest.Data.QuestID newQuestID) {
        var index = GameStateComponentsLookup.CurrentQuest;
        var component = (CurrentQuestComponent)CreateComponent(index, typeof(CurrentQuestComponent));
        component.questID = newQuestID;
        ReplaceComponent(index, component);
    }

    public void RemoveCurrentQuest() {
        RemoveComponent(GameStateComponentsLookup.CurrentQuest);
    }

    /// <summary>
    /// Holds the list of ICurrentQuestListener objects on this entity. Both AddCurrentQuestListener
    /// overloads and RemoveCurrentQuestListener(value) work on this one list.
    /// </summary>
    public CurrentQuestListenerComponent currentQuestListener { get { return (CurrentQuestListenerComponent)GetComponent(GameStateComponentsLookup.CurrentQuestListener); } }
    public bool hasCurrentQuestListener { get { return HasComponent(GameStateComponentsLookup.CurrentQuestListener); } }

    /// <summary>
    /// This overload installs a whole list at once and throws if the listener component already
    /// exists. The single-listener overload below accepts either state.
    /// </summary>
    public void AddCurrentQuestListener(System.Collections.Generic.List<ICurrentQuestListener> newValue) {
        var index = GameStateComponentsLookup.CurrentQuestListener;
        var component = (CurrentQuestListenerComponent)CreateComponent(index, typeof(CurrentQuestListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCurrentQuestListener(System.Collections.Generic.List<ICurrentQuestListener> newValue) {
        var index = GameStateComponentsLookup.CurrentQuestListener;
        var component = (CurrentQuestListenerComponent)CreateComponent(index, typeof(CurrentQuestListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Drops the whole listener list in one go, however many listeners it holds.
    /// </summary>
    public void RemoveCurrentQuestListener() {
        RemoveComponent(GameStateComponentsLookup.CurrentQuestListener);
    }

    /// <summary>
    /// When the component already exists, its list is extended in place; otherwise a fresh list is
    /// started. List.Add does not check for duplicates, so registering the same listener twice
    /// leaves two entries.
    /// </summary>
    public void AddCurrentQuestListener(ICurrentQuestListener value) {
        var listeners = hasCurrentQuestListener
            ? currentQuestListener.value
            : new System.Collections.Generic.List<ICurrentQuestListener>();
        listeners.Add(value);
        // Replace is used rather than Add because it covers both branches above. It attaches the
        // component when none existed and swaps it otherwise, whereas Add would throw on the
        // second registration.
        ReplaceCurrentQuestListener(listeners);
    }

    /// <summary>
    /// No has-check is made, so with no listener component attached the getter throws. List.Remove
    /// deletes only the first matching entry and does nothing when the value is not in the list;
    /// the component is replaced either way.
    /// </summary>
    public void RemoveCurrentQuestListener(ICurrentQuestListener value, bool removeComponentWhenEmpty = true) {
        var listeners = currentQuestListener.value;
        listeners.Remove(value);
        // Worked case: with [A, B] stored, removing A leaves [B] and the component is replaced.
        // Removing B then leaves an empty list: with the default true flag the component itself is
        // detached, while passing false keeps it holding the empty list.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveCurrentQuestListener();
        } else {
            ReplaceCurrentQuestListener(listeners);
        }
    }

    /// <summary>
    /// Shared instance attached when the pool has nothing to give. The same object can sit on many
    /// entities at once, so it must carry no per-entity state.
    /// </summary>
    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();

    /// <summary>
    /// Presence of the Destroyed component is the flag itself; there is no value inside it to read.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(GameStateComponentsLookup.Destroyed); }
        set {
            // The comparison makes repeated writes harmless. Setting true twice would otherwise
            // throw on the second add, and setting false on an entity without the flag would throw
            // on remove.
            if (value != isDestroyed) {
                var index = GameStateComponentsLookup.Destroyed;
                if (value) {
                    // A pooled instance is preferred, so the shared static one is used only when
                    // nothing has been recycled.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Integer count held in a component. Nothing here bounds it, so zero and negative values are
    /// stored unchanged.
    /// </summary>
    public DungeonsClearedComponent dungeonsCleared { get { return (DungeonsClearedComponent)GetComponent(GameStateComponentsLookup.DungeonsCleared); } }
    public bool hasDungeonsCleared { get { return HasComponent(GameStateComponentsLookup.DungeonsCleared); } }

    /// <summary>
    /// Throws if a count is already attached. Seed the count once here, then change it with
    /// ReplaceDungeonsCleared.
    /// </summary>
    public void AddDungeonsCleared(int newValue) {
        var index = GameStateComponentsLookup.DungeonsCleared;
        var component = (DungeonsClearedComponent)CreateComponent(index, typeof(DungeonsClearedComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Counting up means reading and replacing, not editing the component. With
    /// dungeonsCleared.value at 2, calling ReplaceDungeonsCleared(3) attaches a new component
    /// holding 3 and releases the old one.
    /// </summary>
    public void ReplaceDungeonsCleared(int newValue) {
        var index = GameStateComponentsLookup.DungeonsCleared;
        var component = (DungeonsClearedComponent)CreateComponent(index, typeof(DungeonsClearedComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDungeonsCleared() {
        RemoveComponent(GameStateComponentsLookup.DungeonsCleared);
    }

    /// <summary>
    /// List of IDungeonsClearedListener objects kept in its own slot, separate from the count, so
    /// removing the count leaves the listeners registered.
    /// </summary>
    public DungeonsClearedListenerComponent dungeonsClearedListener { get { return (DungeonsClearedListenerComponent)GetComponent(GameStateComponentsLookup.DungeonsClearedListener); } }
    public bool hasDungeonsClearedListener { get { return HasComponent(GameStateComponentsLookup.DungeonsClearedListener); } }

    public void AddDungeonsClearedListener(System.Collections.Generic.List<IDungeonsClearedListener> newValue) {
        var index = GameStateComponentsLookup.DungeonsClearedListener;
        var component = (DungeonsClearedListenerComponent)CreateComponent(index, typeof(DungeonsClearedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDungeonsClearedListener(System.Collections.Generic.List<IDungeonsClearedListener> newValue) {
        var index = GameStateComponentsLookup.DungeonsClearedListener;
        var component = (DungeonsClearedListenerComponent)CreateComponent(index, typeof(DungeonsClearedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDungeonsClearedListener() {
        RemoveComponent(GameStateComponentsLookup.DungeonsClearedListener);
    }

    /// <summary>
    /// Grows the existing list or creates one, in the same way as the quest listener helper. A
    /// duplicate registration is kept twice, and Replace covers both the first registration and
    /// later ones.
    /// </summary>
    public void AddDungeonsClearedListener(IDungeonsClearedListener value) {
        var listeners = hasDungeonsClearedListener
            ? dungeonsClearedListener.value
            : new System.Collections.Generic.List<IDungeonsClearedListener>();
        listeners.Add(value);
        ReplaceDungeonsClearedListener(listeners);
    }

    /// <summary>
    /// Calling this with no DungeonsClearedListener attached throws from the getter. So once the
    /// last listener has been removed and the slot dropped, a further removal call fails.
    /// </summary>
    public void RemoveDungeonsClearedListener(IDungeonsClearedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = dungeonsClearedListener.value;
        listeners.Remove(value);
        // With removeComponentWhenEmpty left true, the last removal detaches the slot and
        // hasDungeonsClearedListener turns false. Pass false to keep an empty list attached for
        // later registrations.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveDungeonsClearedListener();
        } else {
            ReplaceDungeonsClearedListener(listeners);
        }
    }

    /// <summary>
    /// PortalID stored in its own EntryPortal slot. ExitPortal and PortalID use the same id type
    /// but different slots, so each can be set, replaced and removed on its own.
    /// </summary>
    public EntryPortalComponent entryPortal { get { return (EntryPortalComponent)GetComponent(GameStateComponentsLookup.EntryPortal); } }
    public bool hasEntryPortal { get { return HasComponent(GameStateComponentsLookup.EntryPortal); } }

    /// <summary>
    /// The field is named portalID. Adding when an entry portal is already set throws, so replace
    /// it when moving between portals.
    /// </summary>
    public void AddEntryPortal(CatQuest.Data.PortalID newPortalID) {
        var index = GameStateComponentsLookup.EntryPortal;
        var component = (EntryPortalComponent)CreateComponent(index, typeof(EntryPortalComponent));
        component.portalID = newPortalID;
        AddComponent(index, component);
    }

    public void ReplaceEntryPortal(CatQuest.Data.PortalID newPortalID) {
        var index = GameStateComponentsLookup.EntryPortal;
        var component = (EntryPortalComponent)CreateComponent(index, typeof(EntryPortalComponent));
        component.portalID = newPortalID;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Clears only the entry portal; the exit portal and the PortalID slot are untouched.
    /// </summary>
    public void RemoveEntryPortal() {
        RemoveComponent(GameStateComponentsLookup.EntryPortal);
    }

    /// <summary>
    /// Holds a CQ2.Environment value, read through environment.value.
    /// </summary>
    public EnvironmentComponent environment { get { return (EnvironmentComponent)GetComponent(GameStateComponentsLookup.Environment); } }
    public bool hasEnvironment { get { return HasComponent(GameStateComponentsLookup.Environment); } }

    public void AddEnvironment(CQ2.Environment newValue) {
        var index = GameStateComponentsLookup.Environment;
        var component = (EnvironmentComponent)CreateComponent(index, typeof(EnvironmentComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// A change of environment goes through a new component, so the swap is seen as a replace. This
    /// call also works for a first assignment, because replace adds when the slot is empty.
    /// </summary>
    public void ReplaceEnvironment(CQ2.Environment newValue) {
        var index = GameStateComponentsLookup.Environment;
        var component = (EnvironmentComponent)CreateComponent(index, typeof(EnvironmentComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEnvironment() {
        RemoveComponent(GameStateComponentsLookup.Environment);
    }

    /// <summary>
    /// Listener list kept beside the Environment slot. Whether it is attached does not depend on
    /// whether an environment is set.
    /// </summary>
    public EnvironmentListenerComponent environmentListener { get { return (EnvironmentListenerComponent)GetComponent(GameStateComponentsLookup.EnvironmentListener); } }
    public bool hasEnvironmentListener { get { return HasComponent(GameStateComponentsLookup.EnvironmentListener); } }

    public void AddEnvironmentListener(System.Collections.Generic.List<IEnvironmentListener> newValue) {
        var index = GameStateComponentsLookup.EnvironmentListener;
        var component = (EnvironmentListenerComponent)CreateComponent(index, typeof(EnvironmentListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEnvironmentListener(System.Collections.Generic.List<IEnvironmentListener> newValue) {
        var index = GameStateComponentsLookup.EnvironmentListener;
        var component = (EnvironmentListenerComponent)CreateComponent(index, typeof(EnvironmentListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEnvironmentListener() {
        RemoveComponent(GameStateComponentsLookup.EnvironmentListener);
    }

    /// <summary>
    /// The existing list object is reused. A caller still holding a list passed earlier to
    /// AddEnvironmentListener(List) therefore sees the new listener appear in it.
    /// </summary>
    public void AddEnvironmentListener(IEnvironmentListener value) {
        var listeners = hasEnvironmentListener
            ? environmentListener.value
            : new System.Collections.Generic.List<IEnvironmentListener>();
        listeners.Add(value);
        ReplaceEnvironmentListener(listeners);
    }

    /// <summary>
    /// Throws from the getter if no environment listener list is attached. Removing a listener that
    /// was never added still replaces the component with the unchanged list.
    /// </summary>
    public void RemoveEnvironmentListener(IEnvironmentListener value, bool removeComponentWhenEmpty = true) {
        var listeners = environmentListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveEnvironmentListener();
        } else {
            ReplaceEnvironmentListener(listeners);
        }
    }

    /// <summary>
    /// Holds one Equipment value; the list form of equipment lives in the separate EquipmentList
    /// slot.
    /// </summary>
    public EquipmentComponent equipment { get { return (EquipmentComponent)GetComponent(GameStateComponentsLookup.Equipment); } }
    public bool hasEquipment { get { return HasComponent(GameStateComponentsLookup.Equipment); } }

    /// <summary>
    /// Throws on a second add. The value is stored exactly as given, with no checks made here.
    /// </summary>
    public void AddEquipment(Equipment newValue) {
        var index = GameStateComponentsLookup.Equipment;
        var component = (EquipmentComponent)CreateComponent(index, typeof(EquipmentComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquipment(Equipment newValue) {
        var index = GameStateComponentsLookup.Equipment;
        var component = (EquipmentComponent)CreateComponent(index, typeof(EquipmentComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipment() {
        RemoveComponent(GameStateComponentsLookup.Equipment);
    }

    /// <summary>
    /// Holds one CatQuest.Data.EquipmentItemData. As with every value slot, only one can be
    /// attached to the entity at a time.
    /// </summary>
    public EquipmentItemDataComponent equipmentItemData { get { return (EquipmentItemDataComponent)GetComponent(GameStateComponentsLookup.EquipmentItemData); } }
    public bool hasEquipmentItemData { get { return HasComponent(GameStateComponentsLookup.EquipmentItemData); } }

    public void AddEquipmentItemData(CatQuest.Data.EquipmentItemData newValue) {
        var index = GameStateComponentsLookup.EquipmentItemData;
        var component = (EquipmentItemDataComponent)CreateComponent(index, typeof(EquipmentItemDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace also works when the slot is empty, so it can serve as an add-or-update.
    /// </summary>
    public void ReplaceEquipmentItemData(CatQuest.Data.EquipmentItemData newValue) {
        var index = GameStateComponentsLookup.EquipmentItemData;
        var component = (EquipmentItemDataComponent)CreateComponent(index, typeof(EquipmentItemDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipmentItemData() {
        RemoveComponent(GameStateComponentsLookup.EquipmentItemData);
    }

    /// <summary>
    /// List of Equipment kept by reference. In-place edits to it change the stored state without
    /// going through Add or Replace.
    /// </summary>
    public EquipmentListComponent equipmentList { get { return (EquipmentListComponent)GetComponent(GameStateComponentsLookup.EquipmentList); } }
    public bool hasEquipmentList { get { return HasComponent(GameStateComponentsLookup.EquipmentList); } }

    public void AddEquipmentList(System.Collections.Generic.List<Equipment> newValue) {
        var index = GameStateComponentsLookup.EquipmentList;
        var component = (EquipmentListComponent)CreateComponent(index, typeof(EquipmentListComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Pass the full updated list. There is no per-item add, so adding one piece means extending
    /// the list and replacing the whole component.
    /// </summary>
    public void ReplaceEquipmentList(System.Collections.Generic.List<Equipment> newValue) {
        var index = GameStateComponentsLookup.EquipmentList;
        var component = (EquipmentListComponent)CreateComponent(index, typeof(EquipmentListComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipmentList() {
        RemoveComponent(GameStateComponentsLookup.EquipmentList);
    }

    /// <summary>
    /// Holds one CatQuest.Data.EquipmentPartType value in its own slot.
    /// </summary>
    public EquipmentPartTypeComponent equipmentPartType { get { return (EquipmentPartTypeComponent)GetComponent(GameStateComponentsLookup.EquipmentPartType); } }
    public bool hasEquipmentPartType { get { return HasComponent(GameStateComponentsLookup.EquipmentPartType); } }

    /// <summary>
    /// Throws if a part type is already set on this entity.
    /// </summary>
    public void AddEquipmentPartType(CatQuest.Data.EquipmentPartType newValue) {
        var index = GameStateComponentsLookup.EquipmentPartType;
        var component = (EquipmentPartTypeComponent)CreateComponent(index, typeof(EquipmentPartTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquipmentPartType(CatQuest.Data.EquipmentPartType newValue) {
        var index = GameStateComponentsLookup.EquipmentPartType;
        var component = (EquipmentPartTypeComponent)CreateComponent(index, typeof(EquipmentPartTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipmentPartType() {
        RemoveComponent(GameStateComponentsLookup.EquipmentPartType);
    }

    /// <summary>
    /// Holds an Owner value. Nothing here checks it against the equipment stored on the same
    /// entity.
    /// </summary>
    public EquipOwnerComponent equipOwner { get { return (EquipOwnerComponent)GetComponent(GameStateComponentsLookup.EquipOwner); } }
    public bool hasEquipOwner { get { return HasComponent(GameStateComponentsLookup.EquipOwner); } }

    public void AddEquipOwner(Owner newValue) {
        var index = GameStateComponentsLookup.EquipOwner;
        var component = (EquipOwnerComponent)CreateComponent(index, typeof(EquipOwnerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Add-or-update in one call: the slot is filled when empty and swapped otherwise.
    /// </summary>
    public void ReplaceEquipOwner(Owner newValue) {
        var index = GameStateComponentsLookup.EquipOwner;
        var component = (EquipOwnerComponent)CreateComponent(index, typeof(EquipOwnerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipOwner() {
        RemoveComponent(GameStateComponentsLookup.EquipOwner);
    }

    /// <summary>
    /// Carries two arrays, cat and dog, which Add and Replace always set together.
    /// </summary>
    public EquippedItemsComponent equippedItems { get { return (EquippedItemsComponent)GetComponent(GameStateComponentsLookup.EquippedItems); } }
    public bool hasEquippedItems { get { return HasComponent(GameStateComponentsLookup.EquippedItems); } }

    /// <summary>
    /// Both arrays are stored by reference as given. An empty array and null are both accepted
    /// here.
    /// </summary>
    public void AddEquippedItems(EquippedItem[] newCat, EquippedItem[] newDog) {
        var index = GameStateComponentsLookup.EquippedItems;
        var component = (EquippedItemsComponent)CreateComponent(index, typeof(EquippedItemsComponent));
        component.cat = newCat;
        component.dog = newDog;
        AddComponent(index, component);
    }

    /// <summary>
    /// To change one side only, pass the other side back unchanged. For example,
    /// ReplaceEquippedItems(newCat, equippedItems.dog) keeps the dog array while installing a new
    /// cat array.
    /// </summary>
    public void ReplaceEquippedItems(EquippedItem[] newCat, EquippedItem[] newDog) {
        var index = GameStateComponentsLookup.EquippedItems;
        var component = (EquippedItemsComponent)CreateComponent(index, typeof(EquippedItemsComponent));
        component.cat = newCat;
        component.dog = newDog;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedItems() {
        RemoveComponent(GameStateComponentsLookup.EquippedItems);
    }

    /// <summary>
    /// List of IEquippedItemsListener objects in a slot of its own. The equipped arrays and this
    /// list are attached and removed independently.
    /// </summary>
    public EquippedItemsListenerComponent equippedItemsListener { get { return (EquippedItemsListenerComponent)GetComponent(GameStateComponentsLookup.EquippedItemsListener); } }
    public bool hasEquippedItemsListener { get { return HasComponent(GameStateComponentsLookup.EquippedItemsListener); } }

    public void AddEquippedItemsListener(System.Collections.Generic.List<IEquippedItemsListener> newValue) {
        var index = GameStateComponentsLookup.EquippedItemsListener;
        var component = (EquippedItemsListenerComponent)CreateComponent(index, typeof(EquippedItemsListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquippedItemsListener(System.Collections.Generic.List<IEquippedItemsListener> newValue) {
        var index = GameStateComponentsLookup.EquippedItemsListener;
        var component = (EquippedItemsListenerComponent)CreateComponent(index, typeof(EquippedItemsListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedItemsListener() {
        RemoveComponent(GameStateComponentsLookup.EquippedItemsListener);
    }

    /// <summary>
    /// Registration reuses any existing list and then replaces the component, so it works the same
    /// for the first listener and for later ones.
    /// </summary>
    public void AddEquippedItemsListener(IEquippedItemsListener value) {
        var listeners = hasEquippedItemsListener
            ? equippedItemsListener.value
            : new System.Collections.Generic.List<IEquippedItemsListener>();
        listeners.Add(value);
        ReplaceEquippedItemsListener(listeners);
    }

    /// <summary>
    /// Throws from the getter when no list is attached. Removing the last entry detaches the slot
    /// unless false is passed.
    /// </summary>
    public void RemoveEquippedItemsListener(IEquippedItemsListener value, bool removeComponentWhenEmpty = true) {
        var listeners = equippedItemsListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveEquippedItemsListener();
        } else {
            ReplaceEquippedItemsListener(listeners);
        }
    }

    /// <summary>
    /// Holds two SpellAttained arrays, catSpells and dogSpells, which are always written together.
    /// </summary>
    public EquippedSpellsComponent equippedSpells { get { return (EquippedSpellsComponent)GetComponent(GameStateComponentsLookup.EquippedSpells); } }
    public bool hasEquippedSpells { get { return HasComponent(GameStateComponentsLookup.EquippedSpells); } }

    /// <summary>
    /// Throws if spells are already equipped. The arrays are kept by reference.
    /// </summary>
    public void AddEquippedSpells(SpellAttained[] newCatSpells, SpellAttained[] newDogSpells) {
        var index = GameStateComponentsLookup.EquippedSpells;
        var component = (EquippedSpellsComponent)CreateComponent(index, typeof(EquippedSpellsComponent));
        component.catSpells = newCatSpells;
        component.dogSpells = newDogSpells;
        AddComponent(index, component);
    }

    /// <summary>
    /// Updating one side means supplying the other unchanged, e.g.
    /// ReplaceEquippedSpells(equippedSpells.catSpells, newDog).
    /// </summary>
    public void ReplaceEquippedSpells(SpellAttained[] newCatSpells, SpellAttained[] newDogSpells) {
        var index = GameStateComponentsLookup.EquippedSpells;
        var component = (EquippedSpellsComponent)CreateComponent(index, typeof(EquippedSpellsComponent));
        component.catSpells = newCatSpells;
        component.dogSpells = newDogSpells;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedSpells() {
        RemoveComponent(GameStateComponentsLookup.EquippedSpells);
    }

    /// <summary>
    /// Listener list for the equipped spells, kept separately from the spell arrays.
    /// </summary>
    public EquippedSpellsListenerComponent equippedSpellsListener { get { return (EquippedSpellsListenerComponent)GetComponent(GameStateComponentsLookup.EquippedSpellsListener); } }
    public bool hasEquippedSpellsListener { get { return HasComponent(GameStateComponentsLookup.EquippedSpellsListener); } }

    public void AddEquippedSpellsListener(System.Collections.Generic.List<IEquippedSpellsListener> newValue) {
        var index = GameStateComponentsLookup.EquippedSpellsListener;
        var component = (EquippedSpellsListenerComponent)CreateComponent(index, typeof(EquippedSpellsListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquippedSpellsListener(System.Collections.Generic.List<IEquippedSpellsListener> newValue) {
        var index = GameStateComponentsLookup.EquippedSpellsListener;
        var component = (EquippedSpellsListenerComponent)CreateComponent(index, typeof(EquippedSpellsListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedSpellsListener() {
        RemoveComponent(GameStateComponentsLookup.EquippedSpellsListener);
    }

    /// <summary>
    /// Adds the listener to the end of the existing list, or to a new list when none exists, then
    /// replaces the component.
    /// </summary>
    public void AddEquippedSpellsListener(IEquippedSpellsListener value) {
        var listeners = hasEquippedSpellsListener
            ? equippedSpellsListener.value
            : new System.Collections.Generic.List<IEquippedSpellsListener>();
        listeners.Add(value);
        ReplaceEquippedSpellsListener(listeners);
    }

    /// <summary>
    /// The getter throws when the slot is absent, only the first match is removed, and an emptied
    /// list detaches the component by default.
    /// </summary>
    public void RemoveEquippedSpellsListener(IEquippedSpellsListener value, bool removeComponentWhenEmpty = true) {
        var listeners = equippedSpellsListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveEquippedSpellsListener();
        } else {
            ReplaceEquippedSpellsListener(listeners);
        }
    }

    /// <summary>
    /// Exit portal id, stored in a slot separate from EntryPortal even though both hold a PortalID
    /// in a field named portalID.
    /// </summary>
    public ExitPortalComponent exitPortal { get { return (ExitPortalComponent)GetComponent(GameStateComponentsLookup.ExitPortal); } }
    public bool hasExitPortal { get { return HasComponent(GameStateComponentsLookup.ExitPortal); } }

    /// <summary>
    /// Throws when an exit portal is already set.
    /// </summary>
    public void AddExitPortal(CatQuest.Data.PortalID newPortalID) {
        var index = GameStateComponentsLookup.ExitPortal;
        var component = (ExitPortalComponent)CreateComponent(index, typeof(ExitPortalComponent));
        component.portalID = newPortalID;
        AddComponent(index, component);
    }

    public void ReplaceExitPortal(CatQuest.Data.PortalID newPortalID) {
        var index = GameStateComponentsLookup.ExitPortal;
        var component = (ExitPortalComponent)CreateComponent(index, typeof(ExitPortalComponent));
        component.portalID = newPortalID;
        ReplaceComponent(index, component);
    }

    public void RemoveExitPortal() {
        RemoveComponent(GameStateComponentsLookup.ExitPortal);
    }

    /// <summary>
    /// Integer experience total with no range checks here; any int value, negative included, is
    /// stored.
    /// </summary>
    public ExperienceComponent experience { get { return (ExperienceComponent)GetComponent(GameStateComponentsLookup.Experience); } }
    public bool hasExperience { get { return HasComponent(GameStateComponentsLookup.Experience); } }

    public void AddExperience(int newValue) {
        var index = GameStateComponentsLookup.Experience;
        var component = (ExperienceComponent)CreateComponent(index, typeof(ExperienceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Raising experience is a read-then-replace. With experience.value at 120, gaining 30 means
    /// calling ReplaceExperience(150), which attaches a new component and releases the old one.
    /// </summary>
    public void ReplaceExperience(int newValue) {
        var index = GameStateComponentsLookup.Experience;
        var component = (ExperienceComponent)CreateComponent(index, typeof(ExperienceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveExperience() {
        RemoveComponent(GameStateComponentsLookup.Experience);
    }

    /// <summary>
    /// ExperienceListener list, kept separately from the Experience slot.
    /// </summary>
    public ExperienceListenerComponent experienceListener { get { return (ExperienceListenerComponent)GetComponent(GameStateComponentsLookup.ExperienceListener); } }
    public bool hasExperienceListener { get { return HasComponent(GameStateComponentsLookup.ExperienceListener); } }

    public void AddExperienceListener(System.Collections.Generic.List<IExperienceListener> newValue) {
        var index = GameStateComponentsLookup.ExperienceListener;
        var component = (ExperienceListenerComponent)CreateComponent(index, typeof(ExperienceListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceExperienceListener(System.Collections.Generic.List<IExperienceListener> newValue) {
        var index = GameStateComponentsLookup.ExperienceListener;
        var component = (ExperienceListenerComponent)CreateComponent(index, typeof(ExperienceListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveExperienceListener() {
        RemoveComponent(GameStateComponentsLookup.ExperienceListener);
    }

    /// <summary>
    /// Appends to the existing list or starts one, then replaces. Duplicates are not filtered out.
    /// </summary>
    public void AddExperienceListener(IExperienceListener value) {
        var listeners = hasExperienceListener
            ? experienceListener.value
            : new System.Collections.Generic.List<IExperienceListener>();
        listeners.Add(value);
        ReplaceExperienceListener(listeners);
    }

    /// <summary>
    /// Throws if no experience listener component is attached. If the listener is not in the list,
    /// the component is still replaced with the same contents.
    /// </summary>
    public void RemoveExperienceListener(IExperienceListener value, bool removeComponentWhenEmpty = true) {
        var listeners = experienceListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveExperienceListener();
        } else {
            ReplaceExperienceListener(listeners);
        }
    }

    /// <summary>
    /// Shared FlyingComponent, used only when the pool is empty. It can be attached to many
    /// entities at once, so it cannot hold per-entity data.
    /// </summary>
    static readonly FlyingComponent flyingComponent = new FlyingComponent();

    /// <summary>
    /// The flag is the presence of the Flying component; nothing is stored inside it.
    /// </summary>
    public bool isFlying {
        get { return HasComponent(GameStateComponentsLookup.Flying); }
        set {
            // Checking the current state first stops a repeated write from reaching Add, which
            // throws on duplicates, or Remove, which throws when the component is absent.
            if (value != isFlying) {
                var index = GameStateComponentsLookup.Flying;
                if (value) {
                    // Recycled instances from the pool are used first; the static one is only a
                    // fallback.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : flyingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback FriendlyReviveEffect instance, shared across entities when no pooled one exists.
    /// </summary>
    static readonly FriendlyReviveEffectComponent friendlyReviveEffectComponent = new FriendlyReviveEffectComponent();

    /// <summary>
    /// Behaves like isFlying: true attaches the component, false detaches it, and writing the
    /// current value again does nothing.
    /// </summary>
    public bool isFriendlyReviveEffect {
        get { return HasComponent(GameStateComponentsLookup.FriendlyReviveEffect); }
        set {
            if (value != isFriendlyReviveEffect) {
                var index = GameStateComponentsLookup.FriendlyReviveEffect;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : friendlyReviveEffectComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds the current GameMode value.
    /// </summary>
    public GameModeComponent gameMode { get { return (GameModeComponent)GetComponent(GameStateComponentsLookup.GameMode); } }
    public bool hasGameMode { get { return HasComponent(GameStateComponentsLookup.GameMode); } }

    public void AddGameMode(GameMode newValue) {
        var index = GameStateComponentsLookup.GameMode;
        var component = (GameModeComponent)CreateComponent(index, typeof(GameModeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Switching modes replaces the component with a new one. This also works as the first
    /// assignment, because Entitas adds when the slot is empty.
    /// </summary>
    public void ReplaceGameMode(GameMode newValue) {
        var index = GameStateComponentsLookup.GameMode;
        var component = (GameModeComponent)CreateComponent(index, typeof(GameModeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameMode() {
        RemoveComponent(GameStateComponentsLookup.GameMode);
    }

    /// <summary>
    /// Listener list for the GameMode slot, kept in its own slot.
    /// </summary>
    public GameModeListenerComponent gameModeListener { get { return (GameModeListenerComponent)GetComponent(GameStateComponentsLookup.GameModeListener); } }
    public bool hasGameModeListener { get { return HasComponent(GameStateComponentsLookup.GameModeListener); } }

    public void AddGameModeListener(System.Collections.Generic.List<IGameModeListener> newValue) {
        var index = GameStateComponentsLookup.GameModeListener;
        var component = (GameModeListenerComponent)CreateComponent(index, typeof(GameModeListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameModeListener(System.Collections.Generic.List<IGameModeListener> newValue) {
        var index = GameStateComponentsLookup.GameModeListener;
        var component = (GameModeListenerComponent)CreateComponent(index, typeof(GameModeListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameModeListener() {
        RemoveComponent(GameStateComponentsLookup.GameModeListener);
    }

    /// <summary>
    /// Reuses the current list when there is one, else creates a new one. The same listener added
    /// twice appears twice.
    /// </summary>
    public void AddGameModeListener(IGameModeListener value) {
        var listeners = hasGameModeListener
            ? gameModeListener.value
            : new System.Collections.Generic.List<IGameModeListener>();
        listeners.Add(value);
        ReplaceGameModeListener(listeners);
    }

    /// <summary>
    /// Unregistering needs the listener slot to exist. The last removal detaches it unless
    /// removeComponentWhenEmpty is false.
    /// </summary>
    public void RemoveGameModeListener(IGameModeListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameModeListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameModeListener();
        } else {
            ReplaceGameModeListener(listeners);
        }
    }

    /// <summary>
    /// Unlike the flag properties, GameOver carries a bool, so presence and value are separate:
    /// hasGameOver can be true while gameOver.value is false.
    /// </summary>
    public GameOverComponent gameOver { get { return (GameOverComponent)GetComponent(GameStateComponentsLookup.GameOver); } }
    public bool hasGameOver { get { return HasComponent(GameStateComponentsLookup.GameOver); } }

    /// <summary>
    /// Throws if a GameOver component already exists, whatever its value. Use ReplaceGameOver to
    /// flip it.
    /// </summary>
    public void AddGameOver(bool newValue) {
        var index = GameStateComponentsLookup.GameOver;
        var component = (GameOverComponent)CreateComponent(index, typeof(GameOverComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Flipping the value from false to true means replacing it with a new component, not editing
    /// the attached one.
    /// </summary>
    public void ReplaceGameOver(bool newValue) {
        var index = GameStateComponentsLookup.GameOver;
        var component = (GameOverComponent)CreateComponent(index, typeof(GameOverComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Removing the component is not the same as setting its value to false; after removal the
    /// getter throws.
    /// </summary>
    public void RemoveGameOver() {
        RemoveComponent(GameStateComponentsLookup.GameOver);
    }

    /// <summary>
    /// List of IGameOverListener objects, kept in a separate slot.
    /// </summary>
    public GameOverListenerComponent gameOverListener { get { return (GameOverListenerComponent)GetComponent(GameStateComponentsLookup.GameOverListener); } }
    public bool hasGameOverListener { get { return HasComponent(GameStateComponentsLookup.GameOverListener); } }

    public void AddGameOverListener(System.Collections.Generic.List<IGameOverListener> newValue) {
        var index = GameStateComponentsLookup.GameOverListener;
        var component = (GameOverListenerComponent)CreateComponent(index, typeof(GameOverListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameOverListener(System.Collections.Generic.List<IGameOverListener> newValue) {
        var index = GameStateComponentsLookup.GameOverListener;
        var component = (GameOverListenerComponent)CreateComponent(index, typeof(GameOverListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameOverListener() {
        RemoveComponent(GameStateComponentsLookup.GameOverListener);
    }

    /// <summary>
    /// Starts a list on the first registration and extends it afterwards, then replaces, so the
    /// slot ends up attached in either case.
    /// </summary>
    public void AddGameOverListener(IGameOverListener value) {
        var listeners = hasGameOverListener
            ? gameOverListener.value
            : new System.Collections.Generic.List<IGameOverListener>();
        listeners.Add(value);
        ReplaceGameOverListener(listeners);
    }

    /// <summary>
    /// Throws from the getter if the slot is missing. An emptied list detaches the slot by default.
    /// </summary>
    public void RemoveGameOverListener(IGameOverListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameOverListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameOverListener();
        } else {
            ReplaceGameOverListener(listeners);
        }
    }

    /// <summary>
    /// Holds a GameStateCommand value in its own slot, one command at a time per entity.
    /// </summary>
    public GameStateCommandComponent gameStateCommand { get { return (GameStateCommandComponent)GetComponent(GameStateComponentsLookup.GameStateCommand); } }
    public bool hasGameStateCommand { get { return HasComponent(GameStateComponentsLookup.GameStateCommand); } }

    /// <summary>
    /// A second command cannot be added while one is attached, because Add throws. Either remove
    /// the first command or replace it.
    /// </summary>
    public void AddGameStateCommand(GameStateCommand newValue) {
        var index = GameStateComponentsLookup.GameStateCommand;
        var component = (GameStateCommandComponent)CreateComponent(index, typeof(GameStateCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameStateCommand(GameStateCommand newValue) {
        var index = GameStateComponentsLookup.GameStateCommand;
        var component = (GameStateCommandComponent)CreateComponent(index, typeof(GameStateCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameStateCommand() {
        RemoveComponent(GameStateComponentsLookup.GameStateCommand);
    }

    /// <summary>
    /// List of IGameStateDestroyedListener objects. It sits in a slot separate from the isDestroyed
    /// flag, so setting that flag does not touch this list.
    /// </summary>
    public GameStateDestroyedListenerComponent gameStateDestroyedListener { get { return (GameStateDestroyedListenerComponent)GetComponent(GameStateComponentsLookup.GameStateDestroyedListener); } }
    public bool hasGameStateDestroyedListener { get { return HasComponent(GameStateComponentsLookup.GameStateDestroyedListener); } }

    public void AddGameStateDestroyedListener(System.Collections.Generic.List<IGameStateDestroyedListener> newValue) {
        var index = GameStateComponentsLookup.GameStateDestroyedListener;
        var component = (GameStateDestroyedListenerComponent)CreateComponent(index, typeof(GameStateDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameStateDestroyedListener(System.Collections.Generic.List<IGameStateDestroyedListener> newValue) {
        var index = GameStateComponentsLookup.GameStateDestroyedListener;
        var component = (GameStateDestroyedListenerComponent)CreateComponent(index, typeof(GameStateDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameStateDestroyedListener() {
        RemoveComponent(GameStateComponentsLookup.GameStateDestroyedListener);
    }

    /// <summary>
    /// Appends the listener and then replaces, like the other listener helpers. A listener
    /// registered twice gets two entries.
    /// </summary>
    public void AddGameStateDestroyedListener(IGameStateDestroyedListener value) {
        var listeners = hasGameStateDestroyedListener
            ? gameStateDestroyedListener.value
            : new System.Collections.Generic.List<IGameStateDestroyedListener>();
        listeners.Add(value);
        ReplaceGameStateDestroyedListener(listeners);
    }

    /// <summary>
    /// Only the first matching entry is removed. If the listener was added twice, one entry remains
    /// and the component is kept.
    /// </summary>
    public void RemoveGameStateDestroyedListener(IGameStateDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameStateDestroyedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameStateDestroyedListener();
        } else {
            ReplaceGameStateDestroyedListener(listeners);
        }
    }

    /// <summary>
    /// Holds a GameStateFlags value. This class does not combine or test parts of it; it only
    /// stores the whole value.
    /// </summary>
    public GameStateFlagsComponent gameStateFlags { get { return (GameStateFlagsComponent)GetComponent(GameStateComponentsLookup.GameStateFlags); } }
    public bool hasGameStateFlags { get { return HasComponent(GameStateComponentsLookup.GameStateFlags); } }

    public void AddGameStateFlags(GameStateFlags newValue) {
        var index = GameStateComponentsLookup.GameStateFlags;
        var component = (GameStateFlagsComponent)CreateComponent(index, typeof(GameStateFlagsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Any change to the stored flags means passing the complete new value here; there is no
    /// partial update.
    /// </summary>
    public void ReplaceGameStateFlags(GameStateFlags newValue) {
        var index = GameStateComponentsLookup.GameStateFlags;
        var component = (GameStateFlagsComponent)CreateComponent(index, typeof(GameStateFlagsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameStateFlags() {
        RemoveComponent(GameStateComponentsLookup.GameStateFlags);
    }

    /// <summary>
    /// Integer gold amount. Nothing here stops it from going negative.
    /// </summary>
    public GoldComponent gold { get { return (GoldComponent)GetComponent(GameStateComponentsLookup.Gold); } }
    public bool hasGold { get { return HasComponent(GameStateComponentsLookup.Gold); } }

    public void AddGold(int newValue) {
        var index = GameStateComponentsLookup.Gold;
        var component = (GoldComponent)CreateComponent(index, typeof(GoldComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Spending is a read-then-replace: with gold.value at 50, a cost of 20 means calling
    /// ReplaceGold(30). No check here stops a cost larger than the balance from storing a negative
    /// amount.
    /// </summary>
    public void ReplaceGold(int newValue) {
        var index = GameStateComponentsLookup.Gold;
        var component = (GoldComponent)CreateComponent(index, typeof(GoldComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGold() {
        RemoveComponent(GameStateComponentsLookup.Gold);
    }

    /// <summary>
    /// Gold listener list, kept in its own slot.
    /// </summary>
    public GoldListenerComponent goldListener { get { return (GoldListenerComponent)GetComponent(GameStateComponentsLookup.GoldListener); } }
    public bool hasGoldListener { get { return HasComponent(GameStateComponentsLookup.GoldListener); } }

    public void AddGoldListener(System.Collections.Generic.List<IGoldListener> newValue) {
        var index = GameStateComponentsLookup.GoldListener;
        var component = (GoldListenerComponent)CreateComponent(index, typeof(GoldListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGoldListener(System.Collections.Generic.List<IGoldListener> newValue) {
        var index = GameStateComponentsLookup.GoldListener;
        var component = (GoldListenerComponent)CreateComponent(index, typeof(GoldListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGoldListener() {
        RemoveComponent(GameStateComponentsLookup.GoldListener);
    }

    /// <summary>
    /// The first registration creates the list and later ones extend it. Replace attaches or swaps
    /// the component either way.
    /// </summary>
    public void AddGoldListener(IGoldListener value) {
        var listeners = hasGoldListener
            ? goldListener.value
            : new System.Collections.Generic.List<IGoldListener>();
        listeners.Add(value);
        ReplaceGoldListener(listeners);
    }

    /// <summary>
    /// The getter throws if no gold listener slot is attached. Removing the final listener detaches
    /// the slot unless the flag is false.
    /// </summary>
    public void RemoveGoldListener(IGoldListener value, bool removeComponentWhenEmpty = true) {
        var listeners = goldListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGoldListener();
        } else {
            ReplaceGoldListener(listeners);
        }
    }

    /// <summary>
    /// Holds one InventoryCommand in its own slot.
    /// </summary>
    public InventoryCommandComponent inventoryCommand { get { return (InventoryCommandComponent)GetComponent(GameStateComponentsLookup.InventoryCommand); } }
    public bool hasInventoryCommand { get { return HasComponent(GameStateComponentsLookup.InventoryCommand); } }

    /// <summary>
    /// Throws if an inventory command is already attached.
    /// </summary>
    public void AddInventoryCommand(InventoryCommand newValue) {
        var index = GameStateComponentsLookup.InventoryCommand;
        var component = (InventoryCommandComponent)CreateComponent(index, typeof(InventoryCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInventoryCommand(InventoryCommand newValue) {
        var index = GameStateComponentsLookup.InventoryCommand;
        var component = (InventoryCommandComponent)CreateComponent(index, typeof(InventoryCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInventoryCommand() {
        RemoveComponent(GameStateComponentsLookup.InventoryCommand);
    }

    /// <summary>
    /// The item list is stored in a field named items, not value, and is held by reference.
    /// </summary>
    public InventoryComponent inventory { get { return (InventoryComponent)GetComponent(GameStateComponentsLookup.Inventory); } }
    public bool hasInventory { get { return HasComponent(GameStateComponentsLookup.Inventory); } }

    /// <summary>
    /// Throws if an inventory is already attached. The list object given here becomes the stored
    /// inventory itself.
    /// </summary>
    public void AddInventory(System.Collections.Generic.List<CatQuest.Data.ItemData> newItems) {
        var index = GameStateComponentsLookup.Inventory;
        var component = (InventoryComponent)CreateComponent(index, typeof(InventoryComponent));
        component.items = newItems;
        AddComponent(index, component);
    }

    /// <summary>
    /// Pass the whole updated item list. Replacing with an empty list keeps the slot attached but
    /// empty; RemoveInventory is different, since after it the getter throws.
    /// </summary>
    public void ReplaceInventory(System.Collections.Generic.List<CatQuest.Data.ItemData> newItems) {
        var index = GameStateComponentsLookup.Inventory;
        var component = (InventoryComponent)CreateComponent(index, typeof(InventoryComponent));
        component.items = newItems;
        ReplaceComponent(index, component);
    }

    public void RemoveInventory() {
        RemoveComponent(GameStateComponentsLookup.Inventory);
    }

    /// <summary>
    /// Integer level for the inventory, kept separately from the Level slot.
    /// </summary>
    public InventoryLevelComponent inventoryLevel { get { return (InventoryLevelComponent)GetComponent(GameStateComponentsLookup.InventoryLevel); } }
    public bool hasInventoryLevel { get { return HasComponent(GameStateComponentsLookup.InventoryLevel); } }

    public void AddInventoryLevel(int newValue) {
        var index = GameStateComponentsLookup.InventoryLevel;
        var component = (InventoryLevelComponent)CreateComponent(index, typeof(InventoryLevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Any int is accepted; no range is enforced here.
    /// </summary>
    public void ReplaceInventoryLevel(int newValue) {
        var index = GameStateComponentsLookup.InventoryLevel;
        var component = (InventoryLevelComponent)CreateComponent(index, typeof(InventoryLevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInventoryLevel() {
        RemoveComponent(GameStateComponentsLookup.InventoryLevel);
    }

    /// <summary>
    /// Holds a single CatQuest.Data.ItemData; the list of items lives in the Inventory slot.
    /// </summary>
    public ItemDataComponent itemData { get { return (ItemDataComponent)GetComponent(GameStateComponentsLookup.ItemData); } }
    public bool hasItemData { get { return HasComponent(GameStateComponentsLookup.ItemData); } }

    public void AddItemData(CatQuest.Data.ItemData newValue) {
        var index = GameStateComponentsLookup.ItemData;
        var component = (ItemDataComponent)CreateComponent(index, typeof(ItemDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceItemData(CatQuest.Data.ItemData newValue) {
        var index = GameStateComponentsLookup.ItemData;
        var component = (ItemDataComponent)CreateComponent(index, typeof(ItemDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveItemData() {
        RemoveComponent(GameStateComponentsLookup.ItemData);
    }

    /// <summary>
    /// Holds one KeyCommand value.
    /// </summary>
    public KeyCommandComponent keyCommand { get { return (KeyCommandComponent)GetComponent(GameStateComponentsLookup.KeyCommand); } }
    public bool hasKeyCommand { get { return HasComponent(GameStateComponentsLookup.KeyCommand); } }

    public void AddKeyCommand(KeyCommand newValue) {
        var index = GameStateComponentsLookup.KeyCommand;
        var component = (KeyCommandComponent)CreateComponent(index, typeof(KeyCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceKeyCommand(KeyCommand newValue) {
        var index = GameStateComponentsLookup.KeyCommand;
        var component = (KeyCommandComponent)CreateComponent(index, typeof(KeyCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveKeyCommand() {
        RemoveComponent(GameStateComponentsLookup.KeyCommand);
    }

    /// <summary>
    /// Holds one CatQuest.Data.KeyID value in its own slot.
    /// </summary>
    public KeyIDComponent keyID { get { return (KeyIDComponent)GetComponent(GameStateComponentsLookup.KeyID); } }
    public bool hasKeyID { get { return HasComponent(GameStateComponentsLookup.KeyID); } }

    public void AddKeyID(CatQuest.Data.KeyID newValue) {
        var index = GameStateComponentsLookup.KeyID;
        var component = (KeyIDComponent)CreateComponent(index, typeof(KeyIDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not a key id is already attached.
    /// </summary>
    public void ReplaceKeyID(CatQuest.Data.KeyID newValue) {
        var index = GameStateComponentsLookup.KeyID;
        var component = (KeyIDComponent)CreateComponent(index, typeof(KeyIDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveKeyID() {
        RemoveComponent(GameStateComponentsLookup.KeyID);
    }

    /// <summary>
    /// Integer level, separate from InventoryLevel. Nothing here ties the two together.
    /// </summary>
    public LevelComponent level { get { return (LevelComponent)GetComponent(GameStateComponentsLookup.Level); } }
    public bool hasLevel { get { return HasComponent(GameStateComponentsLookup.Level); } }

    public void AddLevel(int newValue) {
        var index = GameStateComponentsLookup.Level;
        var component = (LevelComponent)CreateComponent(index, typeof(LevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Levelling up is a replace: with level.value at 4, calling ReplaceLevel(5) attaches a new
    /// component holding 5.
    /// </summary>
    public void ReplaceLevel(int newValue) {
        var index = GameStateComponentsLookup.Level;
        var component = (LevelComponent)CreateComponent(index, typeof(LevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLevel() {
        RemoveComponent(GameStateComponentsLookup.Level);
    }

    /// <summary>
    /// Level listener list, kept in its own slot.
    /// </summary>
    public LevelListenerComponent levelListener { get { return (LevelListenerComponent)GetComponent(GameStateComponentsLookup.LevelListener); } }
    public bool hasLevelListener { get { return HasComponent(GameStateComponentsLookup.LevelListener); } }

    public void AddLevelListener(System.Collections.Generic.List<ILevelListener> newValue) {
        var index = GameStateComponentsLookup.LevelListener;
        var component = (LevelListenerComponent)CreateComponent(index, typeof(LevelListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLevelListener(System.Collections.Generic.List<ILevelListener> newValue) {
        var index = GameStateComponentsLookup.LevelListener;
        var component = (LevelListenerComponent)CreateComponent(index, typeof(LevelListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLevelListener() {
        RemoveComponent(GameStateComponentsLookup.LevelListener);
    }

    /// <summary>
    /// Appends to the existing list or to a new one, then replaces the component.
    /// </summary>
    public void AddLevelListener(ILevelListener value) {
        var listeners = hasLevelListener
            ? levelListener.value
            : new System.Collections.Generic.List<ILevelListener>();
        listeners.Add(value);
        ReplaceLevelListener(listeners);
    }

    /// <summary>
    /// Throws if no listener slot exists. With the default flag, the slot is detached when the last
    /// listener leaves.
    /// </summary>
    public void RemoveLevelListener(ILevelListener value, bool removeComponentWhenEmpty = true) {
        var listeners = levelListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveLevelListener();
        } else {
            ReplaceLevelListener(listeners);
        }
    }

    /// <summary>
    /// Holds the next QuestID in a field named questID. It is a slot separate from CurrentQuest, so
    /// both can be set at once.
    /// </summary>
    public NextQuestComponent nextQuest { get { return (NextQuestComponent)GetComponent(GameStateComponentsLookup.NextQuest); } }
    public bool hasNextQuest { get { return HasComponent(GameStateComponentsLookup.NextQuest); } }

    public void AddNextQuest(CatQuest.Data.QuestID newQuestID) {
        var index = GameStateComponentsLookup.NextQuest;
        var component = (NextQuestComponent)CreateComponent(index, typeof(NextQuestComponent));
        component.questID = newQuestID;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace attaches a new component whether or not a next quest was already set.
    /// </summary>
    public void ReplaceNextQuest(CatQuest.Data.QuestID newQuestID) {
        var index = GameStateComponentsLookup.NextQuest;
        var component = (NextQuestComponent)CreateComponent(index, typeof(NextQuestComponent));
        component.questID = newQuestID;
        ReplaceComponent(index, component);
    }

    public void RemoveNextQuest() {
        RemoveComponent(GameStateComponentsLookup.NextQuest);
    }

    /// <summary>
    /// Listener list for the NextQuest slot.
    /// </summary>
    public NextQuestListenerComponent nextQuestListener { get { return (NextQuestListenerComponent)GetComponent(GameStateComponentsLookup.NextQuestListener); } }
    public bool hasNextQuestListener { get { return HasComponent(GameStateComponentsLookup.NextQuestListener); } }

    public void AddNextQuestListener(System.Collections.Generic.List<INextQuestListener> newValue) {
        var index = GameStateComponentsLookup.NextQuestListener;
        var component = (NextQuestListenerComponent)CreateComponent(index, typeof(NextQuestListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceNextQuestListener(System.Collections.Generic.List<INextQuestListener> newValue) {
        var index = GameStateComponentsLookup.NextQuestListener;
        var component = (NextQuestListenerComponent)CreateComponent(index, typeof(NextQuestListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveNextQuestListener() {
        RemoveComponent(GameStateComponentsLookup.NextQuestListener);
    }

    /// <summary>
    /// Duplicate registrations are kept. The component is replaced after the list grows.
    /// </summary>
    public void AddNextQuestListener(INextQuestListener value) {
        var listeners = hasNextQuestListener
            ? nextQuestListener.value
            : new System.Collections.Generic.List<INextQuestListener>();
        listeners.Add(value);
        ReplaceNextQuestListener(listeners);
    }

    /// <summary>
    /// Passing removeComponentWhenEmpty as false keeps the slot attached with an empty list, so a
    /// later single-listener add extends that list instead of creating one.
    /// </summary>
    public void RemoveNextQuestListener(INextQuestListener value, bool removeComponentWhenEmpty = true) {
        var listeners = nextQuestListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveNextQuestListener();
        } else {
            ReplaceNextQuestListener(listeners);
        }
    }

    /// <summary>
    /// Shared fallback instance for the Obtained flag, used when its pool is empty.
    /// </summary>
    static readonly ObtainedComponent obtainedComponent = new ObtainedComponent();

    /// <summary>
    /// Obtained is presence-only: true attaches the component, false detaches it.
    /// </summary>
    public bool isObtained {
        get { return HasComponent(GameStateComponentsLookup.Obtained); }
        set {
            // The state check lets callers set the flag without testing it first, which Add and
            // Remove alone would not allow.
            if (value != isObtained) {
                var index = GameStateComponentsLookup.Obtained;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : obtainedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Listener list for the Obtained slot. The flag and this list are attached independently.
    /// </summary>
    public ObtainedListenerComponent obtainedListener { get { return (ObtainedListenerComponent)GetComponent(GameStateComponentsLookup.ObtainedListener); } }
    public bool hasObtainedListener { get { return HasComponent(GameStateComponentsLookup.ObtainedListener); } }

    public void AddObtainedListener(System.Collections.Generic.List<IObtainedListener> newValue) {
        var index = GameStateComponentsLookup.ObtainedListener;
        var component = (ObtainedListenerComponent)CreateComponent(index, typeof(ObtainedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceObtainedListener(System.Collections.Generic.List<IObtainedListener> newValue) {
        var index = GameStateComponentsLookup.ObtainedListener;
        var component = (ObtainedListenerComponent)CreateComponent(index, typeof(ObtainedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveObtainedListener() {
        RemoveComponent(GameStateComponentsLookup.ObtainedListener);
    }

    /// <summary>
    /// Reuses any existing list, then replaces.
    /// </summary>
    public void AddObtainedListener(IObtainedListener value) {
        var listeners = hasObtainedListener
            ? obtainedListener.value
            : new System.Collections.Generic.List<IObtainedListener>();
        listeners.Add(value);
        ReplaceObtainedListener(listeners);
    }

    /// <summary>
    /// Throws when no ObtainedListener slot is attached.
    /// </summary>
    public void RemoveObtainedListener(IObtainedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = obtainedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveObtainedListener();
        } else {
            ReplaceObtainedListener(listeners);
        }
    }

    /// <summary>
    /// A second listener list with its own slot. Registering a listener here does not add it to
    /// ObtainedListener, and the reverse holds too.
    /// </summary>
    public ObtainedRemovedListenerComponent obtainedRemovedListener { get { return (ObtainedRemovedListenerComponent)GetComponent(GameStateComponentsLookup.ObtainedRemovedListener); } }
    public bool hasObtainedRemovedListener { get { return HasComponent(GameStateComponentsLookup.ObtainedRemovedListener); } }

    public void AddObtainedRemovedListener(System.Collections.Generic.List<IObtainedRemovedListener> newValue) {
        var index = GameStateComponentsLookup.ObtainedRemovedListener;
        var component = (ObtainedRemovedListenerComponent)CreateComponent(index, typeof(ObtainedRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceObtainedRemovedListener(System.Collections.Generic.List<IObtainedRemovedListener> newValue) {
        var index = GameStateComponentsLookup.ObtainedRemovedListener;
        var component = (ObtainedRemovedListenerComponent)CreateComponent(index, typeof(ObtainedRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveObtainedRemovedListener() {
        RemoveComponent(GameStateComponentsLookup.ObtainedRemovedListener);
    }

    /// <summary>
    /// Same grow-then-replace steps as the other helpers, applied to the ObtainedRemovedListener
    /// slot.
    /// </summary>
    public void AddObtainedRemovedListener(IObtainedRemovedListener value) {
        var listeners = hasObtainedRemovedListener
            ? obtainedRemovedListener.value
            : new System.Collections.Generic.List<IObtainedRemovedListener>();
        listeners.Add(value);
        ReplaceObtainedRemovedListener(listeners);
    }

    /// <summary>
    /// Removing from this list leaves the ObtainedListener list unchanged. An emptied list detaches
    /// this slot by default.
    /// </summary>
    public void RemoveObtainedRemovedListener(IObtainedRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = obtainedRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveObtainedRemovedListener();
        } else {
            ReplaceObtainedRemovedListener(listeners);
        }
    }

    /// <summary>
    /// Carries a PauseCommand and PauseFlags together, in fields named command and flags.
    /// </summary>
    public PauseCommandComponent pauseCommand { get { return (PauseCommandComponent)GetComponent(GameStateComponentsLookup.PauseCommand); } }
    public bool hasPauseCommand { get { return HasComponent(GameStateComponentsLookup.PauseCommand); } }

    /// <summary>
    /// Both fields are set before the component is attached, so it never holds a command without
    /// its flags.
    /// </summary>
    public void AddPauseCommand(PauseCommand newCommand, PauseFlags newFlags) {
        var index = GameStateComponentsLookup.PauseCommand;
        var component = (PauseCommandComponent)CreateComponent(index, typeof(PauseCommandComponent));
        component.command = newCommand;
        component.flags = newFlags;
        AddComponent(index, component);
    }

    /// <summary>
    /// Updating either field means supplying both. For example,
    /// ReplacePauseCommand(pauseCommand.command, newFlags) changes only the flags.
    /// </summary>
    public void ReplacePauseCommand(PauseCommand newCommand, PauseFlags newFlags) {
        var index = GameStateComponentsLookup.PauseCommand;
        var component = (PauseCommandComponent)CreateComponent(index, typeof(PauseCommandComponent));
        component.command = newCommand;
        component.flags = newFlags;
        ReplaceComponent(index, component);
    }

    public void RemovePauseCommand() {
        RemoveComponent(GameStateComponentsLookup.PauseCommand);
    }

    /// <summary>
    /// Holds only PauseFlags, in a field named flags, in a slot separate from PauseCommand.
    /// </summary>
    public PauseComponent pause { get { return (PauseComponent)GetComponent(GameStateComponentsLookup.Pause); } }
    public bool hasPause { get { return HasComponent(GameStateComponentsLookup.Pause); } }

    public void AddPause(PauseFlags newFlags) {
        var index = GameStateComponentsLookup.Pause;
        var component = (PauseComponent)CreateComponent(index, typeof(PauseComponent));
        component.flags = newFlags;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps in a new component holding the given flags, and attaches it if the slot was empty.
    /// </summary>
    public void ReplacePause(PauseFlags newFlags) {
        var index = GameStateComponentsLookup.Pause;
        var component = (PauseComponent)CreateComponent(index, typeof(PauseComponent));
        component.flags = newFlags;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Detaching Pause is not the same as replacing it with another flags value: after removal
    /// hasPause is false and the getter throws.
    /// </summary>
    public void RemovePause() {
        RemoveComponent(GameStateComponentsLookup.Pause);
    }

    /// <summary>
    /// Fallback instance for the PendingSave flag, shared across entities when no pooled instance
    /// exists.
    /// </summary>
    static readonly PendingSaveComponent pendingSaveComponent = new PendingSaveComponent();

    /// <summary>
    /// Presence-only flag: reading checks the slot, and writing attaches or detaches it.
    /// </summary>
    public bool isPendingSave {
        get { return HasComponent(GameStateComponentsLookup.PendingSave); }
        set {
            // Writing the current value again does nothing, so repeated true writes do not throw.
            if (value != isPendingSave) {
                var index = GameStateComponentsLookup.PendingSave;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : pendingSaveComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback Player1Cat instance, shared when the pool is empty.
    /// </summary>
    static readonly Player1CatComponent player1CatComponent = new Player1CatComponent();

    /// <summary>
    /// Presence-only flag. Toggling it leaves the Player1CatListener list untouched.
    /// </summary>
    public bool isPlayer1Cat {
        get { return HasComponent(GameStateComponentsLookup.Player1Cat); }
        set {
            if (value != isPlayer1Cat) {
                var index = GameStateComponentsLookup.Player1Cat;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : player1CatComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Player1Cat listener list, in a slot separate from the flag.
    /// </summary>
    public Player1CatListenerComponent player1CatListener { get { return (Player1CatListenerComponent)GetComponent(GameStateComponentsLookup.Player1CatListener); } }
    public bool hasPlayer1CatListener { get { return HasComponent(GameStateComponentsLookup.Player1CatListener); } }

    public void AddPlayer1CatListener(System.Collections.Generic.List<IPlayer1CatListener> newValue) {
        var index = GameStateComponentsLookup.Player1CatListener;
        var component = (Player1CatListenerComponent)CreateComponent(index, typeof(Player1CatListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayer1CatListener(System.Collections.Generic.List<IPlayer1CatListener> newValue) {
        var index = GameStateComponentsLookup.Player1CatListener;
        var component = (Player1CatListenerComponent)CreateComponent(index, typeof(Player1CatListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayer1CatListener() {
        RemoveComponent(GameStateComponentsLookup.Player1CatListener);
    }

    /// <summary>
    /// Appends to the existing list or starts one, then replaces.
    /// </summary>
    public void AddPlayer1CatListener(IPlayer1CatListener value) {
        var listeners = hasPlayer1CatListener
            ? player1CatListener.value
            : new System.Collections.Generic.List<IPlayer1CatListener>();
        listeners.Add(value);
        ReplacePlayer1CatListener(listeners);
    }

    /// <summary>
    /// Throws from the getter when no list is attached. The last removal detaches the slot unless
    /// false is passed.
    /// </summary>
    public void RemovePlayer1CatListener(IPlayer1CatListener value, bool removeComponentWhenEmpty = true) {
        var listeners = player1CatListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePlayer1CatListener();
        } else {
            ReplacePlayer1CatListener(listeners);
        }
    }

    /// <summary>
    /// A third PortalID slot, with its field named value, separate from EntryPortal and ExitPortal.
    /// </summary>
    public PortalIDComponent portalID { get { return (PortalIDComponent)GetComponent(GameStateComponentsLookup.PortalID); } }
    public bool hasPortalID { get { return HasComponent(GameStateComponentsLookup.PortalID); } }

    /// <summary>
    /// Throws if a portal id is already attached.
    /// </summary>
    public void AddPortalID(CatQuest.Data.PortalID newValue) {
        var index = GameStateComponentsLookup.PortalID;
        var component = (PortalIDComponent)CreateComponent(index, typeof(PortalIDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePortalID(CatQuest.Data.PortalID newValue) {
        var index = GameStateComponentsLookup.PortalID;
        var component = (PortalIDComponent)CreateComponent(index, typeof(PortalIDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePortalID() {
        RemoveComponent(GameStateComponentsLookup.PortalID);
    }

    /// <summary>
    /// Dictionary from PortalID to PortalTrigger, held by reference. Each id maps to at most one
    /// trigger, since Dictionary keys are unique.
    /// </summary>
    public PortalIndexComponent portalIndex { get { return (PortalIndexComponent)GetComponent(GameStateComponentsLookup.PortalIndex); } }
    public bool hasPortalIndex { get { return HasComponent(GameStateComponentsLookup.PortalIndex); } }

    /// <summary>
    /// The given dictionary becomes the stored index, so entries added to it later show through
    /// without any replace.
    /// </summary>
    public void AddPortalIndex(System.Collections.Generic.Dictionary<CatQuest.Data.PortalID, PortalTrigger> newValue) {
        var index = GameStateComponentsLookup.PortalIndex;
        var component = (PortalIndexComponent)CreateComponent(index, typeof(PortalIndexComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Installs a new component around the given dictionary. Passing the same dictionary again is
    /// how in-place edits become visible as a change.
    /// </summary>
    public void ReplacePortalIndex(System.Collections.Generic.Dictionary<CatQuest.Data.PortalID, PortalTrigger> newValue) {
        var index = GameStateComponentsLookup.PortalIndex;
        var component = (PortalIndexComponent)CreateComponent(index, typeof(PortalIndexComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePortalIndex() {
        RemoveComponent(GameStateComponentsLookup.PortalIndex);
    }

    /// <summary>
    /// Holds a RoyalArtsFlags value; it is only ever stored as a whole.
    /// </summary>
    public RoyalArtsFlagsComponent royalArtsFlags { get { return (RoyalArtsFlagsComponent)GetComponent(GameStateComponentsLookup.RoyalArtsFlags); } }
    public bool hasRoyalArtsFlags { get { return HasComponent(GameStateComponentsLookup.RoyalArtsFlags); } }

    public void AddRoyalArtsFlags(RoyalArtsFlags newValue) {
        var index = GameStateComponentsLookup.RoyalArtsFlags;
        var component = (RoyalArtsFlagsComponent)CreateComponent(index, typeof(RoyalArtsFlagsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Any change means passing the complete new value.
    /// </summary>
    public void ReplaceRoyalArtsFlags(RoyalArtsFlags newValue) {
        var index = GameStateComponentsLookup.RoyalArtsFlags;
        var component = (RoyalArtsFlagsComponent)CreateComponent(index, typeof(RoyalArtsFlagsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRoyalArtsFlags() {
        RemoveComponent(GameStateComponentsLookup.RoyalArtsFlags);
    }

    /// <summary>
    /// Holds a SavedGame value in its own slot.
    /// </summary>
    public SavedGameComponent savedGame { get { return (SavedGameComponent)GetComponent(GameStateComponentsLookup.SavedGame); } }
    public bool hasSavedGame { get { return HasComponent(GameStateComponentsLookup.SavedGame); } }

    public void AddSavedGame(SavedGame newValue) {
        var index = GameStateComponentsLookup.SavedGame;
        var component = (SavedGameComponent)CreateComponent(index, typeof(SavedGameComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works as add-or-update: it fills the slot when empty and swaps it otherwise.
    /// </summary>
    public void ReplaceSavedGame(SavedGame newValue) {
        var index = GameStateComponentsLookup.SavedGame;
        var component = (SavedGameComponent)CreateComponent(index, typeof(SavedGameComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSavedGame() {
        RemoveComponent(GameStateComponentsLookup.SavedGame);
    }

    /// <summary>
    /// Holds one SpellAttained value. The list form is in the SpellsAttainedList slot, and the
    /// equipped arrays are in EquippedSpells.
    /// </summary>
    public SpellAttainedComponent spellAttained { get { return (SpellAttainedComponent)GetComponent(GameStateComponentsLookup.SpellAttained); } }
    public bool hasSpellAttained { get { return HasComponent(GameStateComponentsLookup.SpellAttained); } }

    /// <summary>
    /// Throws if a SpellAttained is already attached.
    /// </summary>
    public void AddSpellAttained(SpellAttained newValue) {
        var index = GameStateComponentsLookup.SpellAttained;
        var component = (SpellAttainedComponent)CreateComponent(index, typeof(SpellAttainedComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellAttained(SpellAttained newValue) {
        var index = GameStateComponentsLookup.SpellAttained;
        var component = (SpellAttainedComponent)CreateComponent(index, typeof(SpellAttainedComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellAttained() {
        RemoveComponent(GameStateComponentsLookup.SpellAttained);
    }

    /// <summary>
    /// SpellData is stored in a field named data rather than value.
    /// </summary>
    public SpellDataComponent spellData { get { return (SpellDataComponent)GetComponent(GameStateComponentsLookup.SpellData); } }
    public bool hasSpellData { get { return HasComponent(GameStateComponentsLookup.SpellData); } }

    /// <summary>
    /// Throws if spell data is already attached to this entity.
    /// </summary>
    public void AddSpellData(CatQuest.Data.SpellData newData) {
        var index = GameStateComponentsLookup.SpellData;
        var component = (SpellDataComponent)CreateComponent(index, typeof(SpellDataComponent));
        component.data = newData;
        AddComponent(index, component);
    }

    public void ReplaceSpellData(CatQuest.Data.SpellData newData) {
        var index = GameStateComponentsLookup.SpellData;
        var component = (SpellDataComponent)CreateComponent(index, typeof(SpellDataComponent));
        component.data = newData;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellData() {
        RemoveComponent(GameStateComponentsLookup.SpellData);
    }

    /// <summary>
    /// List of SpellAttained held by reference. In-place edits change the stored state without
    /// going through Replace.
    /// </summary>
    public SpellsAttainedListComponent spellsAttainedList { get { return (SpellsAttainedListComponent)GetComponent(GameStateComponentsLookup.SpellsAttainedList); } }
    public bool hasSpellsAttainedList { get { return HasComponent(GameStateComponentsLookup.SpellsAttainedList); } }

    public void AddSpellsAttainedList(System.Collections.Generic.List<SpellAttained> newValue) {
        var index = GameStateComponentsLookup.SpellsAttainedList;
        var component = (SpellsAttainedListComponent)CreateComponent(index, typeof(SpellsAttainedListComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// To record a new spell as a change, add it to the list and pass the list back here. With
    /// three spells stored, adding one and replacing yields a new component wrapping four.
    /// </summary>
    public void ReplaceSpellsAttainedList(System.Collections.Generic.List<SpellAttained> newValue) {
        var index = GameStateComponentsLookup.SpellsAttainedList;
        var component = (SpellsAttainedListComponent)CreateComponent(index, typeof(SpellsAttainedListComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellsAttainedList() {
        RemoveComponent(GameStateComponentsLookup.SpellsAttainedList);
    }

    /// <summary>
    /// Listener list for the SpellsAttainedList slot.
    /// </summary>
    public SpellsAttainedListListenerComponent spellsAttainedListListener { get { return (SpellsAttainedListListenerComponent)GetComponent(GameStateComponentsLookup.SpellsAttainedListListener); } }
    public bool hasSpellsAttainedListListener { get { return HasComponent(GameStateComponentsLookup.SpellsAttainedListListener); } }

    public void AddSpellsAttainedListListener(System.Collections.Generic.List<ISpellsAttainedListListener> newValue) {
        var index = GameStateComponentsLookup.SpellsAttainedListListener;
        var component = (SpellsAttainedListListenerComponent)CreateComponent(index, typeof(SpellsAttainedListListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellsAttainedListListener(System.Collections.Generic.List<ISpellsAttainedListListener> newValue) {
        var index = GameStateComponentsLookup.SpellsAttainedListListener;
        var component = (SpellsAttainedListListenerComponent)CreateComponent(index, typeof(SpellsAttainedListListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellsAttainedListListener() {
        RemoveComponent(GameStateComponentsLookup.SpellsAttainedListListener);
    }

    /// <summary>
    /// Grows the existing list or starts one, then replaces. Duplicates are kept.
    /// </summary>
    public void AddSpellsAttainedListListener(ISpellsAttainedListListener value) {
        var listeners = hasSpellsAttainedListListener
            ? spellsAttainedListListener.value
            : new System.Collections.Generic.List<ISpellsAttainedListListener>();
        listeners.Add(value);
        ReplaceSpellsAttainedListListener(listeners);
    }

    /// <summary>
    /// Throws if no listener slot exists. An emptied list detaches the slot by default.
    /// </summary>
    public void RemoveSpellsAttainedListListener(ISpellsAttainedListListener value, bool removeComponentWhenEmpty = true) {
        var listeners = spellsAttainedListListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveSpellsAttainedListListener();
        } else {
            ReplaceSpellsAttainedListListener(listeners);
        }
    }

    /// <summary>
    /// A listener list separate from SpellsAttainedListListener. Registering a listener in one does
    /// not register it in the other.
    /// </summary>
    public SpellsAttainedListRemovedListenerComponent spellsAttainedListRemovedListener { get { return (SpellsAttainedListRemovedListenerComponent)GetComponent(GameStateComponentsLookup.SpellsAttainedListRemovedListener); } }
    public bool hasSpellsAttainedListRemovedListener { get { return HasComponent(GameStateComponentsLookup.SpellsAttainedListRemovedListener); } }

    public void AddSpellsAttainedListRemovedListener(System.Collections.Generic.List<ISpellsAttainedListRemovedListener> newValue) {
        var index = GameStateComponentsLookup.SpellsAttainedListRemovedListener;
        var component = (SpellsAttainedListRemovedListenerComponent)CreateComponent(index, typeof(SpellsAttainedListRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellsAttainedListRemovedListener(System.Collections.Generic.List<ISpellsAttainedListRemovedListener> newValue) {
        var index = GameStateComponentsLookup.SpellsAttainedListRemovedListener;
        var component = (SpellsAttainedListRemovedListenerComponent)CreateComponent(index, typeof(SpellsAttainedListRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellsAttainedListRemovedListener() {
        RemoveComponent(GameStateComponentsLookup.SpellsAttainedListRemovedListener);
    }

    /// <summary>
    /// Same append-then-replace steps, applied to this separate slot.
    /// </summary>
    public void AddSpellsAttainedListRemovedListener(ISpellsAttainedListRemovedListener value) {
        var listeners = hasSpellsAttainedListRemovedListener
            ? spellsAttainedListRemovedListener.value
            : new System.Collections.Generic.List<ISpellsAttainedListRemovedListener>();
        listeners.Add(value);
        ReplaceSpellsAttainedListRemovedListener(listeners);
    }

    /// <summary>
    /// If the listener is not in the list, nothing is removed, but the component is still replaced
    /// with the unchanged list.
    /// </summary>
    public void RemoveSpellsAttainedListRemovedListener(ISpellsAttainedListRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = spellsAttainedListRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveSpellsAttainedListRemovedListener();
        } else {
            ReplaceSpellsAttainedListRemovedListener(listeners);
        }
    }

    /// <summary>
    /// Integer slot number. Nothing here checks its range against the equipped spell arrays.
    /// </summary>
    public SpellSlotComponent spellSlot { get { return (SpellSlotComponent)GetComponent(GameStateComponentsLookup.SpellSlot); } }
    public bool hasSpellSlot { get { return HasComponent(GameStateComponentsLookup.SpellSlot); } }

    public void AddSpellSlot(int newValue) {
        var index = GameStateComponentsLookup.SpellSlot;
        var component = (SpellSlotComponent)CreateComponent(index, typeof(SpellSlotComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Any int is accepted. The slot is attached if empty and swapped otherwise.
    /// </summary>
    public void ReplaceSpellSlot(int newValue) {
        var index = GameStateComponentsLookup.SpellSlot;
        var component = (SpellSlotComponent)CreateComponent(index, typeof(SpellSlotComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellSlot() {
        RemoveComponent(GameStateComponentsLookup.SpellSlot);
    }
}
