/// <summary>
/// Kinds of scene, told apart by scene name.
/// </summary>
public enum SceneType
{
    None,
    Overworld,
    Cave,
    Ruins,
    Tomb,
    Interior,
    Subscene,
    ZeroDimension,
    Kingsmarker,
}
