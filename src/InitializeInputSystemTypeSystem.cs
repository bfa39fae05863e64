/*
 * Keeps references to the config and input contexts, but its Initialize and TearDown bodies are
 * empty, so running it changes nothing.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Entitas.Unity;
using Rewired;
using UnityEngine;

public sealed class InitializeInputSystemTypeSystem : IInitializeSystem, ITearDownSystem
{
    private ConfigContext configContext;
    private InputContext inputContext;

    public InitializeInputSystemTypeSystem(Contexts contexts) {
        configContext = contexts.config;
        inputContext = contexts.input;
    }

    public void Initialize() {
    }

    public void TearDown() {
    }
}
