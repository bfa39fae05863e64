/// <summary>
/// A menu part that takes UI input; HandleInput returns true when it used the action.
/// </summary>
public interface IInputHandler
{
    bool HandleInput(int playerId, UIInputActions action);
}
