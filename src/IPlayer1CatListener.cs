/// <summary>
/// Callback that receives the game state entity the Player1Cat event concerns.
/// </summary>
public interface IPlayer1CatListener {
    void OnPlayer1Cat(GameStateEntity entity);
}
