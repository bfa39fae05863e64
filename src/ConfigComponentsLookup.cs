/*
 * Gives each Config component a fixed index from 0 to 5, and the names and types arrays follow the
 * same order, so entry 3 of each holds the GameConfig name and GameConfigComponent.
 */
using System;

public static class ConfigComponentsLookup
{
    public const int CameraPreset = 0;
    public const int DefaultInputSystemType = 1;
    public const int Device = 2;
    public const int GameConfig = 3;
    public const int GraphicsSettings = 4;
    public const int Platform = 5;
    /// <summary>
    /// One past the highest index, and also the length of both arrays below.
    /// </summary>
    public const int TotalComponents = 6;

    public static readonly string[] componentNames = new string[6]
    {
    "CameraPreset",
    "DefaultInputSystemType",
    "Device",
    "GameConfig",
    "GraphicsSettings",
    "Platform"
    };

    public static readonly Type[] componentTypes = new Type[6]
    {
    typeof (CameraPresetComponent),
    typeof (DefaultInputSystemTypeComponent),
    typeof (DeviceComponent),
    typeof (GameConfigComponent),
    typeof (GraphicsSettingsComponent),
    typeof (PlatformComponent)
    };
}
