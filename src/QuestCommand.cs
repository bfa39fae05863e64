/// <summary>
/// Commands for a quest.
/// </summary>
public enum QuestCommand
{
    Start,
    Abandon,
    Complete,
}
