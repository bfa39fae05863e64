/*
 * Groups the console input systems in run order: enable Rewired controllers, turn Rewired events
 * and axes into input entities, then apply them to player entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Entitas.Unity;
using Rewired;
using UnityEngine;

public class ConsoleInputSystems : Feature
{
    public ConsoleInputSystems(Contexts contexts)
	{
        Add(new InitializeConsoleInputSystem(contexts));
        Add(new RewiredEmitInputSystem(contexts));
        Add(new ProcessConsoleInputSystem(contexts));
    }
}
