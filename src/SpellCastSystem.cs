/*
 * Resolves a cast spell's shape into spell-hit entities in a single pass, then marks the cast for
 * cleanup. Friendly spells with a direct-cast type skip physics and hit the caster, the other
 * player or both. Other spells query the cast's collider for overlapping hitboxes on a layer
 * chosen by friendliness and caster side. Casts present while the game is paused are dropped
 * without hits.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;
using Entitas.Unity;
using UnityEngine;

public class SpellCastSystem : IExecuteSystem
{
    private CombatContext combatContext;
    private GameStateContext stateContext;
    private IGroup<CombatEntity> entities;
    /// <summary>
    /// Reused overlap buffer; OverlapCollider fills at most 16 results, so any further overlaps in
    /// one cast are ignored.
    /// </summary>
    Collider2D[] results = new Collider2D[16];

    public SpellCastSystem(Contexts contexts)
    {
        combatContext = contexts.combat;
        stateContext = contexts.gameState;

        entities = combatContext.GetGroup(CombatMatcher.AllOf(
            CombatMatcher.Source,
            CombatMatcher.SpellData,
            CombatMatcher.Collider,
            CombatMatcher.SpellLevel));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            if (stateContext.pause.flags != PauseFlags.None)
            {
                e.markedForCleanup = true;
                continue;
            }

            var source = e.source.value;
            var data = e.spellData.data;
            var collider = e.collider.value;
            var level = e.spellLevel.value;
            var stats = e.spellCasterStats;
            var pos = e.spellPosition.value;

            // Could be a friendly direct cast.
            if (data.directCastType != FriendlyDirectCastType.None && data.isFriendly)
            {
                if (source.isPlayerControlled)
                {
                    // Player ids are 0 and 1, so the other player is whichever one is not casting.
                    var otherId = source.playerId.value == 0 ? 1 : 0;
                    var otherEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(otherId);
                    switch (data.directCastType)
                    {
                        case FriendlyDirectCastType.Self:
                            combatContext.CreateSpellHitEntity(source.position.value, source, source, data, level, stats, pos, DamageType.None);
                            break;
                        case FriendlyDirectCastType.Other:
                            combatContext.CreateSpellHitEntity(otherEntity.position.value, source, otherEntity, data, level, stats, pos, DamageType.None);
                            break;
                        case FriendlyDirectCastType.Both:
                            combatContext.CreateSpellHitEntity(otherEntity.position.value, source, otherEntity, data, level, stats, pos, DamageType.None);
                            combatContext.CreateSpellHitEntity(source.position.value, source, source, data, level, stats, pos, DamageType.None);
                            break;
                    }
                }
                else
                {
                    // Non-player casters always target themselves, whatever the direct-cast type.
                    combatContext.CreateSpellHitEntity(source.position.value, source, source, data, level, stats, pos, DamageType.None);
                }

                e.markedForCleanup = true;
                continue;
            }

            var mask = 0;
            if (data.isFriendly)
            {
                // Friendly spells look for hitboxes on the caster's own side, hostile ones on the
                // opposite side.
                mask = source.isPlayerControlled ? Constants.LayerMask.PlayerHitbox : Constants.LayerMask.MonsterHitbox;
            }
            else
            {
                mask = source.isPlayerControlled ? Constants.LayerMask.MonsterHitbox : Constants.LayerMask.PlayerHitbox;
            }

            // useTriggers lets trigger colliders count as overlaps.
            ContactFilter2D contactFilter = new ContactFilter2D()
            {
                layerMask = mask,
                useLayerMask = true,
                useTriggers = true
            };

            int count = collider.OverlapCollider(contactFilter, results);
            for (int i = 0; i < count; i++)
            {
                GameEntity target = results[i].gameObject.GetEntityLink().entity as GameEntity;
                // Friendly spells hit every overlapping entity, including killed ones; hostile
                // spells go through Filter.
                if (data.isFriendly || Filter(target))
                {
                    var dmgType = Utils.GetDamageType(e.spellData.data.elementalType, target);
                    combatContext.CreateSpellHitEntity(results[i].transform.position, source, target, data, level, stats, pos, dmgType);
                }
            }

            // Marked after one query, so a cast only hits what overlaps it in this frame.
            e.markedForCleanup = true;
        }
    }

    /// <summary>
    /// Accepts targets that are alive, can take damage and are not AI players.
    /// </summary>
    public bool Filter(GameEntity entity)
    {
        return !entity.isKilled && !Utils.HasUnitFlag(entity.unitFlags.value, UnitFlags.CannotTakeDamage) && entity.isAIPlayer == false;
    }
}
