/// <summary>
/// Groups the gameplay logic systems into one Entitas feature, which runs them in the order they
/// are added. For example, pickup spawning comes before experience and gold collection, and the
/// timer and unit destruction systems run last.
/// </summary>
public sealed class LogicSystems : Feature
{
	public LogicSystems(Contexts contexts)
	{
		Add(new SyncTransformSystem(contexts));
		Add(new UpdateMoveSpeedSystem(contexts));
		Add(new AttackChargeSystem(contexts));
		Add(new ProjectileLogicSystems(contexts));
		Add(new TriggerSystems(contexts));
		Add(new UnitSystems(contexts));
		Add(new WorldGridLogicSystems(contexts));
		Add(new CombatSystems(contexts));
		Add(new AISystems(contexts));
		Add(new CollectiblesSystem(contexts));
		Add(new CollectExpSystem(contexts));
		Add(new CollectGoldSystem(contexts));
		Add(new LevelUpSystem(contexts));
		Add(new QuestLogicSystems(contexts));
		Add(new TimerSystem(contexts));
		Add(new DestroyUnitSystem(contexts));
	}
}
