/// <summary>
/// Marks a view that takes UI input.
/// </summary>
public interface IUIInputInterface
{
}
