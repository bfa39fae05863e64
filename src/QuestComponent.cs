using Entitas.CodeGeneration.Attributes;

[Quest]
public class QuestParentComponent : Entitas.IComponent {
    [EntityIndex]
    public CatQuest.Data.QuestID questID;
}

/// <summary>
/// current is the active state name; history holds earlier states, oldest first.
/// </summary>
[Quest]
public class QuestStateComponent : Entitas.IComponent {
    public string current;
    public System.Collections.Generic.List<string> history;
}

[Quest]
[Event(EventTarget.Self)]
[Event(EventTarget.Self, EventType.Removed)]
public class QuestControllerStartedComponent : Entitas.IComponent {

}

/// <summary>
/// fsmVariableName is the primary index, so it must be unique across all quest units.
/// </summary>
[Quest]
public class QuestUnitComponent : Entitas.IComponent {
    [EntityIndex]
    public CatQuest.Data.QuestID questID;

    // this represent the unit
    [PrimaryEntityIndex]
    public string fsmVariableName;
    public GameEntity entity;
}

[Quest]
public class QuestStartedComponent : Entitas.IComponent {

}

[Quest]
public class SubQuestComponent : Entitas.IComponent { // this is a bridge between parent and child

}

[Quest]
public class SideQuestComponent : Entitas.IComponent { // this is a bridge between parent and child

}
