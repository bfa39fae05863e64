/*
 * Input-context component carrying the integer id of a player.
 */
using Entitas;

[Input]
public sealed class InputPlayerIdComponent : IComponent {
    public int value;
}
