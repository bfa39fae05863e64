/// <summary>
/// Marks an object whose sprites can be tinted.
/// </summary>
public interface ITintable
{
}
