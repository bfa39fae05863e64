/// <summary>
/// Flag component that marks a projectile; the view and destroy systems select entities by it.
/// </summary>
[Game]
public class Projectile : Entitas.IComponent
{
}
