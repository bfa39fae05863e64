/// <summary>
/// Achievements the game reports.
/// </summary>
public enum AchievementID
{
    Kinghood,
    DungeonMaster,
    FurriendOfThePeople,
    PawsTogether,
    ArcanePaws,
    FashionistaTails,
    TheLupusEmpire,
    CatventureBegins,
    RoyalFur,
}
