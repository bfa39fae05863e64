/*
 * Gives quest entities typed access to their components. Flag components are toggled through bool
 * properties that add or remove a component instance. Components that carry values get Add,
 * Replace and Remove methods, each filling an instance from CreateComponent before attaching it.
 * Three components hold lists of listeners. Their single-listener Add and Remove overloads edit
 * the stored list in place and then call Replace, so the entity still reports a component change.
 * Every access uses an index from QuestComponentsLookup.
 */
using CatQuest.Data;

/// <summary>
/// Every member wraps Entitas.Entity's index-based component calls for the Quest context.
/// </summary>
public sealed class QuestEntity : Entitas.Entity {

    /// <summary>
    /// This instance is the fallback when the component pool is empty. Entities can share it
    /// because the flag is only ever checked for presence here.
    /// </summary>
    static readonly FinalQuestCompletedComponent finalQuestCompletedComponent = new FinalQuestCompletedComponent();

    /// <summary>
    /// Reading the flag is a presence check. Setting it adds or removes the component.
    /// </summary>
    public bool isFinalQuestCompleted {
        get { return HasComponent(QuestComponentsLookup.FinalQuestCompleted); }
        set {
            // Setting the flag to its current value does nothing. This keeps AddComponent from
            // seeing a duplicate and RemoveComponent from seeing an absent component, which
            // Entitas rejects, and no change event fires.
            if (value != isFinalQuestCompleted) {
                var index = QuestComponentsLookup.FinalQuestCompleted;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // A pooled instance is reused when one is available, and the shared static
                    // instance is used otherwise, so this setter never allocates.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : finalQuestCompletedComponent;

                    AddComponent(index, component);
                } else {
                    // The equality check above limits this branch to entities that actually have
                    // the flag.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same flag pattern as FinalQuestCompleted, for MainQuest.
    /// </summary>
    static readonly MainQuestComponent mainQuestComponent = new MainQuestComponent();

    public bool isMainQuest {
        get { return HasComponent(QuestComponentsLookup.MainQuest); }
        set {
            if (value != isMainQuest) {
                var index = QuestComponentsLookup.MainQuest;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : mainQuestComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This getter only casts whatever is at the index, so check hasQuestCommand before reading it.
    /// </summary>
    public QuestCommandComponent questCommand { get { return (QuestCommandComponent)GetComponent(QuestComponentsLookup.QuestCommand); } }
    public bool hasQuestCommand { get { return HasComponent(QuestComponentsLookup.QuestCommand); } }

    /// <summary>
    /// CreateComponent can return a reused instance, so value is always written before the
    /// component is attached. AddComponent is for entities without the component; use Replace
    /// otherwise.
    /// </summary>
    public void AddQuestCommand(QuestCommand newValue) {
        var index = QuestComponentsLookup.QuestCommand;
        var component = (QuestCommandComponent)CreateComponent(index, typeof(QuestCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace works whether or not the component is present: it adds the component when absent and
    /// swaps it otherwise.
    /// </summary>
    public void ReplaceQuestCommand(QuestCommand newValue) {
        var index = QuestComponentsLookup.QuestCommand;
        var component = (QuestCommandComponent)CreateComponent(index, typeof(QuestCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Needs the component to be present, as Entitas RemoveComponent does.
    /// </summary>
    public void RemoveQuestCommand() {
        RemoveComponent(QuestComponentsLookup.QuestCommand);
    }

    /// <summary>
    /// Uses the same flag pattern, for QuestCompleted.
    /// </summary>
    static readonly QuestCompletedComponent questCompletedComponent = new QuestCompletedComponent();

    public bool isQuestCompleted {
        get { return HasComponent(QuestComponentsLookup.QuestCompleted); }
        set {
            if (value != isQuestCompleted) {
                var index = QuestComponentsLookup.QuestCompleted;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : questCompletedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The component wraps a list of IQuestCompletedListener callbacks for this entity.
    /// </summary>
    public QuestCompletedListenerComponent questCompletedListener { get { return (QuestCompletedListenerComponent)GetComponent(QuestComponentsLookup.QuestCompletedListener); } }
    public bool hasQuestCompletedListener { get { return HasComponent(QuestComponentsLookup.QuestCompletedListener); } }

    /// <summary>
    /// Stores the list object it is given, not a copy, so later edits to that list also show in the
    /// component.
    /// </summary>
    public void AddQuestCompletedListener(System.Collections.Generic.List<IQuestCompletedListener> newValue) {
        var index = QuestComponentsLookup.QuestCompletedListener;
        var component = (QuestCompletedListenerComponent)CreateComponent(index, typeof(QuestCompletedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestCompletedListener(System.Collections.Generic.List<IQuestCompletedListener> newValue) {
        var index = QuestComponentsLookup.QuestCompletedListener;
        var component = (QuestCompletedListenerComponent)CreateComponent(index, typeof(QuestCompletedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestCompletedListener() {
        RemoveComponent(QuestComponentsLookup.QuestCompletedListener);
    }

    /// <summary>
    /// Appends to the existing list, or to a new one if none exists, then calls Replace so the
    /// change is reported. For example, with two listeners already attached, the same List object
    /// comes back holding three.
    /// </summary>
    public void AddQuestCompletedListener(IQuestCompletedListener value) {
        var listeners = hasQuestCompletedListener
            ? questCompletedListener.value
            : new System.Collections.Generic.List<IQuestCompletedListener>();
        listeners.Add(value);
        ReplaceQuestCompletedListener(listeners);
    }

    /// <summary>
    /// Reads questCompletedListener without a has-check, so the component must be present. When the
    /// last listener goes and removeComponentWhenEmpty is true, the component is dropped. When it
    /// is false, an empty list stays attached.
    /// </summary>
    public void RemoveQuestCompletedListener(IQuestCompletedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = questCompletedListener.value;
        // List.Remove drops only the first equal entry and leaves the list unchanged if the
        // listener is absent. Either way the Replace or Remove below still runs.
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveQuestCompletedListener();
        } else {
            ReplaceQuestCompletedListener(listeners);
        }
    }

    /// <summary>
    /// Holds the QuestController object for this quest, set and swapped like the other value
    /// components.
    /// </summary>
    public QuestControllerComponent questController { get { return (QuestControllerComponent)GetComponent(QuestComponentsLookup.QuestController); } }
    public bool hasQuestController { get { return HasComponent(QuestComponentsLookup.QuestController); } }

    public void AddQuestController(QuestController newValue) {
        var index = QuestComponentsLookup.QuestController;
        var component = (QuestControllerComponent)CreateComponent(index, typeof(QuestControllerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestController(QuestController newValue) {
        var index = QuestComponentsLookup.QuestController;
        var component = (QuestControllerComponent)CreateComponent(index, typeof(QuestControllerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestController() {
        RemoveComponent(QuestComponentsLookup.QuestController);
    }

    /// <summary>
    /// Uses the same flag pattern, for QuestControllerStarted.
    /// </summary>
    static readonly QuestControllerStartedComponent questControllerStartedComponent = new QuestControllerStartedComponent();

    public bool isQuestControllerStarted {
        get { return HasComponent(QuestComponentsLookup.QuestControllerStarted); }
        set {
            if (value != isQuestControllerStarted) {
                var index = QuestComponentsLookup.QuestControllerStarted;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : questControllerStartedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The listener list for QuestControllerStarted, handled like the QuestCompleted listeners
    /// above.
    /// </summary>
    public QuestControllerStartedListenerComponent questControllerStartedListener { get { return (QuestControllerStartedListenerComponent)GetComponent(QuestComponentsLookup.QuestControllerStartedListener); } }
    public bool hasQuestControllerStartedListener { get { return HasComponent(QuestComponentsLookup.QuestControllerStartedListener); } }

    public void AddQuestControllerStartedListener(System.Collections.Generic.List<IQuestControllerStartedListener> newValue) {
        var index = QuestComponentsLookup.QuestControllerStartedListener;
        var component = (QuestControllerStartedListenerComponent)CreateComponent(index, typeof(QuestControllerStartedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestControllerStartedListener(System.Collections.Generic.List<IQuestControllerStartedListener> newValue) {
        var index = QuestComponentsLookup.QuestControllerStartedListener;
        var component = (QuestControllerStartedListenerComponent)CreateComponent(index, typeof(QuestControllerStartedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestControllerStartedListener() {
        RemoveComponent(QuestComponentsLookup.QuestControllerStartedListener);
    }

    /// <summary>
    /// Appends to the existing list or a new one and then calls Replace, so the change is reported.
    /// </summary>
    public void AddQuestControllerStartedListener(IQuestControllerStartedListener value) {
        var listeners = hasQuestControllerStartedListener
            ? questControllerStartedListener.value
            : new System.Collections.Generic.List<IQuestControllerStartedListener>();
        listeners.Add(value);
        ReplaceQuestControllerStartedListener(listeners);
    }

    /// <summary>
    /// Needs the component to be present. When the list becomes empty, removeComponentWhenEmpty
    /// decides whether the component is removed or kept with the empty list.
    /// </summary>
    public void RemoveQuestControllerStartedListener(IQuestControllerStartedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = questControllerStartedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveQuestControllerStartedListener();
        } else {
            ReplaceQuestControllerStartedListener(listeners);
        }
    }

    /// <summary>
    /// A separate listener list, at its own index, for QuestControllerStartedRemoved.
    /// </summary>
    public QuestControllerStartedRemovedListenerComponent questControllerStartedRemovedListener { get { return (QuestControllerStartedRemovedListenerComponent)GetComponent(QuestComponentsLookup.QuestControllerStartedRemovedListener); } }
    public bool hasQuestControllerStartedRemovedListener { get { return HasComponent(QuestComponentsLookup.QuestControllerStartedRemovedListener); } }

    public void AddQuestControllerStartedRemovedListener(System.Collections.Generic.List<IQuestControllerStartedRemovedListener> newValue) {
        var index = QuestComponentsLookup.QuestControllerStartedRemovedListener;
        var component = (QuestControllerStartedRemovedListenerComponent)CreateComponent(index, typeof(QuestControllerStartedRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestControllerStartedRemovedListener(System.Collections.Generic.List<IQuestControllerStartedRemovedListener> newValue) {
        var index = QuestComponentsLookup.QuestControllerStartedRemovedListener;
        var component = (QuestControllerStartedRemovedListenerComponent)CreateComponent(index, typeof(QuestControllerStartedRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestControllerStartedRemovedListener() {
        RemoveComponent(QuestComponentsLookup.QuestControllerStartedRemovedListener);
    }

    /// <summary>
    /// Uses the same append-then-Replace steps as the other listener lists.
    /// </summary>
    public void AddQuestControllerStartedRemovedListener(IQuestControllerStartedRemovedListener value) {
        var listeners = hasQuestControllerStartedRemovedListener
            ? questControllerStartedRemovedListener.value
            : new System.Collections.Generic.List<IQuestControllerStartedRemovedListener>();
        listeners.Add(value);
        ReplaceQuestControllerStartedRemovedListener(listeners);
    }

    /// <summary>
    /// Needs the component to be present. An empty list leads to removal only when
    /// removeComponentWhenEmpty is true.
    /// </summary>
    public void RemoveQuestControllerStartedRemovedListener(IQuestControllerStartedRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = questControllerStartedRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveQuestControllerStartedRemovedListener();
        } else {
            ReplaceQuestControllerStartedRemovedListener(listeners);
        }
    }

    /// <summary>
    /// Holds the entity's own QuestID in the field named value.
    /// </summary>
    public QuestIDComponent questID { get { return (QuestIDComponent)GetComponent(QuestComponentsLookup.QuestID); } }
    public bool hasQuestID { get { return HasComponent(QuestComponentsLookup.QuestID); } }

    public void AddQuestID(QuestID newValue) {
        var index = QuestComponentsLookup.QuestID;
        var component = (QuestIDComponent)CreateComponent(index, typeof(QuestIDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestID(QuestID newValue) {
        var index = QuestComponentsLookup.QuestID;
        var component = (QuestIDComponent)CreateComponent(index, typeof(QuestIDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestID() {
        RemoveComponent(QuestComponentsLookup.QuestID);
    }

    /// <summary>
    /// The parent's id is kept in a field named questID rather than value, which is why the
    /// parameter is named newQuestID.
    /// </summary>
    public QuestParentComponent questParent { get { return (QuestParentComponent)GetComponent(QuestComponentsLookup.QuestParent); } }
    public bool hasQuestParent { get { return HasComponent(QuestComponentsLookup.QuestParent); } }

    public void AddQuestParent(CatQuest.Data.QuestID newQuestID) {
        var index = QuestComponentsLookup.QuestParent;
        var component = (QuestParentComponent)CreateComponent(index, typeof(QuestParentComponent));
        component.questID = newQuestID;
        AddComponent(index, component);
    }

    public void ReplaceQuestParent(CatQuest.Data.QuestID newQuestID) {
        var index = QuestComponentsLookup.QuestParent;
        var component = (QuestParentComponent)CreateComponent(index, typeof(QuestParentComponent));
        component.questID = newQuestID;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestParent() {
        RemoveComponent(QuestComponentsLookup.QuestParent);
    }

    /// <summary>
    /// Uses the same flag pattern, for QuestStarted.
    /// </summary>
    static readonly QuestStartedComponent questStartedComponent = new QuestStartedComponent();

    public bool isQuestStarted {
        get { return HasComponent(QuestComponentsLookup.QuestStarted); }
        set {
            if (value != isQuestStarted) {
                var index = QuestComponentsLookup.QuestStarted;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : questStartedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds a current state string plus a history list. Both Add and Replace store the list object
    /// as given.
    /// </summary>
    public QuestStateComponent questState { get { return (QuestStateComponent)GetComponent(QuestComponentsLookup.QuestState); } }
    public bool hasQuestState { get { return HasComponent(QuestComponentsLookup.QuestState); } }

    /// <summary>
    /// Both fields are written on every call because CreateComponent can hand back a reused
    /// instance.
    /// </summary>
    public void AddQuestState(string newCurrent, System.Collections.Generic.List<string> newHistory) {
        var index = QuestComponentsLookup.QuestState;
        var component = (QuestStateComponent)CreateComponent(index, typeof(QuestStateComponent));
        component.current = newCurrent;
        component.history = newHistory;
        AddComponent(index, component);
    }

    public void ReplaceQuestState(string newCurrent, System.Collections.Generic.List<string> newHistory) {
        var index = QuestComponentsLookup.QuestState;
        var component = (QuestStateComponent)CreateComponent(index, typeof(QuestStateComponent));
        component.current = newCurrent;
        component.history = newHistory;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestState() {
        RemoveComponent(QuestComponentsLookup.QuestState);
    }

    public QuestUnitComponent questUnit { get { return (QuestUnitComponent)GetComponent(QuestComponentsLookup.QuestUnit); } }
    public bool hasQuestUnit { get { return HasComponent(QuestComponentsLookup.QuestUnit); } }

    /// <summary>
    /// Ties a quest id and an FSM variable name to a GameEntity from the Game context. The entity
    /// reference is stored as given.
    /// </summary>
    public void AddQuestUnit(CatQuest.Data.QuestID newQuestID, string newFsmVariableName, GameEntity newEntity) {
        var index = QuestComponentsLookup.QuestUnit;
        var component = (QuestUnitComponent)CreateComponent(index, typeof(QuestUnitComponent));
        component.questID = newQuestID;
        component.fsmVariableName = newFsmVariableName;
        component.entity = newEntity;
        AddComponent(index, component);
    }

    public void ReplaceQuestUnit(CatQuest.Data.QuestID newQuestID, string newFsmVariableName, GameEntity newEntity) {
        var index = QuestComponentsLookup.QuestUnit;
        var component = (QuestUnitComponent)CreateComponent(index, typeof(QuestUnitComponent));
        component.questID = newQuestID;
        component.fsmVariableName = newFsmVariableName;
        component.entity = newEntity;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestUnit() {
        RemoveComponent(QuestComponentsLookup.QuestUnit);
    }

    /// <summary>
    /// Uses the same flag pattern, for SideQuest.
    /// </summary>
    static readonly SideQuestComponent sideQuestComponent = new SideQuestComponent();

    public bool isSideQuest {
        get { return HasComponent(QuestComponentsLookup.SideQuest); }
        set {
            if (value != isSideQuest) {
                var index = QuestComponentsLookup.SideQuest;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : sideQuestComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same flag pattern, for SubQuest, the last component on this entity.
    /// </summary>
    static readonly SubQuestComponent subQuestComponent = new SubQuestComponent();

    public bool isSubQuest {
        get { return HasComponent(QuestComponentsLookup.SubQuest); }
        set {
            if (value != isSubQuest) {
                var index = QuestComponentsLookup.SubQuest;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : subQuestComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
