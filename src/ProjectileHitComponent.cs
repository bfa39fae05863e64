/// <summary>
/// Data-less flag component in the Combat context.
/// </summary>
[Combat]
public sealed class ProjectileHitComponent : Entitas.IComponent { }
