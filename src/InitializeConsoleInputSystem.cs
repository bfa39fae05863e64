/*
 * Turns on every Rewired joystick plus the mouse and keyboard when the console feature
 * initializes, and turns all of them off again on tear-down.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Entitas.Unity;
using Rewired;
using UnityEngine;


public class InitializeConsoleInputSystem : IInitializeSystem, ITearDownSystem
{
    private ConfigContext configContext;

    public InitializeConsoleInputSystem(Contexts contexts) {
        configContext = contexts.config;
    }

    public void Initialize() {
        foreach (var joystick in ReInput.controllers.Joysticks)
        {
            joystick.enabled = true;
        }

        var isPC = true;

        ReInput.controllers.Mouse.enabled = isPC;
        ReInput.controllers.Keyboard.enabled = isPC;
    }

    /// <summary>
    /// Mirrors Initialize device for device.
    /// </summary>
    public void TearDown() {
        foreach (Joystick j in ReInput.controllers.Joysticks)
        {
            j.enabled = false;
        }
        ReInput.controllers.Mouse.enabled = false;
        ReInput.controllers.Keyboard.enabled = false;
    }
}
