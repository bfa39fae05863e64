/// <summary>
/// Entity with a settable markedForCleanup flag, readable through IMultiCleanupEntity too.
/// </summary>
public interface ICleanupEntity : Entitas.IEntity {

    bool markedForCleanup { get; set; }
}
