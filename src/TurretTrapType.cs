/// <summary>
/// The look of a turret trap.
/// </summary>
public enum TurretTrapType
{
    Ruins,
}
