/// <summary>
/// Royal arts the players have learned; All holds every art.
/// </summary>
[System.Flags]
public enum RoyalArtsFlags
{
    None = 0,
    RoyalSmash = 1 << 0,
    RollAttack = 1 << 1,
    WaterWalk = 1 << 2,
    All = RoyalSmash | RollAttack | WaterWalk,
}
