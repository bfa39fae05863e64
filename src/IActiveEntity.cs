/// <summary>
/// Entity with a readable and settable isActive flag.
/// </summary>
public interface IActiveEntity : Entitas.IEntity {

    bool isActive { get; set; }
}
