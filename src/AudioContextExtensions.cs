/*
 * Creates audio entities in an AudioContext so that other code can request sounds without handling
 * playback itself. Each helper creates one fresh entity, sets flags that mark its category (BGM,
 * SFX or ambient), and attaches the sound plus any priority, position or timing data. Stop
 * requests are also plain entities, marked as stop commands and carrying a null sound.
 */
using CatQuest.Data;
using UnityEngine;

//Extensions to create and manage specific audio entities
public static class AudioContextExtensions
{
    /// <summary>
    /// Every call adds a new BGM entity rather than changing an existing one, and priority defaults
    /// to 0.
    /// </summary>
    public static void CreateBGM(this AudioContext context, SoundData sound, int priority = 0)
    {
        var e = context.CreateEntity();
        e.isBGM = true;
        e.AddPriority(priority);
        e.AddSound(sound);
    }
    
    public static void CreateSFX(this AudioContext context, SoundData sound)
    {
        var e = context.CreateEntity();
        e.isSFX = true;
        e.AddSound(sound);
    }
    
    /// <summary>
    /// Same as CreateSFX, but the entity also carries a world position.
    /// </summary>
    public static void CreatePositionalSFX(this AudioContext context, SoundData sound, Vector3 position)
    {
        var e = context.CreateEntity();
        e.AddPosition(position);
        e.isSFX = true;
        e.AddSound(sound);
    }
    
    /// <summary>
    /// This is the only helper that returns its entity, so the caller keeps a handle to the loop
    /// after creating it.
    /// </summary>
    public static AudioEntity CreateSFXLoop(this AudioContext context, SoundData sound, float duration, float fade)
    {
        var e = context.CreateEntity();
        e.isSFX = true;
        e.isLoop = true;
        
        e.AddDuration(duration);
        e.AddFadeDuration(fade);
        e.AddSound(sound);
        return e;
    }
    
    /// <summary>
    /// Marks a BGM stop request and carries its fade time, 0.5 seconds by default. The Sound
    /// component is still added, with a null value, so stop entities have the same components as
    /// play requests.
    /// </summary>
    public static void StopBGM(this AudioContext context, float fadeDuration = 0.5f)
    {
        var e = context.CreateEntity();
        e.isBGM = true;
        e.isStopCommand = true;
        e.AddFadeDuration(fadeDuration);
        
        e.AddSound(null);
    }
    
    public static void CreateAmbient(this AudioContext context, SoundData sound, int priority=0)
    {
        var e = context.CreateEntity();
        e.isAmbient = true;
        e.AddPriority(priority);
        e.AddSound(sound);
    }
    
    /// <summary>
    /// The ambient counterpart of StopBGM, with the same 0.5 second default fade and the same null
    /// Sound.
    /// </summary>
    public static void StopAmbient(this AudioContext context ,float fadeDuration = 0.5f)
    {
        var e = context.CreateEntity();
        e.isAmbient = true;
        e.isStopCommand = true;
        e.AddFadeDuration(fadeDuration);
        
        e.AddSound(null);
    }
}
