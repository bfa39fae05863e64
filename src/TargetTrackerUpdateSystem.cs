/*
 * Each frame, passes the GUI's showTrackers setting to every target tracker. It then calls
 * OnUpdate only on trackers whose internalOn is set after that call.
 */
using Entitas;

public class TargetTrackerUpdateSystem : IExecuteSystem
{
    GUIContext gui;
    readonly IGroup<GUIEntity> activeTrackers;

    public TargetTrackerUpdateSystem(Contexts contexts)
    {
        gui = contexts.gUI;
        activeTrackers = gui.GetGroup(GUIMatcher.TargetTracker);
    }

    public void Execute()
    {
        foreach (GUIEntity item in activeTrackers)
        {
            TargetTrackerViewController tracker = item.targetTracker.value;
            tracker.UpdateWithGlobalState(gui.gUIBase.value.showTrackers);
            if (tracker.internalOn)
            {
                tracker.OnUpdate();
            }
        }
    }
}
