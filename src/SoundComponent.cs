/*
 * Audio-context component holding a reference to a SoundData asset.
 */
using CatQuest.Data;
using Entitas;

[Audio]
public sealed class SoundComponent : IComponent {
    public SoundData data;
}
