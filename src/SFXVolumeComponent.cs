/*
 * Unique audio-context component: at most one entity holds this float volume.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio, Unique]
public sealed class SFXVolumeComponent : IComponent {

    public float value;
}
