/*
 * Carries the unit flags to apply and the game entity they target.
 */
using Entitas;

[Game]
public class SetUnitFlagsComponent : IComponent
{
    public UnitFlags flags;
    public GameEntity target;
}
