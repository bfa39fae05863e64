/*
 * Adds typed accessors for the six Config components to an Entitas entity, each using the fixed
 * index that ConfigComponentsLookup assigns. Add and Replace both obtain a component object from
 * CreateComponent, fill its value, then hand it to AddComponent or ReplaceComponent; Remove
 * deletes by index only. The getters cast whatever sits at the index, so each index and type here
 * must stay in step with the lookup's componentTypes array.
 */
using CatQuest.Data;
using Entitas;

public sealed class ConfigEntity : Entity
{
    /// <summary>
    /// Index 0 is CameraPreset in ConfigComponentsLookup; changing one side without the other would
    /// make this cast fail.
    /// </summary>
    public CameraPresetComponent cameraPreset => (CameraPresetComponent) this.GetComponent(0);

    public bool hasCameraPreset => this.HasComponent(0);

    public void AddCameraPreset(CameraPreset newValue)
    {
        // CreateComponent uses the index to take a pooled instance of that type when one is free,
        // so value must be set on every path before the component is added.
        int index = 0;
        CameraPresetComponent component = (CameraPresetComponent) this.CreateComponent(index, typeof (CameraPresetComponent));
        component.value = newValue;
        // AddComponent in Entitas throws if the entity already has a component at this index;
        // Replace is the call for an existing value.
        this.AddComponent(index, (IComponent) component);
    }

    public void ReplaceCameraPreset(CameraPreset newValue)
    {
        int index = 0;
        CameraPresetComponent component = (CameraPresetComponent) this.CreateComponent(index, typeof (CameraPresetComponent));
        component.value = newValue;
        // ReplaceComponent adds the component when absent, so Replace works on an empty slot as
        // well.
        this.ReplaceComponent(index, (IComponent) component);
    }

    /// <summary>
    /// Entitas throws when removing a component the entity lacks.
    /// </summary>
    public void RemoveCameraPreset() => this.RemoveComponent(0);

    public DefaultInputSystemTypeComponent defaultInputSystemType => (DefaultInputSystemTypeComponent) this.GetComponent(1);

    public bool hasDefaultInputSystemType => this.HasComponent(1);

    public void AddDefaultInputSystemType(InputSystemType newValue)
    {
        int index = 1;
        DefaultInputSystemTypeComponent component = (DefaultInputSystemTypeComponent) this.CreateComponent(index, typeof (DefaultInputSystemTypeComponent));
        component.value = newValue;
        this.AddComponent(index, (IComponent) component);
    }

    public void ReplaceDefaultInputSystemType(InputSystemType newValue)
    {
        int index = 1;
        DefaultInputSystemTypeComponent component = (DefaultInputSystemTypeComponent) this.CreateComponent(index, typeof (DefaultInputSystemTypeComponent));
        component.value = newValue;
        this.ReplaceComponent(index, (IComponent) component);
    }

    public void RemoveDefaultInputSystemType() => this.RemoveComponent(1);

    /// <summary>
    /// Index 2 is Device; the same pattern repeats with indices 2 through 5.
    /// </summary>
    public DeviceComponent device => (DeviceComponent) this.GetComponent(2);

    public bool hasDevice => this.HasComponent(2);

    public void AddDevice(Device newValue)
    {
        int index = 2;
        DeviceComponent component = (DeviceComponent) this.CreateComponent(index, typeof (DeviceComponent));
        component.value = newValue;
        this.AddComponent(index, (IComponent) component);
    }

    public void ReplaceDevice(Device newValue)
    {
        int index = 2;
        DeviceComponent component = (DeviceComponent) this.CreateComponent(index, typeof (DeviceComponent));
        component.value = newValue;
        this.ReplaceComponent(index, (IComponent) component);
    }

    public void RemoveDevice() => this.RemoveComponent(2);

    public GameConfigComponent gameConfig => (GameConfigComponent) this.GetComponent(3);

    public bool hasGameConfig => this.HasComponent(3);

    public void AddGameConfig(GameConfigData newValue)
    {
        // Example: AddGameConfig(d) on an entity without index 3 stores d in a
        // GameConfigComponent; calling it again throws, while ReplaceGameConfig(d2) swaps in a new
        // component holding d2.
        int index = 3;
        GameConfigComponent component = (GameConfigComponent) this.CreateComponent(index, typeof (GameConfigComponent));
        component.value = newValue;
        this.AddComponent(index, (IComponent) component);
    }

    public void ReplaceGameConfig(GameConfigData newValue)
    {
        int index = 3;
        GameConfigComponent component = (GameConfigComponent) this.CreateComponent(index, typeof (GameConfigComponent));
        component.value = newValue;
        this.ReplaceComponent(index, (IComponent) component);
    }

    public void RemoveGameConfig() => this.RemoveComponent(3);

    public GraphicsSettingsComponent graphicsSettings => (GraphicsSettingsComponent) this.GetComponent(4);

    public bool hasGraphicsSettings => this.HasComponent(4);

    public void AddGraphicsSettings(GraphicsSettingsPreset newValue)
    {
        int index = 4;
        GraphicsSettingsComponent component = (GraphicsSettingsComponent) this.CreateComponent(index, typeof (GraphicsSettingsComponent));
        component.value = newValue;
        this.AddComponent(index, (IComponent) component);
    }

    public void ReplaceGraphicsSettings(GraphicsSettingsPreset newValue)
    {
        int index = 4;
        GraphicsSettingsComponent component = (GraphicsSettingsComponent) this.CreateComponent(index, typeof (GraphicsSettingsComponent));
        component.value = newValue;
        this.ReplaceComponent(index, (IComponent) component);
    }

    public void RemoveGraphicsSettings() => this.RemoveComponent(4);

    /// <summary>
    /// Index 5 is the last valid index, one below TotalComponents.
    /// </summary>
    public PlatformComponent platform => (PlatformComponent) this.GetComponent(5);

    public bool hasPlatform => this.HasComponent(5);

    public void AddPlatform(Platform newValue)
    {
        int index = 5;
        PlatformComponent component = (PlatformComponent) this.CreateComponent(index, typeof (PlatformComponent));
        component.value = newValue;
        this.AddComponent(index, (IComponent) component);
    }

    public void ReplacePlatform(Platform newValue)
    {
        int index = 5;
        PlatformComponent component = (PlatformComponent) this.CreateComponent(index, typeof (PlatformComponent));
        component.value = newValue;
        this.ReplaceComponent(index, (IComponent) component);
    }

    /// <summary>
    /// After this, hasPlatform is false and the entity leaves the Platform matcher's group.
    /// </summary>
    public void RemovePlatform() => this.RemoveComponent(5);
}
