/// <summary>
/// Creates the Combat entity context with 42 component slots and creation indices starting at 0.
/// Names and types come from CombatComponentsLookup, and the factories produce a CombatEntity and
/// an UnsafeAERC per entity.
/// </summary>
public sealed class CombatContext : Entitas.Context<CombatEntity> {

    static System.Func<Entitas.IEntity, Entitas.IAERC> aercFactory = (entity) =>
        new Entitas.UnsafeAERC();

    static System.Func<CombatEntity> entityFactory = () =>
        new CombatEntity();

    public CombatContext() : base(
        CombatComponentsLookup.TotalComponents,
        0, // startCreationIndex
        new Entitas.ContextInfo(
            "Combat",
            CombatComponentsLookup.componentNames,
            CombatComponentsLookup.componentTypes
        ), aercFactory, entityFactory
    ) {
    }
}
