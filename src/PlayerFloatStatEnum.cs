/// <summary>
/// Fractional player stats a PlayMaker action can read.
/// </summary>
public enum PlayerFloatStatEnum
{
    AttackRange,
    AttackSpeed,
    ChargeRange,
    MoveSpeed,
}
