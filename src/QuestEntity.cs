using CatQuest.Data;

public sealed class QuestEntity : Entitas.Entity {

    static readonly SubQuestComponent subQuestComponent = new SubQuestComponent();

    public bool isSubQuest {
        get { return HasComponent(QuestComponentsLookup.FinalQuestCompleted); }
        set {
            if (value != isSubQuest) {
                var index = QuestComponentsLookup.FinalQuestCompleted;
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

    static readonly FinalQuestCompletedComponent finalQuestCompletedComponent = new FinalQuestCompletedComponent();

    public bool isFinalQuestCompleted {
        get { return HasComponent(QuestComponentsLookup.MainQuest); }
        set {
            if (value != isFinalQuestCompleted) {
                var index = QuestComponentsLookup.MainQuest;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : finalQuestCompletedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly MainQuestComponent mainQuestComponent = new MainQuestComponent();

    public bool isMainQuest {
        get { return HasComponent(QuestComponentsLookup.QuestCommand); }
        set {
            if (value != isMainQuest) {
                var index = QuestComponentsLookup.QuestCommand;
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

    public QuestCommandComponent questCompleted { get { return (QuestCommandComponent)GetComponent(QuestComponentsLookup.QuestCompleted); } }
    public bool hasQuestCompleted { get { return HasComponent(QuestComponentsLookup.QuestCompleted); } }

    public void AddQuestCompleted(QuestCommand newValue) {
        var index = QuestComponentsLookup.QuestCompleted;
        var component = (QuestCommandComponent)CreateComponent(index, typeof(QuestCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestCompleted(QuestCommand newValue) {
        var index = QuestComponentsLookup.QuestCompleted;
        var component = (QuestCommandComponent)CreateComponent(index, typeof(QuestCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestCompleted() {
        RemoveComponent(QuestComponentsLookup.QuestCompleted);
    }

    static readonly QuestCompletedComponent questCompletedComponent = new QuestCompletedComponent();

    public bool isQuestCompleted {
        get { return HasComponent(QuestComponentsLookup.QuestCompletedListener); }
        set {
            if (value != isQuestCompleted) {
                var index = QuestComponentsLookup.QuestCompletedListener;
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

    public QuestCompletedListenerComponent questController { get { return (QuestCompletedListenerComponent)GetComponent(QuestComponentsLookup.QuestController); } }
    public bool hasQuestController { get { return HasComponent(QuestComponentsLookup.QuestController); } }

    public void AddQuestController(System.Collections.Generic.List<IQuestCompletedListener> newValue) {
        var index = QuestComponentsLookup.QuestController;
        var component = (QuestCompletedListenerComponent)CreateComponent(index, typeof(QuestCompletedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestController(System.Collections.Generic.List<IQuestCompletedListener> newValue) {
        var index = QuestComponentsLookup.QuestController;
        var component = (QuestCompletedListenerComponent)CreateComponent(index, typeof(QuestCompletedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestController() {
        RemoveComponent(QuestComponentsLookup.QuestController);
    }

    public void AddQuestController(IQuestCompletedListener value) {
        var listeners = hasQuestController
            ? questController.value
            : new System.Collections.Generic.List<IQuestCompletedListener>();
        listeners.Add(value);
        ReplaceQuestController(listeners);
    }

    public void RemoveQuestController(IQuestCompletedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = questController.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveQuestController();
        } else {
            ReplaceQuestController(listeners);
        }
    }

    public QuestControllerComponent questControllerStarted { get { return (QuestControllerComponent)GetComponent(QuestComponentsLookup.QuestControllerStarted); } }
    public bool hasQuestControllerStarted { get { return HasComponent(QuestComponentsLookup.QuestControllerStarted); } }

    public void AddQuestControllerStarted(QuestController newValue) {
        var index = QuestComponentsLookup.QuestControllerStarted;
        var component = (QuestControllerComponent)CreateComponent(index, typeof(QuestControllerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestControllerStarted(QuestController newValue) {
        var index = QuestComponentsLookup.QuestControllerStarted;
        var component = (QuestControllerComponent)CreateComponent(index, typeof(QuestControllerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestControllerStarted() {
        RemoveComponent(QuestComponentsLookup.QuestControllerStarted);
    }

    static readonly QuestControllerStartedComponent questControllerStartedComponent = new QuestControllerStartedComponent();

    public bool isQuestControllerStarted {
        get { return HasComponent(QuestComponentsLookup.QuestControllerStartedListener); }
        set {
            if (value != isQuestControllerStarted) {
                var index = QuestComponentsLookup.QuestControllerStartedListener;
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

    public QuestControllerStartedListenerComponent questControllerStartedRemovedListener { get { return (QuestControllerStartedListenerComponent)GetComponent(QuestComponentsLookup.QuestControllerStartedRemovedListener); } }
    public bool hasQuestControllerStartedRemovedListener { get { return HasComponent(QuestComponentsLookup.QuestControllerStartedRemovedListener); } }

    public void AddQuestControllerStartedRemovedListener(System.Collections.Generic.List<IQuestControllerStartedListener> newValue) {
        var index = QuestComponentsLookup.QuestControllerStartedRemovedListener;
        var component = (QuestControllerStartedListenerComponent)CreateComponent(index, typeof(QuestControllerStartedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestControllerStartedRemovedListener(System.Collections.Generic.List<IQuestControllerStartedListener> newValue) {
        var index = QuestComponentsLookup.QuestControllerStartedRemovedListener;
        var component = (QuestControllerStartedListenerComponent)CreateComponent(index, typeof(QuestControllerStartedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestControllerStartedRemovedListener() {
        RemoveComponent(QuestComponentsLookup.QuestControllerStartedRemovedListener);
    }

    public void AddQuestControllerStartedRemovedListener(IQuestControllerStartedListener value) {
        var listeners = hasQuestControllerStartedRemovedListener
            ? questControllerStartedRemovedListener.value
            : new System.Collections.Generic.List<IQuestControllerStartedListener>();
        listeners.Add(value);
        ReplaceQuestControllerStartedRemovedListener(listeners);
    }

    public void RemoveQuestControllerStartedRemovedListener(IQuestControllerStartedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = questControllerStartedRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveQuestControllerStartedRemovedListener();
        } else {
            ReplaceQuestControllerStartedRemovedListener(listeners);
        }
    }

    public QuestControllerStartedRemovedListenerComponent questID { get { return (QuestControllerStartedRemovedListenerComponent)GetComponent(QuestComponentsLookup.QuestID); } }
    public bool hasQuestID { get { return HasComponent(QuestComponentsLookup.QuestID); } }

    public void AddQuestID(System.Collections.Generic.List<IQuestControllerStartedRemovedListener> newValue) {
        var index = QuestComponentsLookup.QuestID;
        var component = (QuestControllerStartedRemovedListenerComponent)CreateComponent(index, typeof(QuestControllerStartedRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestID(System.Collections.Generic.List<IQuestControllerStartedRemovedListener> newValue) {
        var index = QuestComponentsLookup.QuestID;
        var component = (QuestControllerStartedRemovedListenerComponent)CreateComponent(index, typeof(QuestControllerStartedRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestID() {
        RemoveComponent(QuestComponentsLookup.QuestID);
    }

    public void AddQuestID(IQuestControllerStartedRemovedListener value) {
        var listeners = hasQuestID
            ? questID.value
            : new System.Collections.Generic.List<IQuestControllerStartedRemovedListener>();
        listeners.Add(value);
        ReplaceQuestID(listeners);
    }

    public void RemoveQuestID(IQuestControllerStartedRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = questID.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveQuestID();
        } else {
            ReplaceQuestID(listeners);
        }
    }

    public QuestIDComponent questParent { get { return (QuestIDComponent)GetComponent(QuestComponentsLookup.QuestParent); } }
    public bool hasQuestParent { get { return HasComponent(QuestComponentsLookup.QuestParent); } }

    public void AddQuestParent(QuestID newValue) {
        var index = QuestComponentsLookup.QuestParent;
        var component = (QuestIDComponent)CreateComponent(index, typeof(QuestIDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestParent(QuestID newValue) {
        var index = QuestComponentsLookup.QuestParent;
        var component = (QuestIDComponent)CreateComponent(index, typeof(QuestIDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestParent() {
        RemoveComponent(QuestComponentsLookup.QuestParent);
    }

    public QuestParentComponent questStarted { get { return (QuestParentComponent)GetComponent(QuestComponentsLookup.QuestStarted); } }
    public bool hasQuestStarted { get { return HasComponent(QuestComponentsLookup.QuestStarted); } }

    public void AddQuestStarted(CatQuest.Data.QuestID newQuestID) {
        var index = QuestComponentsLookup.QuestStarted;
        var component = (QuestParentComponent)CreateComponent(index, typeof(QuestParentComponent));
        component.questID = newQuestID;
        AddComponent(index, component);
    }

    public void ReplaceQuestStarted(CatQuest.Data.QuestID newQuestID) {
        var index = QuestComponentsLookup.QuestStarted;
        var component = (QuestParentComponent)CreateComponent(index, typeof(QuestParentComponent));
        component.questID = newQuestID;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestStarted() {
        RemoveComponent(QuestComponentsLookup.QuestStarted);
    }

    static readonly QuestStartedComponent questStartedComponent = new QuestStartedComponent();

    public bool isQuestStarted {
        get { return HasComponent(QuestComponentsLookup.QuestState); }
        set {
            if (value != isQuestStarted) {
                var index = QuestComponentsLookup.QuestState;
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

    public QuestStateComponent questUnit { get { return (QuestStateComponent)GetComponent(QuestComponentsLookup.QuestUnit); } }
    public bool hasQuestUnit { get { return HasComponent(QuestComponentsLookup.QuestUnit); } }

    public void AddQuestUnit(string newCurrent, System.Collections.Generic.List<string> newHistory) {
        var index = QuestComponentsLookup.QuestUnit;
        var component = (QuestStateComponent)CreateComponent(index, typeof(QuestStateComponent));
        component.current = newCurrent;
        component.history = newHistory;
        AddComponent(index, component);
    }

    public void ReplaceQuestUnit(string newCurrent, System.Collections.Generic.List<string> newHistory) {
        var index = QuestComponentsLookup.QuestUnit;
        var component = (QuestStateComponent)CreateComponent(index, typeof(QuestStateComponent));
        component.current = newCurrent;
        component.history = newHistory;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestUnit() {
        RemoveComponent(QuestComponentsLookup.QuestUnit);
    }

    public QuestUnitComponent sideQuest { get { return (QuestUnitComponent)GetComponent(QuestComponentsLookup.SideQuest); } }
    public bool hasSideQuest { get { return HasComponent(QuestComponentsLookup.SideQuest); } }

    public void AddSideQuest(CatQuest.Data.QuestID newQuestID, string newFsmVariableName, GameEntity newEntity) {
        var index = QuestComponentsLookup.SideQuest;
        var component = (QuestUnitComponent)CreateComponent(index, typeof(QuestUnitComponent));
        component.questID = newQuestID;
        component.fsmVariableName = newFsmVariableName;
        component.entity = newEntity;
        AddComponent(index, component);
    }

    public void ReplaceSideQuest(CatQuest.Data.QuestID newQuestID, string newFsmVariableName, GameEntity newEntity) {
        var index = QuestComponentsLookup.SideQuest;
        var component = (QuestUnitComponent)CreateComponent(index, typeof(QuestUnitComponent));
        component.questID = newQuestID;
        component.fsmVariableName = newFsmVariableName;
        component.entity = newEntity;
        ReplaceComponent(index, component);
    }

    public void RemoveSideQuest() {
        RemoveComponent(QuestComponentsLookup.SideQuest);
    }

    static readonly SideQuestComponent sideQuestComponent = new SideQuestComponent();

    public bool isSideQuest {
        get { return HasComponent(QuestComponentsLookup.SubQuest); }
        set {
            if (value != isSideQuest) {
                var index = QuestComponentsLookup.SubQuest;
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
}
