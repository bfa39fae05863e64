/*
 * Feature that wraps the behaviour tree systems for units.
 */
using JetBrains.Annotations;

[UsedImplicitly]
public class UnitViewLogicSystems : Feature
{
    public UnitViewLogicSystems(Contexts contexts)
    {
        Add(new BehaviourTreeSystems(contexts));
    }
}
