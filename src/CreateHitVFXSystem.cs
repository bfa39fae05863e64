/*
 * Picks a hit effect for each combat entity that gains a Position plus AttackHit or SpellHit, and
 * spawns it in the game context at that position. All seven effect choices are read from the game
 * config once, in the constructor, so if gameConfig is replaced later this system keeps the old
 * references. Spell hits are checked before attack hits, so an entity flagged as both gets a spell
 * effect.
 */
using Entitas;
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public class CreateHitVFXSystem: ReactiveSystem<CombatEntity>{
    
    private ConfigContext configContext;
    private GameContext gameContext;

    private VFXData criticalHitVFX;
    private VFXData normalHitVFX;
    private VFXData weakHitVFX;
    private VFXData spellHitVFX;
    private VFXData strongSpellHitVFX;
    private VFXData weakSpellHitVFX;
    private VFXData shieldedSpellHitVFX;

    public CreateHitVFXSystem(Contexts contexts): base(contexts.combat){
        configContext = contexts.config;
        gameContext = contexts.game;

        criticalHitVFX = configContext.gameConfig.value.criticalHitVFXData;
        normalHitVFX = configContext.gameConfig.value.hitVFXData;
        weakHitVFX = configContext.gameConfig.value.weakHitVFXData;
        spellHitVFX = configContext.gameConfig.value.spellHitVFXData;
        strongSpellHitVFX = configContext.gameConfig.value.strongSpellHitVFXData;
        weakSpellHitVFX = configContext.gameConfig.value.weakSpellHitVFXData;
        shieldedSpellHitVFX = configContext.gameConfig.value.shieldedHitVFXData;
    }

    protected override void Execute(List<CombatEntity> entities){
        foreach(var e in entities){
            // This default only survives if no branch below replaces it. That happens with a hit
            // that has neither flag by the time Execute runs, or with a spell damage type the
            // switch does not list.
            VFXData vfx = normalHitVFX;

            if(e.isSpellHit){
                switch(e.damageType.value) {
                    case DamageType.Strong: 
                        vfx = strongSpellHitVFX; 
                        break;
                    case DamageType.Weak: 
                        vfx = weakSpellHitVFX; 
                        break;
                    case DamageType.Neutral: 
                        vfx = spellHitVFX;
                        break;
                    case DamageType.Shielded:
                        vfx = shieldedSpellHitVFX;
                        break;
                    // continue skips creation entirely, so a spell hit with damage type None
                    // produces no effect.
                    case DamageType.None: continue;
                }       
            }else if(e.isAttackHit){

                // Damage type wins over the critical flag. A critical attack with Shielded damage
                // shows the shielded effect, and isCriticalHit only matters for other types such
                // as Neutral or None.
                if(e.damageType.value == DamageType.Strong){
                    vfx = criticalHitVFX;
                }else if(e.damageType.value == DamageType.Weak){
                    vfx = weakHitVFX;
                }else if(e.damageType.value == DamageType.Shielded){
                    // Attacks on shielded targets reuse the shielded spell effect, since there is
                    // no separate attack version.
                    vfx = shieldedSpellHitVFX;
                }else if(e.isCriticalHit){
                    vfx = criticalHitVFX;
                }else{
                    vfx = normalHitVFX;
                }
            }

            gameContext.CreateVFX(vfx, e.position.value);
        }
    }

    protected override bool Filter(CombatEntity entity){
        return true;
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context){
        return context.CreateCollector(CombatMatcher.AllOf(
            CombatMatcher.Position
        ).AnyOf(
            CombatMatcher.AttackHit, CombatMatcher.SpellHit
        ));
    }
}
