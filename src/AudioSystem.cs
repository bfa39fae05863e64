/*
 * Plays sounds that are requested as audio entities. A single container object is kept across
 * scene loads and holds the listener, one source for music, one for ambience and a pool of 32
 * effect sources. Each entity with Sound plus BGM, SFX or Ambient is handled as soon as it joins
 * the group and is then destroyed. Music and ambience go through an AudioHandle that remembers the
 * playing data and priority, while effects take the first idle pooled source. Volume updates
 * rescale the music and ambient sources from their stored clip volume.
 */
using UnityEngine;
using Entitas;
using DG.Tweening;

public sealed class AudioSystem : IInitializeSystem {
    /// <summary>
    /// Per-channel state. volume keeps the source volume that SoundData.Play set, before the user
    /// volume is multiplied in, so later slider changes can rescale from it.
    /// </summary>
    public class AudioHandle {
        public float volume;
        public AudioSource source;
        public CatQuest.Data.SoundData data;
        public int priority;
    }

    /// <summary>
    /// Size of the effect pool; when all 32 sources are playing, further effect requests are
    /// dropped.
    /// </summary>
    const int NumberOfAudioSources = 32;

    readonly AudioSource[] sfxSources = new AudioSource[NumberOfAudioSources];
    readonly GameObject container;
    readonly AudioContext context;
    readonly IGroup<AudioEntity> audioEvents;

    AudioHandle bgmHandle;
    IGroup<AudioEntity> bgmVolume;
    ConfigContext configContext;
    GameStateContext gameStateContext;
    AudioHandle ambientHandle;
    IGroup<AudioEntity> sfxVolume;

    ICollector<AudioEntity> audioEventCollector;

    public AudioSystem(Contexts contexts) {
        configContext = contexts.config;
        gameStateContext = contexts.gameState;

        context = contexts.audio;
        container = new GameObject("AudioSystem");
        // DontDestroyOnLoad keeps the listener and every source alive across scene changes, so a
        // load does not cut the music.
        Object.DontDestroyOnLoad(container);
        container.AddComponent<AudioListener>();

        bgmHandle = new AudioHandle {
            volume = 1f,
            source = container.AddComponent<AudioSource>()
        };
        ambientHandle = new AudioHandle {
            volume = 1f,
            source = container.AddComponent<AudioSource>()
        };

        for (int i = 0; i < NumberOfAudioSources; i++) {
            AudioSource audioSource = container.AddComponent<AudioSource>();
            sfxSources[i] = audioSource;

            audioSource.clip = null;
            audioSource.playOnAwake = false;
            audioSource.Stop();
        }

        audioEvents = context.GetGroup(
            AudioMatcher
                .AllOf(AudioMatcher.Sound)
                .AnyOf(AudioMatcher.BGM, AudioMatcher.SFX, AudioMatcher.Ambient)
        );
        audioEvents.OnEntityAdded += AudioEvents_OnEntityAdded;
        bgmVolume = context.GetGroup(AudioMatcher.BGMVolume);
        bgmVolume.OnEntityUpdated += BgmVolume_OnEntityUpdated;
        sfxVolume = context.GetGroup(AudioMatcher.SFXVolume);
        sfxVolume.OnEntityUpdated += SfxVolume_OnEntityUpdated;
    }

    public void Initialize() {}

