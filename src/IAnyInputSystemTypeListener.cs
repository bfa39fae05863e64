/// <summary>
/// Callback that receives an input entity and its InputSystemType value.
/// </summary>
public interface IAnyInputSystemTypeListener {
    void OnAnyInputSystemType(InputEntity entity, InputSystemType value);
}
