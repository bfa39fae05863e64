/// <summary>
/// Animator states a PlayMaker action can set on a humanoid unit.
/// </summary>
public enum HumanoidAnimatorStateEnum
{
    Idle,
    Hit,
    Die,
    Wake,
}
