/*
 * Top-level input feature whose systems run in the order added, so input-state commands and
 * Rewired map changes take effect before ExecuteInputSystem processes actions in the same frame.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Entitas.Unity;
using Rewired;
using UnityEngine;

public class InputSystems : Feature
{
	public InputSystems(Contexts contexts)
	{
		Add(new InitializeInputSystem(contexts));
		Add(new ChangeInputSystemSystem(contexts));
		Add(new ProcessInputStateCommandSystem(contexts));
		Add(new UpdateInputStateSystem(contexts));
		Add(new UpdateCursorStateSystem(contexts));
		Add(new UpdateCursorVisibilitySystem(contexts));

		Add(new ExecuteInputSystem(contexts));

		Add(new InputEventSystems(contexts));
	}
}
