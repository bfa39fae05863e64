/*
 * Audio-context component holding a single float duration value.
 */
using Entitas;

[Audio]
public sealed class DurationComponent : IComponent {
    public float value;
}
