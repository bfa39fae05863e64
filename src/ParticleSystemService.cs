using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

/// <summary>
/// Plays particle presets. Each entry ties a ParticleSystemKey to the GameObject that holds its
/// particle systems, which play while that object is active. Playing a preset switches on the
/// entries whose keys it lists and switches off the others.
/// </summary>
public class ParticleSystemService : MonoBehaviour, IParticleSystemService
{
    [System.Serializable]
    public class Entry
    {
        public ParticleSystemKey key;
        public GameObject particleSystems;
    }

    public List<Entry> entries = new List<Entry>();

    public void Play(ParticleSystemPreset preset)
    {
        foreach (var entry in entries)
        {
            bool inPreset = System.Array.IndexOf(preset.keys, entry.key) >= 0;

            // With clear, listed systems that are already playing start over, dropping their
            // particles.
            if (inPreset && preset.clear)
            {
                entry.particleSystems.SetActive(false);
            }

            entry.particleSystems.SetActive(inPreset);
        }
    }
}
