/*
 * Holds the Config world in Entitas, where each of the six components is kept as a unique value on
 * its own entity. Every component has the same set of members. An entity property finds the single
 * entity in that matcher's group, and a value property reads through it. A has-flag tests that
 * entity for null. Set creates a fresh entity and throws if one exists, Replace updates or
 * creates, and Remove destroys the entity. Matchers come from ConfigMatcher and component indices
 * from ConfigComponentsLookup.
 */
using System;
using CatQuest.Data;
using Entitas;

public sealed class ConfigContext : Context<ConfigEntity>
{
    /// <summary>
    /// Passes 6 components, a creation index starting at 0, the names and types from
    /// ConfigComponentsLookup for context info, an UnsafeAERC per entity for retain counting, and a
    /// factory for new ConfigEntity instances.
    /// </summary>
    public ConfigContext()
        : base(6, 0, new ContextInfo("Config", ConfigComponentsLookup.componentNames, ConfigComponentsLookup.componentTypes), (Func<IEntity, IAERC>) (entity => (IAERC) new UnsafeAERC()), (Func<ConfigEntity>) (() => new ConfigEntity()))
    {
    }

    /// <summary>
    /// GetSingleEntity returns null when no entity has CameraPreset and throws when more than one
    /// does, so two entities carrying it, for example through direct AddCameraPreset calls, make
    /// these members throw.
    /// </summary>
    public ConfigEntity cameraPresetEntity => this.GetGroup(ConfigMatcher.CameraPreset).GetSingleEntity();

    /// <summary>
    /// Reads through the entity without a null check, so callers should test hasCameraPreset first.
    /// </summary>
    public CameraPresetComponent cameraPreset => this.cameraPresetEntity.cameraPreset;

    /// <summary>
    /// The cast to object makes this a reference comparison with null.
    /// </summary>
    public bool hasCameraPreset => (ConfigEntity) this.cameraPresetEntity != (object) null;

    /// <summary>
    /// Builds a new entity for the value rather than adding it to an existing one, and returns that
    /// entity.
    /// </summary>
    public ConfigEntity SetCameraPreset(CameraPreset newValue)
    {
        if (this.hasCameraPreset)
            throw new EntitasException("Could not set CameraPreset!\n" + (object) this + " already has an entity with CameraPresetComponent!", "You should check if the context already has a cameraPresetEntity before setting it or use context.ReplaceCameraPreset().");
        ConfigEntity entity = this.CreateEntity();
        entity.AddCameraPreset(newValue);
        return entity;
    }

    /// <summary>
    /// Acts as an upsert: with no entity it goes through SetCameraPreset, otherwise the component
    /// is swapped on the existing entity, which keeps that entity and its other components.
    /// </summary>
    public void ReplaceCameraPreset(CameraPreset newValue)
    {
        ConfigEntity configEntity = this.cameraPresetEntity;
        if ((ConfigEntity) configEntity == (object) null)
            configEntity = this.SetCameraPreset(newValue);
        else
            configEntity.ReplaceCameraPreset(newValue);
    }

    /// <summary>
    /// Destroys the whole entity rather than removing one component, and with no entity the null
    /// access throws; anything else added to that entity is lost too.
    /// </summary>
    public void RemoveCameraPreset() => this.cameraPresetEntity.Destroy();

    public ConfigEntity defaultInputSystemTypeEntity => this.GetGroup(ConfigMatcher.DefaultInputSystemType).GetSingleEntity();

    public DefaultInputSystemTypeComponent defaultInputSystemType => this.defaultInputSystemTypeEntity.defaultInputSystemType;

    public bool hasDefaultInputSystemType => (ConfigEntity) this.defaultInputSystemTypeEntity != (object) null;

    /// <summary>
    /// Same rules as SetCameraPreset: throws if a DefaultInputSystemType entity already exists.
    /// </summary>
    public ConfigEntity SetDefaultInputSystemType(InputSystemType newValue)
    {
        if (this.hasDefaultInputSystemType)
            throw new EntitasException("Could not set DefaultInputSystemType!\n" + (object) this + " already has an entity with DefaultInputSystemTypeComponent!", "You should check if the context already has a defaultInputSystemTypeEntity before setting it or use context.ReplaceDefaultInputSystemType().");
        ConfigEntity entity = this.CreateEntity();
        entity.AddDefaultInputSystemType(newValue);
        return entity;
    }

    public void ReplaceDefaultInputSystemType(InputSystemType newValue)
    {
        ConfigEntity configEntity = this.defaultInputSystemTypeEntity;
        if ((ConfigEntity) configEntity == (object) null)
            configEntity = this.SetDefaultInputSystemType(newValue);
        else
            configEntity.ReplaceDefaultInputSystemType(newValue);
    }

    /// <summary>
    /// As with RemoveCameraPreset, this destroys the entity and fails when none exists.
    /// </summary>
    public void RemoveDefaultInputSystemType() => this.defaultInputSystemTypeEntity.Destroy();

    public ConfigEntity deviceEntity => this.GetGroup(ConfigMatcher.Device).GetSingleEntity();

    public DeviceComponent device => this.deviceEntity.device;

