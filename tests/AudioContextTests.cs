using Entitas;
using Xunit;

/// <summary>
/// The unique rule of the generated audio context, as the settings menu and Bootstrap use it
/// (Contexts.sharedInstance.audio.ReplaceBGMVolume): one entity holds the BGM volume.
/// </summary>
public class AudioContextTests
{
    [Fact]
    public void ReplaceBGMVolumeCreatesThenUpdatesTheOneEntityAndSetTwiceIsAnError()
    {
        var audio = new Contexts().audio;

        audio.ReplaceBGMVolume(0.5f);
        var entity = audio.bGMVolumeEntity;
        audio.ReplaceBGMVolume(0.8f);

        Assert.Same(entity, audio.bGMVolumeEntity);
        Assert.Equal(0.8f, audio.bGMVolume.value);
        Assert.Throws<EntitasException>(() => audio.SetBGMVolume(0.3f));
        Assert.Single(audio.GetEntities(AudioMatcher.BGMVolume));
    }
}
