/*
 * Feature that holds only the unit view controller creation system.
 */
using JetBrains.Annotations;

[UsedImplicitly]
public class UnitViewSystems : Feature
{
    public UnitViewSystems(Contexts contexts)
    {
        Add(new CreateUnitViewControllerSystem(contexts));
    }
}
