/// <summary>
/// The input service slot of Services; input itself goes through the Input context and Rewired,
/// so nothing is asked of it.
/// </summary>
public class InputService
{
}
