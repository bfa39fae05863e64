/*
 * Framework-context command component carrying one particle system preset to play.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;

[Framework]
public class PlayParticleSystemPresetCommandComponent : IComponent
{
    public ParticleSystemPreset preset;
}
