namespace VO
{
    /// <summary>
    /// The grid state a push command changes to.
    /// </summary>
    public class StateChange
    {
    }
}