    /// <summary>
    /// True with exactly one Device entity and false with none; with more, GetSingleEntity throws
    /// before the comparison.
    /// </summary>
    public bool hasDevice => (ConfigEntity) this.deviceEntity != (object) null;

    public ConfigEntity SetDevice(Device newValue)
    {
        if (this.hasDevice)
            throw new EntitasException("Could not set Device!\n" + (object) this + " already has an entity with DeviceComponent!", "You should check if the context already has a deviceEntity before setting it or use context.ReplaceDevice().");
        ConfigEntity entity = this.CreateEntity();
        entity.AddDevice(newValue);
        return entity;
    }

    public void ReplaceDevice(Device newValue)
    {
        ConfigEntity configEntity = this.deviceEntity;
        if ((ConfigEntity) configEntity == (object) null)
            configEntity = this.SetDevice(newValue);
        else
            configEntity.ReplaceDevice(newValue);
    }

    public void RemoveDevice() => this.deviceEntity.Destroy();

    public ConfigEntity gameConfigEntity => this.GetGroup(ConfigMatcher.GameConfig).GetSingleEntity();

    public GameConfigComponent gameConfig => this.gameConfigEntity.gameConfig;

    public bool hasGameConfig => (ConfigEntity) this.gameConfigEntity != (object) null;

    public ConfigEntity SetGameConfig(GameConfigData newValue)
    {
        if (this.hasGameConfig)
            throw new EntitasException("Could not set GameConfig!\n" + (object) this + " already has an entity with GameConfigComponent!", "You should check if the context already has a gameConfigEntity before setting it or use context.ReplaceGameConfig().");
        ConfigEntity entity = this.CreateEntity();
        entity.AddGameConfig(newValue);
        return entity;
    }

    public void ReplaceGameConfig(GameConfigData newValue)
    {
        // The lookup runs through GetGroup on every call; Entitas caches groups per matcher, so
        // repeated reads reuse the same group.
        ConfigEntity configEntity = this.gameConfigEntity;
        if ((ConfigEntity) configEntity == (object) null)
            configEntity = this.SetGameConfig(newValue);
        else
            configEntity.ReplaceGameConfig(newValue);
    }

    public void RemoveGameConfig() => this.gameConfigEntity.Destroy();

    public ConfigEntity graphicsSettingsEntity => this.GetGroup(ConfigMatcher.GraphicsSettings).GetSingleEntity();

    public GraphicsSettingsComponent graphicsSettings => this.graphicsSettingsEntity.graphicsSettings;

    public bool hasGraphicsSettings => (ConfigEntity) this.graphicsSettingsEntity != (object) null;

    /// <summary>
    /// Example: on a fresh context SetGraphicsSettings(p) creates an entity and hasGraphicsSettings
    /// becomes true; a second SetGraphicsSettings then throws, while ReplaceGraphicsSettings(q)
    /// swaps the value.
    /// </summary>
    public ConfigEntity SetGraphicsSettings(GraphicsSettingsPreset newValue)
    {
        if (this.hasGraphicsSettings)
            throw new EntitasException("Could not set GraphicsSettings!\n" + (object) this + " already has an entity with GraphicsSettingsComponent!", "You should check if the context already has a graphicsSettingsEntity before setting it or use context.ReplaceGraphicsSettings().");
        ConfigEntity entity = this.CreateEntity();
        entity.AddGraphicsSettings(newValue);
        return entity;
    }

    public void ReplaceGraphicsSettings(GraphicsSettingsPreset newValue)
    {
        ConfigEntity configEntity = this.graphicsSettingsEntity;
        if ((ConfigEntity) configEntity == (object) null)
            configEntity = this.SetGraphicsSettings(newValue);
        else
            configEntity.ReplaceGraphicsSettings(newValue);
    }

    public void RemoveGraphicsSettings() => this.graphicsSettingsEntity.Destroy();

    public ConfigEntity platformEntity => this.GetGroup(ConfigMatcher.Platform).GetSingleEntity();

    public PlatformComponent platform => this.platformEntity.platform;

    public bool hasPlatform => (ConfigEntity) this.platformEntity != (object) null;

    /// <summary>
    /// The Platform parameter type is distinct from the ConfigMatcher.Platform matcher used by
    /// platformEntity.
    /// </summary>
    public ConfigEntity SetPlatform(Platform newValue)
    {
        if (this.hasPlatform)
            throw new EntitasException("Could not set Platform!\n" + (object) this + " already has an entity with PlatformComponent!", "You should check if the context already has a platformEntity before setting it or use context.ReplacePlatform().");
        ConfigEntity entity = this.CreateEntity();
        entity.AddPlatform(newValue);
        return entity;
    }

    public void ReplacePlatform(Platform newValue)
    {
        ConfigEntity configEntity = this.platformEntity;
        if ((ConfigEntity) configEntity == (object) null)
            configEntity = this.SetPlatform(newValue);
        else
            configEntity.ReplacePlatform(newValue);
    }

    /// <summary>
    /// Destroying the entity empties the Platform group, so hasPlatform reads false afterwards.
    /// </summary>
    public void RemovePlatform() => this.platformEntity.Destroy();
}
