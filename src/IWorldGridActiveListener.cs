/// <summary>
/// Callback that receives the world grid entity the Active event concerns.
/// </summary>
public interface IWorldGridActiveListener {
    void OnActive(WorldGridEntity entity);
}
