/*
 * Audio-context component holding a single float fade duration.
 */
using Entitas;

[Audio]
public sealed class FadeDurationComponent : IComponent {
    public float value;
}
