namespace VO
{
    /// <summary>
    /// The input a world grid command carries.
    /// </summary>
    public class Input
    {
    }
}
