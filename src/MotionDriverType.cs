/// <summary>
/// What moves a projectile during a motion phase.
/// </summary>
public enum MotionDriverType
{
    Throw,
    Guidance,
}
