using Entitas;

/// <summary>
/// The game's view side, run after the logic systems. Order matters: effect entities are created
/// before VFXSystem shows them in the same frame, and the views of destroyed units are returned
/// last, before the cleanup systems destroy their entities.
/// </summary>
public sealed class ViewSystems : Feature
{
    public ViewSystems(Contexts contexts)
    {
        Add(new UISystems(contexts));
        Add(new CameraSystems(contexts));

        // Unit views are created in UnitSystems, where the same frame's activation and teleport
        // need them, so UnitViewSystems is not added here.
        Add(new UpdateUnitViewControllerSystem(contexts));
        Add(new HitStopSystem(contexts));
        Add(new ProjectileViewSystems(contexts));

        Add(new CreateAttackTellSystem(contexts));
        Add(new UpdateAttackTellProgress(contexts));

        Add(new CreateHitVFXSystem(contexts));
        Add(new CreateSpellVFXSystem(contexts));
        Add(new UpdateSpellViewControllerSystem(contexts));
        Add(new VFXSystem(contexts));

        Add(new CombatTextSystem(contexts));
        Add(new CatNapTextSystem(contexts));

        Add(new UnitViewLogicSystems(contexts));

        Add(new DestroyUnitViewControllerSystem(contexts));
    }
}
