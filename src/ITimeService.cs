/// <summary>
/// Game time, read once per frame by Execute so every reader sees the same values.
/// </summary>
public interface ITimeService
{
    float time { get; }
    float deltaTime { get; }
    float fixedDeltaTime { get; }
    void Initialize();
    void Execute();
}
