/*
 * Data-less flag component registered in the audio context.
 */
using Entitas;

[Audio]
public sealed class AmbientComponent : IComponent {
}
