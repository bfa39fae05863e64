/// <summary>
/// Achievements the game reports.
/// </summary>
public enum AchievementID
{
    CatventureBegins,
    Kinghood,
    DungeonMaster,
    FurriendOfThePeople,
    PawsTogether,
    ArcanePaws,
    FashionistaTails,
    TheLupusEmpire,
    RoyalFur,
}
