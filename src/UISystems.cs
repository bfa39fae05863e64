/*
 * Feature running the GUI lifecycle system, then the target tracker update.
 */
using Entitas;

public class UISystems : Feature
{
	public UISystems(Contexts contexts)
	{
		Add(new GUISystem(contexts));
		Add(new TargetTrackerUpdateSystem(contexts));
	}
}