    //  收到音频消息
    private void AudioEvents_OnEntityAdded(IGroup<AudioEntity> group, AudioEntity entity, int index, IComponent component) {
        //  如果是BGM或Ambient
        if (entity.isBGM || entity.isAmbient) {
            //  假设是BGM
            AudioHandle handle = bgmHandle;
            // These are the music defaults: BGM volume and a 0.5 second fade-out of the current
            // track before the new one starts. Ambience switches to the SFX volume and a zero
            // fade.
            float volume = context.bGMVolume.value;
            float fadeIntoSoundDuration = 0.5f;

            //  如果不是，是环境音
            if (!entity.isBGM) {
                handle = ambientHandle;
                volume = context.sFXVolume.value;
                fadeIntoSoundDuration = 0f;
            }

            //  如果这个消息是要求关掉声音
            if (entity.isStopCommand) {
                // DOKill cancels any fade still running on this source, so two tweens do not fight
                // over its volume.
                handle.source.DOKill(false);
                handle.source.DOFade(0f, entity.fadeDuration.value)
                    .OnComplete(() => {
                        handle.source.Stop();
                        handle.data = null;
                    });
                // Priority and data drop at once, so any new request, the same track included, can
                // take the channel even while this fade-out is still running.
                handle.priority = 0;
                handle.data = null;
            } else {
                //  🐸  强制不播放BGM
                if (context.isSuppressBGM) {
                    entity.Destroy();
                    return;
                }

                CatQuest.Data.SoundData data = entity.sound.data;
                // The environment-specific placeholder is swapped for the forest or desert
                // overworld track. In any other environment, the placeholder data itself is
                // played.
                if (data == configContext.gameConfig.value.sounds.environmentSpecificOverworld) {
                    if (gameStateContext.environment.value == CQ2.Environment.Forest)
                        data = configContext.gameConfig.value.sounds.mainOverworld;
                    if (gameStateContext.environment.value == CQ2.Environment.Desert)
                        data = configContext.gameConfig.value.sounds.mainOverworldDesert;
                }

                // The comparison uses the swapped data, so a request that resolves to the track
                // already playing is ignored.
                bool isSameData = data == handle.data;
                if (isSameData) {
                    //  如果在要求播放和正在播放的是同一首音乐，那么就什么也不做
                    entity.Destroy();
                    return;
                }

                int priority = entity.priority.value;

                if (handle.source.isPlaying) {
                    // With priority 5 playing, a request with priority 3 is dropped, while 5 or 7
                    // replaces it. Equal priority wins because the test is strictly less-than.
                    bool isNewLowerPriority = priority < handle.priority;
                    if (isNewLowerPriority) {
                        //  BGM播放请求时，如果当前正在播放，但正在播放的东西优先级更高，则什么也不做
                        entity.Destroy();
                        return;
                    }

                    //  BGM播放请求时，如果当前正在播放，但正在播放的东西优先级更低，则立即淡出之前的BGM，并淡入这次的BGM
                    handle.source.DOKill(false);
                    // The new track starts only in OnComplete, so handle.data and priority keep
                    // the old values during the fade. A second request arriving in that window is
                    // compared against the old track.
                    handle.source.DOFade(0f, fadeIntoSoundDuration)
                        .OnComplete(
                            () => {
                                data.Play(handle.source);
                                // handle.volume is read right after Play, so it holds the clip's
                                // own volume before the channel slider is applied.
                                handle.volume = handle.source.volume;
                                handle.source.volume *= volume;
                                handle.source.loop = true;
                                handle.data = data;
                                handle.priority = priority;
                            }
                        );
                } else {
                    // When nothing is playing, the track starts at once with no fade.
                    handle.source.DOKill(false);
                    data.Play(handle.source);
                    handle.volume = handle.source.volume;
                    handle.source.volume *= volume;
                    handle.source.loop = true;
                    handle.data = data;
                    handle.priority = priority;
                }
            }

            entity.Destroy();
        } else {
            // If the pool is exhausted, source is null and the effect is skipped, but the entity
            // is still destroyed below.
            AudioSource source = GetNextAvailableSFXAudioSource();
            if (source != null) {
                CatQuest.Data.SoundData data = entity.sound.data;
                data.Play(source);
                // Only positional sounds are scaled by their distance to player 0; all other
                // sounds use a factor of 1.
                float attenuationFactor = data.isPositional ? GetAttenuationFactor(entity.position.value) : 1f;
                source.volume = source.volume * context.sFXVolume.value * attenuationFactor;

                // A looping effect plays for duration seconds, then fades over fadeDuration and
                // stops. A non-looping effect ends with its clip.
                if (entity.isLoop) {
                    source.loop = true;
                    source.DOFade(0f, entity.fadeDuration.value)
                        .SetDelay(entity.duration.value)
                        .OnComplete(() => {
                            source.loop = false;
                            source.Stop();
                        });
                }
            }

            entity.Destroy();
        }
    }

    AudioSource GetNextAvailableSFXAudioSource() {
        for (int i = 0; i < NumberOfAudioSources; i++) {
            AudioSource audioSource = sfxSources[i];
            if (!audioSource.isPlaying) {
                // Resets loop so that a source reused after a looping effect does not loop the
                // next clip.
                audioSource.loop = false;
                return audioSource;
            }
        }

        return null;
    }

    void SetMasterVolume(float volume) {
        AudioListener.volume = volume;
    }

    void BgmVolume_OnEntityUpdated(IGroup<AudioEntity> group, AudioEntity entity, int index, IComponent previousComponent,
        IComponent newComponent) {
        // Rescales from the stored clip volume, so repeated changes do not compound: a clip volume
        // of 0.8 with a slider of 0.5 gives 0.4.
        bgmHandle.source.volume = bgmHandle.volume * (newComponent as BGMVolumeComponent).value;
    }

    void SfxVolume_OnEntityUpdated(IGroup<AudioEntity> group, AudioEntity entity, int index, IComponent previousComponent,
        IComponent newComponent) {
        // The SFX slider rescales only the ambient source; effect sources that are already playing
        // keep the volume they started with.
        ambientHandle.source.volume = ambientHandle.volume * (newComponent as SFXVolumeComponent).value;
    }

    float GetAttenuationFactor(Vector3 position) {
        // Expects a game entity with PlayerId 0 that has a position.
        GameEntity playerGameEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        float dist = (playerGameEntity.position.value - position).magnitude;
        // Linear falloff over 6 units: a distance of 0 gives 1, 3 gives 0.5, and 6 or more gives
        // 0.
        return 1f - Mathf.InverseLerp(0f, 6f, dist);
    }
}
