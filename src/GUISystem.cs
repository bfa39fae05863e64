/*
 * Passes initialize, per-frame execute and teardown to the GUI base and world UI controllers. Both
 * controllers are taken from the GUI context at construction, and the GUI base is called first
 * each time.
 */
using Entitas;

public class GUISystem : IInitializeSystem, IExecuteSystem, ITearDownSystem
{
    private GUIContext gUIContext;
    private GUIBase gUI;
    private WorldUIViewController worldUI;

    public GUISystem(Contexts contexts)
    {
        gUIContext = contexts.gUI;
        gUI = contexts.gUI.gUIBase.value;
        worldUI = contexts.gUI.worldUIViewController.value;
    }

    public void Initialize()
    {
        // The HUD is hidden before either controller initializes.
        gUIContext.ReplaceHUDVisible(false);

        gUI.Initialize();
        worldUI.Initialize();
    }

    public void Execute()
    {
        gUI.Execute();
        worldUI.Execute();
    }

    public void TearDown()
    {
        gUI.TearDown();
        worldUI.TearDown();
        // The HUD-visible listener is removed after both controllers tear down.
        gUIContext.hUDVisibleEntity.RemoveHUDVisibleListener();
    }
}
