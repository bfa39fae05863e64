/*
 * Sets up shared input state. The constructor builds both input features and stores them on the
 * input context with the state None. Initialize creates the two player input entities, with ids 0
 * and 1 and a zero axis. It then starts the feature chosen by InputSystemType, tears the other
 * down, and records the started one as active.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Entitas.Unity;
using Rewired;
using UnityEngine;
using System;

public sealed class InitializeInputSystem : IInitializeSystem {

    Contexts contexts;

    public InitializeInputSystem(Contexts contexts) {
        this.contexts = contexts;
        contexts.input.SetInputSystem(new ConsoleInputSystems(contexts), new TouchInputSystems(contexts));
        contexts.input.SetInputState(InputState.None);
    }

    public void Initialize() {

        // These entities must exist before the console feature initializes, because
        // RewiredEmitInputSystem registers its event delegates once per entity that carries an
        // input player id.
        var p1InputEntity = contexts.input.CreateEntity();
        p1InputEntity.AddInputPlayerId(0);
        p1InputEntity.AddInputAxis(0f, 0f);

        var p2InputEntity = contexts.input.CreateEntity();
        p2InputEntity.AddInputPlayerId(1);
        p2InputEntity.AddInputAxis(0f, 0f);

        var inputSystemType = contexts.input.inputSystemType.value;

        if (inputSystemType == InputSystemType.Console) {
            contexts.input.inputSystem.touch.TearDown();
            contexts.input.inputSystem.console.Initialize();
            contexts.input.SetActiveInputSystem(contexts.input.inputSystem.console);
        }

        if (inputSystemType == InputSystemType.Touch) {
            contexts.input.inputSystem.touch.Initialize();
            contexts.input.inputSystem.console.TearDown();
            contexts.input.SetActiveInputSystem(contexts.input.inputSystem.touch);
        }
    }
}
