/*
 * Receives animation events from a unit's clips and turns them into game actions. A weapon swing
 * is forwarded to the entity's weapon and plays the attack-hit sound. Teleport and wake events are
 * raised again as C# events or as a Relay for listeners, and the end of teleport-out also removes
 * the white tint. Footsteps choose a sound and an effect from the scene type, the ground under the
 * entity and the current environment, and they play sound only for units that pass the player
 * check.
 */
#region

using BehaviorDesigner.Runtime;
using CatQuest;
using CatQuest.Data;
using CQ2;
using Entitas.Unity;
using Gardaro;
using Sigtrap.Relays;
using UnityEngine;
using Random = UnityEngine.Random;

#endregion

public class UnitAnimationEventHandler : BaseAnimationEventHandler
{
    /// <summary>
    /// Each teleport event is raised with no arguments from its matching animation event; with no
    /// subscribers, raising it does nothing.
    /// </summary>
    public event System.Action OnTeleportOutStart;
    public event System.Action OnTeleportOutEnd;
    
    public event System.Action OnTeleportInStart;
    public event System.Action OnTeleportInEnd;
    
    public Relay OnWakeAnimEnd = new Relay();
    
    // called by animator
    private void OnAttackAnimationHit()
    {
        
    }
    
    private void OnWeaponSwing(int swingNumber)
    {
        // The Unit is looked up on every call; its entity is null while the unit is pooled, and
        // the check below skips that case.
        var entity = GetComponentInParent<Unit>().entity;

        if (entity != null)
        {
            entity.weapon.value.OnWeaponSwing(entity, swingNumber);
            PlaySound(entity.unit.data.onAttackHitSFX);
        }
    }

    private void OnDeathAnimationEnd()
    {
    }

    private void OnSwapApplyTint()
    {
        // Tints to white over 0.2 seconds with an out-cubic ease; the tint is removed again when
        // teleport-out ends.
        GetComponentInParent<SpriteRendererTinter>().ApplyTint(Color.white, 0.2f, global::DG.Tweening.Ease.OutCubic);
    }

    private void AnimationEvent_OnWakeAnimEnd()
    {
        OnWakeAnimEnd.Dispatch();
    }

    private void AnimationEvent_OnTeleportOutStart()
    {
        OnTeleportOutStart?.Invoke();
    }

    private void AnimationEvent_OnTeleportOutEnd()
    {
        OnTeleportOutEnd?.Invoke();
        GetComponentInParent<SpriteRendererTinter>().RemoveTint(Color.white, 0.2f, global::DG.Tweening.Ease.OutCubic);
    }


    private void AnimationEvent_OnTeleportInStart()
    {
        OnTeleportInStart?.Invoke();
    }

    private void AnimationEvent_OnTeleportInEnd()
    {
        OnTeleportInEnd?.Invoke();
    }

    private void AnimationEvent_Footstep()
    {
        var entity = GetComponentInParent<Unit>().entity;
        // Entities without a position play no footstep.
        if (!entity.hasPosition) return;

        var currentSceneType = ScriptingUtils.GetCurrentSceneType();
        // Zero-dimension scenes use the space footstep and skip the environment switch.
        if (currentSceneType == SceneType.ZeroDimension)
        {
            PlayFootstepSound(entity, Contexts.sharedInstance.config.gameConfig.value.sounds.spaceFootstep);
            return;
        }
        else if(currentSceneType == SceneType.Overworld)
        {
            // No land collider at the entity's position is treated as water, which gets the water
            // effect and sound.
            var water = Physics2D.OverlapPoint(entity.position.value, Constants.LayerMask.Land);
            if (!water)
            {
                PlayVFX(Contexts.sharedInstance.config.gameConfig.value.vFX.waterFootstep);
                PlayFootstepSound(entity, Contexts.sharedInstance.config.gameConfig.value.sounds.waterFootstep);
                return;
            }
        }

        // Reached outside the overworld or on land; only Desert has its own sound, and every other
        // environment uses the grassland sound.
        switch (Contexts.sharedInstance.gameState.environment.value)
        {
            case Environment.Desert:
                PlayVFX(Contexts.sharedInstance.config.gameConfig.value.vFX.footstep);
                PlayFootstepSound(entity, Contexts.sharedInstance.config.gameConfig.value.sounds.desertFootstep);
                break;
            case Environment.Grassland:
            case Environment.Cave:
            case Environment.Ruins:
            case Environment.Tomb:
            default:
                PlayVFX(Contexts.sharedInstance.config.gameConfig.value.vFX.footstep);
                PlayFootstepSound(entity, Contexts.sharedInstance.config.gameConfig.value.sounds.grasslandFootstep);
                break;
        }
    }

    private void PlayFootstepSound(GameEntity self, SoundData soundData)
    {
        // Because && binds tighter than ||, this is true for player 0 in single player, for any
        // player-controlled unit in two-player mode, or for any NPC; every other unit stays
        // silent.
        bool playerControlled = Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer && self.isPlayerControlled && self.playerId.value == 0 || Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer && self.isPlayerControlled || self.isNPC;

        if (playerControlled)
        {
            PlaySound(soundData);
        }
    }

    private void AnimationEvent_WaterSplash()
    {
        
    }
}
