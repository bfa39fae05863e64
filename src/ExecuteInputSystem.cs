/*
 * Each frame runs only the input feature matching the current InputSystemType, so the other
 * feature's execute and reactive systems do not run here.
 */
using Entitas;

public class ExecuteInputSystem : IExecuteSystem
{
	private Contexts contexts;

	public ExecuteInputSystem(Contexts contexts)
	{
		this.contexts = contexts;
	}

    public void Execute()
    {
        if (contexts.input.inputSystemType.value == InputSystemType.Console)
            contexts.input.inputSystem.console.Execute();

        if (contexts.input.inputSystemType.value == InputSystemType.Touch)
            contexts.input.inputSystem.touch.Execute();
    }
}
