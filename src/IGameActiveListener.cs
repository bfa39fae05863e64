/// <summary>
/// Callback that receives the game entity the Active event concerns.
/// </summary>
public interface IGameActiveListener {
    void OnActive(GameEntity entity);
}
