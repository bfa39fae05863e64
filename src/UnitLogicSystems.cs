/*
 * Groups unit spawning with spawner creation, which run in that order.
 */
using JetBrains.Annotations;

[UsedImplicitly]
public class UnitLogicSystems : Feature
{
    public UnitLogicSystems(Contexts contexts)
    {
        Add(new SpawnUnitSystem(contexts));
        Add(new CreateUnitSpawnerSystem(contexts));
    }
}
