/*
 * Game-context command component carrying a float duration.
 */
using Entitas;

[Game]
public class DespawnCommandComponent : IComponent {
    public float duration;
}
