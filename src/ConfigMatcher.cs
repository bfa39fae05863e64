/*
 * Supplies cached Entitas matchers for each Config component and thin wrappers for building
 * compound matchers. Each component property builds an all-of matcher over one index on first
 * read, stores it in its static field and returns that same instance afterwards, which lets the
 * context reuse one group per component. The componentNames array is attached so the matcher can
 * describe itself with component names instead of bare indices.
 */
using Entitas;

public sealed class ConfigMatcher
{
    /// <summary>
    /// Static caches, null until the matching property is first read.
    /// </summary>
    private static IMatcher<ConfigEntity> _matcherCameraPreset;
    private static IMatcher<ConfigEntity> _matcherDefaultInputSystemType;
    private static IMatcher<ConfigEntity> _matcherDevice;
    private static IMatcher<ConfigEntity> _matcherGameConfig;
    private static IMatcher<ConfigEntity> _matcherGraphicsSettings;
    private static IMatcher<ConfigEntity> _matcherPlatform;

    public static IMatcher<ConfigEntity> CameraPreset
    {
        get
        {
            if (ConfigMatcher._matcherCameraPreset == null)
            {
                // AllOf returns the interface type; the cast to Matcher is what exposes
                // componentNames for setting.
                Matcher<ConfigEntity> matcher = (Matcher<ConfigEntity>) Matcher<ConfigEntity>.AllOf(0);
                // Without names, a printed matcher shows only the index, such as 0, rather than
                // CameraPreset.
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                ConfigMatcher._matcherCameraPreset = matcher;
            }
            return ConfigMatcher._matcherCameraPreset;
        }
    }

    public static IMatcher<ConfigEntity> DefaultInputSystemType
    {
        get
        {
            if (ConfigMatcher._matcherDefaultInputSystemType == null)
            {
                Matcher<ConfigEntity> matcher = (Matcher<ConfigEntity>) Matcher<ConfigEntity>.AllOf(1);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                ConfigMatcher._matcherDefaultInputSystemType = matcher;
            }
            return ConfigMatcher._matcherDefaultInputSystemType;
        }
    }

    public static IMatcher<ConfigEntity> Device
    {
        get
        {
            if (ConfigMatcher._matcherDevice == null)
            {
                // Same lazy pattern with index 2; the index must match Device in
                // ConfigComponentsLookup.
                Matcher<ConfigEntity> matcher = (Matcher<ConfigEntity>) Matcher<ConfigEntity>.AllOf(2);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                ConfigMatcher._matcherDevice = matcher;
            }
            return ConfigMatcher._matcherDevice;
        }
    }

    public static IMatcher<ConfigEntity> GameConfig
    {
        get
        {
            if (ConfigMatcher._matcherGameConfig == null)
            {
                Matcher<ConfigEntity> matcher = (Matcher<ConfigEntity>) Matcher<ConfigEntity>.AllOf(3);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                ConfigMatcher._matcherGameConfig = matcher;
            }
            return ConfigMatcher._matcherGameConfig;
        }
    }

    public static IMatcher<ConfigEntity> GraphicsSettings
    {
        get
        {
            if (ConfigMatcher._matcherGraphicsSettings == null)
            {
                Matcher<ConfigEntity> matcher = (Matcher<ConfigEntity>) Matcher<ConfigEntity>.AllOf(4);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                ConfigMatcher._matcherGraphicsSettings = matcher;
            }
            return ConfigMatcher._matcherGraphicsSettings;
        }
    }

    public static IMatcher<ConfigEntity> Platform
    {
        get
        {
            if (ConfigMatcher._matcherPlatform == null)
            {
                Matcher<ConfigEntity> matcher = (Matcher<ConfigEntity>) Matcher<ConfigEntity>.AllOf(5);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                ConfigMatcher._matcherPlatform = matcher;
            }
            return ConfigMatcher._matcherPlatform;
        }
    }

    /// <summary>
    /// Builds a new, uncached all-of matcher from raw indices, for example AllOf(0, 5) for entities
    /// holding both CameraPreset and Platform.
    /// </summary>
    public static IAllOfMatcher<ConfigEntity> AllOf(params int[] indices) => Matcher<ConfigEntity>.AllOf(indices);

    /// <summary>
    /// Merges the indices of the given matchers into one all-of matcher.
    /// </summary>
    public static IAllOfMatcher<ConfigEntity> AllOf(
      params IMatcher<ConfigEntity>[] matchers)
    {
        return Matcher<ConfigEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities holding at least one of the given indices; AnyOf(2, 5) takes any entity
    /// with Device or Platform.
    /// </summary>
    public static IAnyOfMatcher<ConfigEntity> AnyOf(params int[] indices) => Matcher<ConfigEntity>.AnyOf(indices);

    public static IAnyOfMatcher<ConfigEntity> AnyOf(
      params IMatcher<ConfigEntity>[] matchers)
    {
        return Matcher<ConfigEntity>.AnyOf(matchers);
    }
}
