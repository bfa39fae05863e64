/*
 * Feature that runs TriggerEnteredSystem as its only system.
 */
using Entitas;

public class TriggerSystems : Feature
{
    public TriggerSystems(Contexts contexts)
    {
        Add(new TriggerEnteredSystem(contexts));
    }
}
