/// <summary>
/// Callback that receives an input entity and its InputState value.
/// </summary>
public interface IInputStateListener {
    void OnInputState(InputEntity entity, InputState value);
}
