using CatQuest.Data;

/// <summary>
/// Plays particle system presets.
/// </summary>
public interface IParticleSystemService
{
    void Play(ParticleSystemPreset preset);
}
