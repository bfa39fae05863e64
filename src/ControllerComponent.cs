/*
 * Empty flag component in the game context.
 */
using Entitas;

[Game]
public class ControllerComponent : IComponent {
}
