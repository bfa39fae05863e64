/*
 * GUI-context component holding the target tracker view controller that TargetTrackerUpdateSystem
 * drives.
 */
using Entitas;

[GUI]
public class TargetTrackerComponent : IComponent
{
    public TargetTrackerViewController value;
}
