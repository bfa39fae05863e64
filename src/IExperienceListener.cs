/// <summary>
/// Callback that receives the game state entity and its experience value.
/// </summary>
public interface IExperienceListener {
    void OnExperience(GameStateEntity entity, int value);
}
