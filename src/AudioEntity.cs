/*
 * Gives an Entitas entity typed access to audio components, each addressed by an index from
 * AudioComponentsLookup. Marker-style components (ambient, BGM, loop, SFX, stop command, suppress
 * BGM) are switched on and off through bool properties. Turning one on takes a pooled instance or
 * falls back to one static instance. Data components use Add, Replace and Remove methods, which
 * fill a component from CreateComponent before attaching it. Getters such as audioSource cast
 * whatever the entity holds at the index, so callers check the matching has… property first.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Sealed so the typed accessors below are the only way this class extends Entity; position members
/// use the same index pattern as the others.
/// </summary>
public sealed class AudioEntity : Entity, IPositionEntity {

    public AudioEntity() {
    }

    /// <summary>
    /// One instance shared by every AudioEntity and used only when the pool for this index is
    /// empty, so enabling the flag on many entities needs no new allocations.
    /// </summary>
    static readonly AmbientComponent ambientComponent = new AmbientComponent();

    public bool isAmbient {
        get { return HasComponent(AudioComponentsLookup.Ambient); }
        set {
            // Comparing with the current state makes repeated writes no-ops: setting true twice
            // never calls AddComponent on an entity that already has the component, and setting
            // false on an entity without it never calls RemoveComponent.
            if (value != isAmbient) {
                var index = AudioComponentsLookup.Ambient;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // With a pool count of 3 the entity gets a popped instance and the pool drops
                    // to 2; with a count of 0 it gets the shared static instance instead.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : ambientComponent;

                    AddComponent(index, component);
                } else {
                    // RemoveComponent detaches whatever instance is at the index, whether it came
                    // from the pool or is the shared static one.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The cast assumes the slot holds an AudioSourceComponent; reading it when hasAudioSource is
    /// false fails in the Entitas lookup instead of returning null.
    /// </summary>
    public AudioSourceComponent audioSource { get { return (AudioSourceComponent)GetComponent(AudioComponentsLookup.AudioSource); } }
    public bool hasAudioSource { get { return HasComponent(AudioComponentsLookup.AudioSource); } }

    public void AddAudioSource(UnityEngine.AudioSource newValue) {
        var index = AudioComponentsLookup.AudioSource;
        // CreateComponent may return a recycled instance, so its old value is overwritten on the
        // next line before the component is attached.
        var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
        // The value is assigned before AddComponent, so anything reacting to the add already sees
        // newValue and never a stale pooled value.
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAudioSource(UnityEngine.AudioSource newValue) {
        var index = AudioComponentsLookup.AudioSource;
        // Replace builds a new component instead of editing the attached one in place, so the old
        // instance can leave the entity as a separate object.
        var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
        component.value = newValue;
        // ReplaceComponent works whether or not a BGM volume is already present; the Add methods
        // are meant only for an entity without one.
        ReplaceComponent(index, component);
    }

    public void RemoveAudioSource() {
        RemoveComponent(AudioComponentsLookup.AudioSource);
    }

    static readonly BGMComponent bGMComponent = new BGMComponent();

    public bool isBGM {
        get { return HasComponent(AudioComponentsLookup.BGM); }
        set {
            if (value != isBGM) {
                var index = AudioComponentsLookup.BGM;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Same fallback as for ambient: a popped pooled instance if the pool has any,
                    // otherwise the one static BGM instance.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : bGMComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public BGMVolumeComponent bGMVolume { get { return (BGMVolumeComponent)GetComponent(AudioComponentsLookup.BGMVolume); } }
    public bool hasBGMVolume { get { return HasComponent(AudioComponentsLookup.BGMVolume); } }

    /// <summary>
    /// The float is stored as given; nothing here clamps it to a range or rejects negative values.
    /// </summary>
    public void AddBGMVolume(float newValue) {
        var index = AudioComponentsLookup.BGMVolume;
        var component = (BGMVolumeComponent)CreateComponent(index, typeof(BGMVolumeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBGMVolume(float newValue) {
        var index = AudioComponentsLookup.BGMVolume;
        var component = (BGMVolumeComponent)CreateComponent(index, typeof(BGMVolumeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBGMVolume() {
        RemoveComponent(AudioComponentsLookup.BGMVolume);
    }

    public DurationComponent duration { get { return (DurationComponent)GetComponent(AudioComponentsLookup.Duration); } }
    public bool hasDuration { get { return HasComponent(AudioComponentsLookup.Duration); } }

    /// <summary>
    /// Duration is stored unchanged; its unit and meaning depend on the code that reads it.
    /// </summary>
    public void AddDuration(float newValue) {
        var index = AudioComponentsLookup.Duration;
        var component = (DurationComponent)CreateComponent(index, typeof(DurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Calling this on each update with a new value sends each value through a fresh component from
    /// CreateComponent, not through a mutation of the attached one.
    /// </summary>
    public void ReplaceDuration(float newValue) {
        var index = AudioComponentsLookup.Duration;
        var component = (DurationComponent)CreateComponent(index, typeof(DurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDuration() {
        RemoveComponent(AudioComponentsLookup.Duration);
    }

    public FadeDurationComponent fadeDuration { get { return (FadeDurationComponent)GetComponent(AudioComponentsLookup.FadeDuration); } }
    public bool hasFadeDuration { get { return HasComponent(AudioComponentsLookup.FadeDuration); } }

    /// <summary>
    /// Kept in a component separate from duration, so an entity can carry either one, both, or
    /// neither.
    /// </summary>
    public void AddFadeDuration(float newValue) {
        var index = AudioComponentsLookup.FadeDuration;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFadeDuration(float newValue) {
        var index = AudioComponentsLookup.FadeDuration;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFadeDuration() {
        RemoveComponent(AudioComponentsLookup.FadeDuration);
    }

    static readonly LoopComponent loopComponent = new LoopComponent();

    public bool isLoop {
        get { return HasComponent(AudioComponentsLookup.Loop); }
        set {
            if (value != isLoop) {
                var index = AudioComponentsLookup.Loop;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Loop follows the same toggle rules as the other flags; setting it to false
                    // detaches the component.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : loopComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public PositionComponent position { get { return (PositionComponent)GetComponent(AudioComponentsLookup.Position); } }
    public bool hasPosition { get { return HasComponent(AudioComponentsLookup.Position); } }

    /// <summary>
    /// Vector3 is a struct, so the stored position is a copy; later changes to the caller's vector
    /// do not reach the component.
    /// </summary>
    public void AddPosition(UnityEngine.Vector3 newValue) {
        var index = AudioComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Moving a sound means calling ReplacePosition with the new vector; writing to position.value
    /// directly skips the replace step that Entitas signals on.
    /// </summary>
    public void ReplacePosition(UnityEngine.Vector3 newValue) {
        var index = AudioComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(AudioComponentsLookup.Position);
    }

    public PriorityComponent priority { get { return (PriorityComponent)GetComponent(AudioComponentsLookup.Priority); } }
    public bool hasPriority { get { return HasComponent(AudioComponentsLookup.Priority); } }

    /// <summary>
    /// Priority is an int stored as given; any ordering of priorities is left to the code that
    /// reads it.
    /// </summary>
    public void AddPriority(int newValue) {
        var index = AudioComponentsLookup.Priority;
        var component = (PriorityComponent)CreateComponent(index, typeof(PriorityComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePriority(int newValue) {
        var index = AudioComponentsLookup.Priority;
        var component = (PriorityComponent)CreateComponent(index, typeof(PriorityComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePriority() {
        RemoveComponent(AudioComponentsLookup.Priority);
    }

    static readonly SFXComponent sFXComponent = new SFXComponent();

    public bool isSFX {
        get { return HasComponent(AudioComponentsLookup.SFX); }
        set {
            if (value != isSFX) {
                var index = AudioComponentsLookup.SFX;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Uses the pooled instance if one exists, otherwise the shared static SFX
                    // instance, like the other flags.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : sFXComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// SFX volume has its own component index apart from BGM volume, so one entity can carry both
    /// values independently.
    /// </summary>
    public SFXVolumeComponent sFXVolume { get { return (SFXVolumeComponent)GetComponent(AudioComponentsLookup.SFXVolume); } }
    public bool hasSFXVolume { get { return HasComponent(AudioComponentsLookup.SFXVolume); } }

    public void AddSFXVolume(float newValue) {
        var index = AudioComponentsLookup.SFXVolume;
        var component = (SFXVolumeComponent)CreateComponent(index, typeof(SFXVolumeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSFXVolume(float newValue) {
        var index = AudioComponentsLookup.SFXVolume;
        var component = (SFXVolumeComponent)CreateComponent(index, typeof(SFXVolumeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSFXVolume() {
        RemoveComponent(AudioComponentsLookup.SFXVolume);
    }

    public SoundComponent sound { get { return (SoundComponent)GetComponent(AudioComponentsLookup.Sound); } }
    public bool hasSound { get { return HasComponent(AudioComponentsLookup.Sound); } }

    /// <summary>
    /// SoundData is stored by reference in the data field, not the value field the other components
    /// use; a null argument is stored without a check.
    /// </summary>
    public void AddSound(CatQuest.Data.SoundData newData) {
        var index = AudioComponentsLookup.Sound;
        var component = (SoundComponent)CreateComponent(index, typeof(SoundComponent));
        component.data = newData;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace picks up the new SoundData reference; any other component that points to the old
    /// SoundData object keeps it.
    /// </summary>
    public void ReplaceSound(CatQuest.Data.SoundData newData) {
        var index = AudioComponentsLookup.Sound;
        var component = (SoundComponent)CreateComponent(index, typeof(SoundComponent));
        component.data = newData;
        ReplaceComponent(index, component);
    }

    public void RemoveSound() {
        RemoveComponent(AudioComponentsLookup.Sound);
    }

    static readonly StopCommandComponent stopCommandComponent = new StopCommandComponent();

    /// <summary>
    /// A flag component like the others; setting isStopCommand to true only attaches it, and any
    /// resulting stop is left to code that reads the flag.
    /// </summary>
    public bool isStopCommand {
        get { return HasComponent(AudioComponentsLookup.StopCommand); }
        set {
            if (value != isStopCommand) {
                var index = AudioComponentsLookup.StopCommand;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : stopCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly SuppressBGMComponent suppressBGMComponent = new SuppressBGMComponent();

    public bool isSuppressBGM {
        get { return HasComponent(AudioComponentsLookup.SuppressBGM); }
        set {
            if (value != isSuppressBGM) {
                var index = AudioComponentsLookup.SuppressBGM;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Falls back to the shared static instance when the pool is empty, like every
                    // other flag property here.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : suppressBGMComponent;

                    AddComponent(index, component);
                } else {
                    // Clearing the flag removes the component from the entity.
                    RemoveComponent(index);
                }
            }
        }
    }
}
