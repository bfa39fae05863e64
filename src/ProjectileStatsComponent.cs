/*
 * Damage settings of a projectile, copied field by field from its command, and present in both the
 * Game and Combat contexts.
 */
using CatQuest.Data;
using Entitas;

[Game]
[Combat]
public class ProjectileStatsComponent : IComponent
{
	public int damage;
	public int damageBuff;
	public bool usePercentageDamage;
	public float percentageDamageToPlayer;
	public float percentageDamageToEnemy;
	public ElementalType elementalType;
}
