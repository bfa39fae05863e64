/*
 * Touch input feature: TouchKit setup and the per-frame update run before touch actions are
 * applied.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Entitas.Unity;
using Rewired;
using UnityEngine;

public class TouchInputSystems : Feature
{
	public TouchInputSystems(Contexts contexts)
	{
        Add(new InitializeTouchInputSystem(contexts));
        Add(new ProcessTouchInputSystem(contexts));
    }
}
