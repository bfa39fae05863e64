/// <summary>
/// Provides one cached Entitas matcher per audio component, plus pass-through AllOf/AnyOf builders
/// for combining components. Each property matches entities that carry its single component. On
/// first read it builds the matcher from the component's index in AudioComponentsLookup and
/// attaches AudioComponentsLookup.componentNames. It then keeps the matcher in its own static
/// field, so later reads return that same instance and every caller, such as a group query, shares
/// one matcher object per component. The builders keep no field and forward each call straight to
/// Entitas.
/// </summary>
public sealed class AudioMatcher {

    /// <summary>
    /// Backing caches for the properties below, one per component. Each is null until its property
    /// is first read, and nothing in this class resets it afterwards.
    /// </summary>
    static Entitas.IMatcher<AudioEntity> _matcherAmbient;
    static Entitas.IMatcher<AudioEntity> _matcherAudioSource;
    static Entitas.IMatcher<AudioEntity> _matcherBGM;
    static Entitas.IMatcher<AudioEntity> _matcherBGMVolume;
    static Entitas.IMatcher<AudioEntity> _matcherDuration;
    static Entitas.IMatcher<AudioEntity> _matcherFadeDuration;
    static Entitas.IMatcher<AudioEntity> _matcherLoop;
    static Entitas.IMatcher<AudioEntity> _matcherPosition;
    static Entitas.IMatcher<AudioEntity> _matcherPriority;
    static Entitas.IMatcher<AudioEntity> _matcherSFX;
    static Entitas.IMatcher<AudioEntity> _matcherSFXVolume;
    static Entitas.IMatcher<AudioEntity> _matcherSound;
    static Entitas.IMatcher<AudioEntity> _matcherStopCommand;
    static Entitas.IMatcher<AudioEntity> _matcherSuppressBGM;

    /// <summary>
    /// Wrappers over Entitas.Matcher&lt;AudioEntity&gt;, so audio code can combine component
    /// indices without naming the entity type. An all-of matcher requires every listed component.
    /// </summary>
    public static Entitas.IAllOfMatcher<AudioEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<AudioEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers instead of raw indices. For example, AllOf(AudioMatcher.BGM,
    /// AudioMatcher.Loop) selects entities that carry both components.
    /// </summary>
    public static Entitas.IAllOfMatcher<AudioEntity> AllOf(params Entitas.IMatcher<AudioEntity>[] matchers) {
        return Entitas.Matcher<AudioEntity>.AllOf(matchers);
    }

    /// <summary>
    /// An any-of matcher selects entities that carry at least one of the listed components.
    /// </summary>
    public static Entitas.IAnyOfMatcher<AudioEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<AudioEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Matcher overload of AnyOf. For example, AnyOf(AudioMatcher.BGM, AudioMatcher.SFX) matches an
    /// entity with either component.
    /// </summary>
    public static Entitas.IAnyOfMatcher<AudioEntity> AnyOf(params Entitas.IMatcher<AudioEntity>[] matchers) {
        return Entitas.Matcher<AudioEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Selects entities that have the Ambient component; every property below repeats this same
    /// build-once pattern.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Ambient {
        get {
            // A null field means this is the first read, so the matcher is built here once and
            // reused afterwards.
            if (_matcherAmbient == null)
            {
                // The cast to the concrete Matcher type is needed because componentNames is set on
                // that class, not on the returned interface.
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Ambient);
                // Lets the matcher describe itself by component name instead of raw index, which
                // helps in debug output.
                matcher.componentNames = AudioComponentsLookup.componentNames;
                // Stored only after the names are attached, so the cached matcher already carries
                // them.
                _matcherAmbient = matcher;
            }

            return _matcherAmbient;
        }
    }

    /// <summary>
    /// Entities carrying the AudioSource component, built and cached like Ambient.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioSource {
        get {
            if (_matcherAudioSource == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioSource);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioSource = matcher;
            }

            return _matcherAudioSource;
        }
    }

    /// <summary>
    /// Single-component matcher for BGM, cached in _matcherBGM.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> BGM {
        get {
            if (_matcherBGM == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.BGM);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherBGM = matcher;
            }

            return _matcherBGM;
        }
    }

    /// <summary>
    /// Matches BGMVolume alone; it does not also require BGM.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> BGMVolume {
        get {
            if (_matcherBGMVolume == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.BGMVolume);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherBGMVolume = matcher;
            }

            return _matcherBGMVolume;
        }
    }

    /// <summary>
    /// Matches entities with Duration, whatever other components they carry.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Duration {
        get {
            if (_matcherDuration == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Duration);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherDuration = matcher;
            }

            return _matcherDuration;
        }
    }

    /// <summary>
    /// FadeDuration matcher, independent of the Duration matcher above.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> FadeDuration {
        get {
            if (_matcherFadeDuration == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.FadeDuration);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherFadeDuration = matcher;
            }

            return _matcherFadeDuration;
        }
    }

    /// <summary>
    /// Loop matcher; combine it with AllOf to get looping entities of one kind.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Loop {
        get {
            if (_matcherLoop == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Loop);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherLoop = matcher;
            }

            return _matcherLoop;
        }
    }

    /// <summary>
    /// Its index comes from AudioComponentsLookup, not from the Combat context's Position constant.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Position {
        get {
            if (_matcherPosition == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Position);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    /// <summary>
    /// Priority matcher, built on first read.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Priority {
        get {
            if (_matcherPriority == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Priority);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherPriority = matcher;
            }

            return _matcherPriority;
        }
    }

    /// <summary>
    /// Matches SFX only; an entity with SFXVolume is included only if it also carries SFX.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> SFX {
        get {
            if (_matcherSFX == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.SFX);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSFX = matcher;
            }

            return _matcherSFX;
        }
    }

    public static Entitas.IMatcher<AudioEntity> SFXVolume {
        get {
            if (_matcherSFXVolume == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.SFXVolume);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSFXVolume = matcher;
            }

            return _matcherSFXVolume;
        }
    }

    /// <summary>
    /// Sound matcher, cached in _matcherSound.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Sound {
        get {
            if (_matcherSound == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Sound);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSound = matcher;
            }

            return _matcherSound;
        }
    }

    /// <summary>
    /// StopCommand matcher, built and cached the same way.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> StopCommand {
        get {
            if (_matcherStopCommand == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.StopCommand);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherStopCommand = matcher;
            }

            return _matcherStopCommand;
        }
    }

    /// <summary>
    /// Last cached matcher: SuppressBGM, stored in _matcherSuppressBGM.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> SuppressBGM {
        get {
            if (_matcherSuppressBGM == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.SuppressBGM);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSuppressBGM = matcher;
            }

            return _matcherSuppressBGM;
        }
    }
}
