/// <summary>
/// Gives each Quest component a fixed integer index, and two parallel arrays hold its name and type
/// at that same index. The constants run from 0 to 15 with no gaps and in alphabetical order.
/// </summary>
public static class QuestComponentsLookup {

    public const int FinalQuestCompleted = 0;
    public const int MainQuest = 1;
    public const int QuestCommand = 2;
    public const int QuestCompleted = 3;
    public const int QuestCompletedListener = 4;
    public const int QuestController = 5;
    public const int QuestControllerStarted = 6;
    public const int QuestControllerStartedListener = 7;
    public const int QuestControllerStartedRemovedListener = 8;
    public const int QuestID = 9;
    public const int QuestParent = 10;
    public const int QuestStarted = 11;
    public const int QuestState = 12;
    public const int QuestUnit = 13;
    public const int SideQuest = 14;
    public const int SubQuest = 15;

    /// <summary>
    /// Equals the count of indices above and the length of both arrays. A new component needs a
    /// constant, a name and a type at the same position, and this value raised by one.
    /// </summary>
    public const int TotalComponents = 16;

    /// <summary>
    /// Indexed by the constants above, so componentNames[QuestID] is "QuestID" at index 9.
    /// </summary>
    public static readonly string[] componentNames = {
        "FinalQuestCompleted",
        "MainQuest",
        "QuestCommand",
        "QuestCompleted",
        "QuestCompletedListener",
        "QuestController",
        "QuestControllerStarted",
        "QuestControllerStartedListener",
        "QuestControllerStartedRemovedListener",
        "QuestID",
        "QuestParent",
        "QuestStarted",
        "QuestState",
        "QuestUnit",
        "SideQuest",
        "SubQuest"
    };

    /// <summary>
    /// Same order as componentNames, so componentTypes[12] is QuestStateComponent, matching
    /// QuestState = 12.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(FinalQuestCompletedComponent),
        typeof(MainQuestComponent),
        typeof(QuestCommandComponent),
        typeof(QuestCompletedComponent),
        typeof(QuestCompletedListenerComponent),
        typeof(QuestControllerComponent),
        typeof(QuestControllerStartedComponent),
        typeof(QuestControllerStartedListenerComponent),
        typeof(QuestControllerStartedRemovedListenerComponent),
        typeof(QuestIDComponent),
        typeof(QuestParentComponent),
        typeof(QuestStartedComponent),
        typeof(QuestStateComponent),
        typeof(QuestUnitComponent),
        typeof(SideQuestComponent),
        typeof(SubQuestComponent)
    };
}
