/// <summary>
/// The icon a world meta icon shows.
/// </summary>
public enum MetaIconType
{
    New,
    InProgress,
    BookKeeper,
    MainQuest,
    SideQuest,
    MainQuestAvailable,
    SideQuestAvailable,
}
