/*
 * Gives each GUI component a fixed slot index that entities, matchers and the context use to store
 * and find it. The names and types arrays are read by position, so entry i of each must describe
 * the component whose constant equals i.
 */
using System;
using Entitas.CodeGeneration.Attributes;

public static class GUIComponentsLookup {

    public const int CameraZoomCommand = 0;
    public const int Cleanup = 1;
    public const int GUIBase = 2;
    public const int HUDVisible = 3;
    public const int HUDVisibleListener = 4;
    public const int TargetTracker = 5;
    public const int UIInput = 6;
    public const int UIInputListener = 7;
    public const int WorldUIViewController = 8;

    /// <summary>
    /// One past the highest index (8), so the context allocates nine component slots per entity.
    /// </summary>
    public const int TotalComponents = 9;

    public static readonly string[] componentNames = {
        "CameraZoomCommand",
        "Cleanup",
        "GUIBase",
        "HUDVisible",
        "HUDVisibleListener",
        "TargetTracker",
        "UIInput",
        "UIInputListener",
        "WorldUIViewController"
    };

    public static readonly Type[] componentTypes = {
        typeof(CameraZoomCommandComponent),
        typeof(CleanupComponent),
        typeof(GUIBaseComponent),
        typeof(HUDVisibleComponent),
        typeof(HUDVisibleListenerComponent),
        typeof(TargetTrackerComponent),
        typeof(UIInputComponent),
        typeof(UIInputListenerComponent),
        typeof(WorldUIViewControllerComponent)
    };
}
