/*
 * Entity whose projectile stats hold flat damage, a damage buff, a flag choosing percentage
 * damage, the separate percentages against players and enemies, and an elemental type; every Add
 * or Replace sets all six together.
 */
using CatQuest.Data;

public interface IProjectileStatsEntity : Entitas.IEntity {

    ProjectileStatsComponent projectileStats { get; }
    bool hasProjectileStats { get; }

    void AddProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType);
    void ReplaceProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType);
    void RemoveProjectileStats();
}
