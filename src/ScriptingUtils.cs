/*
 * Static helpers for scripted gameplay that read and write the shared Contexts instance: player
 * and quest-unit lookups, teleports, camera look-at tweens, scene-type and environment
 * classification, game-state flag toggles, loot drops, level-based stat scaling, and platform and
 * input queries. The teleport helpers set unit flags that Interactable consumes on its next
 * trigger entry, so a unit that lands on a portal or interactable does not fire it at once.
 * CameraLookAt disables ProCamera2D and hides trackers, and only CameraUnlook's completion
 * restores both, so the two are used as a pair. The one-slot collider buffer is static state
 * shared by every TeleporterTeleport call.
 */
using System;
using CatQuest;
using CatQuest.Data;
using CQ2;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Entitas;
using Gardaro.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;
using Rewired;
using Environment = CQ2.Environment;

public class ScriptingUtils
{
    /// <summary>
    /// Single-element buffer for the non-allocating overlap query, so only the first hit is ever
    /// seen.
    /// </summary>
    private static Collider2D[] colliders = new Collider2D[1];

    public static Vector2 GetFacing(bool faceRight, bool faceBack)
    {
        // Each axis is ±1, so normalizing gives a diagonal unit vector; for example, right and
        // back gives about (0.707, 0.707).
        return new Vector2(faceRight ? 1 : -1, faceBack ? 1 : -1).normalized;
    }

    public static GameEntity GetPlayerEntity(PlayerCharacter playerCharacter)
    {
        return Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
    }

    public static GameEntity GetPlayerEntity(int playerId)
    {
        return Contexts.sharedInstance.game.GetEntityWithPlayerId(playerId);
    }

    // NOTE: This fsmVariableName is the name of the FSM **variable** in Playmaker.
    public static void StoreUnitInContext(string fsmVariableName, QuestID questID, GameEntity entity)
    {
        Contexts.sharedInstance.quest.CreateQuestUnit(fsmVariableName, questID, entity);
    }

    public static QuestEntity GetUnitInContext(string fsmVariableName)
    {
        return Contexts.sharedInstance.quest.GetEntityWithQuestUnitFsmVariableName(fsmVariableName);
    }

    public static void DestroyUnitInContext(string fsmVariableName)
    {
        var entity = GetUnitInContext(fsmVariableName);
        // Does nothing when no quest unit is stored under that variable name.
        if (entity != null) entity.Destroy();
    }

    public static void Teleport(GameEntity entity, Vector3 position, Vector2 facing)
    {
        // Position goes through a command component for another system to apply, while facing is
        // written immediately.
        entity.ReplaceTeleportCommand(position);
        entity.facing.value = facing;
    }

    public static void TeleportToPortal(GameEntity entity, Vector3 position, Vector2 facing)
    {
        var viewController = entity.unitViewController.value;
        // Killing DOTween tweens on the rigidbody first keeps a running tween from moving the unit
        // after the jump. Rigidbody, transform and position component are then all set, so
        // physics, view and ECS state agree at once.
        viewController.rb.DOKill();
        viewController.rb.position = position;
        entity.view.transform.position = position;
        entity.position.value = position;
        entity.facing.value = facing;

        // prevent the player from instantly triggering the portal in which they were teleported in
        entity.unitFlags.value |= UnitFlags.CannotTriggerPortal;

        // Only camera-followed, non-AI units make the camera recompute its targets' midpoint and
        // recenter there.
        if (entity.hasCameraFollowTarget && !entity.isAIPlayer)
        {
            ProCamera2D.Instance.RecalculateTargetsMidPoint();
            ProCamera2D.Instance.CenterOnTargets();
        }
    }

    public static void TeleporterTeleport(GameEntity e, Vector3 position, Vector2 facing)
    {
        var viewController = e.unitViewController.value;
        viewController.rb.DOKill();
        viewController.rb.position = position;
        e.view.transform.position = position;
        e.position.value = position;
        e.facing.value = facing;

        if (e.hasCameraFollowTarget && !e.isAIPlayer)
        {
            ProCamera2D.Instance.RecalculateTargetsMidPoint();
            ProCamera2D.Instance.CenterOnTargets();
        }

        // Unlike TeleportToPortal, the suppression flag is set only when a portal, checkpoint or
        // interactable collider overlaps a circle at the landing point with the unit's rigidbody
        // collider radius. Interactable then ignores that unit's next entry and clears the flag.
        var overlaps = Physics2D.OverlapCircleNonAlloc(position, e.unitViewController.value.rbCollider.radius, colliders, Constants.LayerMask.Trigger);
        if (overlaps > 0)
        {
            // Only the first overlapping collider is inspected because the buffer holds one.
            var go = colliders[0].gameObject;
            var newtrigger = go.GetComponent<PortalTrigger>() != null || go.GetComponent<CheckpointTrigger>() != null || go.GetComponent<Interactable>() != null;
            if (newtrigger) e.unitFlags.value |= UnitFlags.CannotTriggerInteractable;
        }

        if (e.hasCharge) e.RemoveCharge();
        if (e.hasRollCommand) e.RemoveRollCommand();
    }

    // returns true if no key is required to unlock, or if a key is required to unlock and the player has that key
    public static bool IsTriggerUnlocked(GameTrigger trigger)
    {
        bool hasRequiredKey = trigger.requiredKey != null;
        if (!hasRequiredKey) return true;

        bool playerHasRequiredKey = Contexts.sharedInstance.gameState.PlayerHasKey(trigger.requiredKey);
        return playerHasRequiredKey;
    }

    public static MonsterType GetMonsterTypeFromName(string name)
    {
        // Suffixes are compared ordinally in order. "XFlying2" does not end in "Flying", so it
        // falls through to the Flying2 check. A name with no listed suffix throws instead of
        // returning a default.
        if (name.EndsWith("Basic", StringComparison.Ordinal))
            return MonsterType.Basic;
        if (name.EndsWith("Flying", StringComparison.Ordinal))
            return MonsterType.Flying;
        if (name.EndsWith("Flying2", StringComparison.Ordinal))
            return MonsterType.Flying2;
        if (name.EndsWith("Shooter", StringComparison.Ordinal))
            return MonsterType.Shooter;
        if (name.EndsWith("Dragon", StringComparison.Ordinal))
            return MonsterType.Dragon;
        if (name.EndsWith("Water", StringComparison.Ordinal))
            return MonsterType.Water;
        if (name.EndsWith("Humanoid", StringComparison.Ordinal))
            return MonsterType.Humanoid;
        if (name.EndsWith("Aelius", StringComparison.Ordinal))
            return MonsterType.Aelius;

        throw new Exception(string.Format("Cannot get MonsterType, prefab does not have a proper name {0}", name));
    }

    public static EquippedItem GetEquippedItemOnCharacter(PlayerCharacter character, EquipmentPartType equipmentPartType)
    {
        var gameState = Contexts.sharedInstance.gameState;
        
        var equippedItems = gameState.equippedItems;

        // Any character other than Cat reads the dog's items. The part type's integer value
        // indexes the array directly, so it must be within the array's length.
        var items = (character == PlayerCharacter.Cat) ? equippedItems.cat : equippedItems.dog;
        var item = items[(int)equipmentPartType];

        return item;
    }

    public static SpellAttained[] GetEquippedSpellsOnCharacter(PlayerCharacter character)
    {
        var gameState = Contexts.sharedInstance.gameState;

        var equippedSpells = gameState.equippedSpells;
        // Any character other than Cat gets the dog's spells.
        var spells = (character == PlayerCharacter.Cat) ? equippedSpells.catSpells : equippedSpells.dogSpells;

        return spells;
    }

    public static SceneType GetCurrentSceneType()
    {
        var sceneName = SceneManager.GetActiveScene().name;
        return GetSceneTypeFromName(sceneName);
    }

    public static SceneType GetSceneTypeFromName(string sceneName)
    {
        // Prefixes are tested before the Subscene substring, so a name like "CaveSubscene" counts
        // as Cave. A name that matches nothing gives None.
        if (sceneName.StartsWith("Cave", StringComparison.Ordinal)) return SceneType.Cave;
        if (sceneName.StartsWith("Ruins", StringComparison.Ordinal)) return SceneType.Ruins;
        if (sceneName.StartsWith("Tomb", StringComparison.Ordinal)) return SceneType.Tomb;
        if (sceneName.StartsWith("Interior", StringComparison.Ordinal)) return SceneType.Interior;
        if (sceneName.StartsWith("MainOverworld", StringComparison.Ordinal)) return SceneType.Overworld;
        if (sceneName.StartsWith("ZeroDimension", StringComparison.Ordinal)) return SceneType.ZeroDimension;
        if (sceneName.Contains("Subscene")) return SceneType.Subscene;
        return SceneType.None;
    }

    public static void CameraLookAt(Vector3 targetPosition, float duration, Ease ease, TweenCallback onComplete)
    {
        var contexts = Contexts.sharedInstance;
        // Trackers stay hidden until CameraUnlook's completion callback shows them again.
        contexts.gUI.gUIBase.value.SetTrackersVisible(false);

        // pause camera script so we get the right y position
        ProCamera2D.Instance.enabled = false;
        // The camera's Y offset is added so the framing matches normal following, and z is
        // overwritten with a fixed value.
        targetPosition += new Vector3(0f, ProCamera2D.Instance.OffsetY, 0f);
        targetPosition.z = -3.5f;

        // Late update with independent update means the tween ignores time scale, so it still
        // moves when time scale is zero. onComplete fires when the camera arrives.
        ProCamera2D.Instance.GameCamera.transform.DOMove(targetPosition, duration).SetEase(ease).SetUpdate(UpdateType.Late, true).OnComplete(onComplete);

        contexts.worldGrid.ReplaceWorldGridActivePosition(targetPosition);
    }

    public static void CameraUnlook(float duration, Ease ease, TweenCallback onComplete)
    {
        // Unlook reuses CameraLookAt to tween back to the targets' midpoint. The midpoint is
        // recalculated first because the disabled camera script has not tracked the players during
        // the look.
        ProCamera2D.Instance.RecalculateTargetsMidPoint();
        var targetPosition = ProCamera2D.Instance.TargetsMidPoint;

        CameraLookAt(targetPosition, duration, ease, () =>
        {
            var contexts = Contexts.sharedInstance;
            contexts.gUI.gUIBase.value.SetTrackersVisible(true);

            // re-enable camera script
            ProCamera2D.Instance.enabled = true;

            // Moving instantly to the camera's current XY position brings ProCamera2D's state in
            // line with where the tween left the camera.
            var p = (Vector2)ProCamera2D.Instance.GameCamera.transform.position;
            ProCamera2D.Instance.MoveCameraInstantlyToPosition(p);

            // The caller's callback runs last, after trackers and the camera script are restored.
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    // 0 duration means instant
    public static void ApplySpellEffectTint(GameEntity target, OverTimeEffect effect, float duration = 0f)
    {
        // Effects without a tint are skipped, as are targets without a view controller. A zero
        // duration applies the tint instantly.
        if (effect.tint == null || !target.hasUnitViewController) return;

        target.unitViewController.value.model.tinter.ApplyTint(effect.tint.color, duration, Ease.Linear);
    }

    // 0 duration means instant
    public static void RemoveSpellEffectTint(GameEntity target, OverTimeEffect effect, float duration = 0f)
    {
        // Removal also requires the model object. Unity's implicit bool check is false for
        // destroyed objects.
        if (effect.tint == null || !target.hasUnitViewController || !target.unitViewController.value.model) return;

        target.unitViewController.value.model.tinter.RemoveTint(effect.tint.color, duration, Ease.Linear);
    }

    public static Environment GetEnvironmentForSceneType(SceneType sceneType)
    {
        switch (sceneType)
        {
            case SceneType.Cave: return Environment.Cave;
            case SceneType.Ruins: return Environment.Ruins;
            case SceneType.Tomb: return Environment.Tomb;
            case SceneType.Interior: return Environment.Interior;
            case SceneType.Subscene: return Environment.Subscene;
            case SceneType.ZeroDimension: return Environment.ZeroDimension;
            // Overworld and None both fall to the Grassland default.
            default: return Environment.Grassland;
        }
    }

    public static Environment GetEnvironment(Vector3 p1Pos, Vector3 p2Pos, SceneType sceneType = SceneType.None)
    {
        // With no scene type given, the active scene's name decides it.
        if (sceneType == SceneType.None) sceneType = GetCurrentSceneType();

        if (sceneType == SceneType.Overworld)
        {
            // On the overworld the players' average Y decides: p1 at y=-4 and p2 at y=2 average
            // -1, which is below zero, so the result is Forest.
            var middleY = (p1Pos.y + p2Pos.y) / 2f;
            var isForest = middleY < 0;
            return isForest ? Environment.Forest : Environment.Grassland;
        }
        else
        {
            return GetEnvironmentForSceneType(sceneType);
        }
    }

    public static Environment GetEnvironment(Vector3 position)
    {
        // This single-position form skips the scene check and always applies the overworld Y rule.
        var isForest = position.y < 0;
        return isForest ? Environment.Forest : Environment.Grassland;
    }

    public static void TriggersOff()
    {
        var gameState = Contexts.sharedInstance.gameState;
        var flags = gameState.gameStateFlags.value;
        // Setting TriggersOff disables triggers, so TriggersOn clears the flag. Replacing the
        // component, instead of mutating the value, raises Entitas replace events for any reactive
        // listeners. The MonsterChest pair works the same way.
        flags = flags.SetGameStateFlag(GameStateFlags.TriggersOff);
        
        gameState.ReplaceGameStateFlags(flags);
    }

    public static void TriggersOn()
    {
        var gameState = Contexts.sharedInstance.gameState;
        var flags = gameState.gameStateFlags.value;
        flags = flags.UnsetGameStateFlag(GameStateFlags.TriggersOff);

        gameState.ReplaceGameStateFlags(flags);
    }

    public static void MonsterChestOn()
    {
        var gameState = Contexts.sharedInstance.gameState;
        var flags = gameState.gameStateFlags.value;
        flags = flags.UnsetGameStateFlag(GameStateFlags.MonsterChestOff);

        gameState.ReplaceGameStateFlags(flags);
    }

    public static void MonsterChestOff()
    {
        var gameState = Contexts.sharedInstance.gameState;
        var flags = gameState.gameStateFlags.value;
        flags = flags.SetGameStateFlag(GameStateFlags.MonsterChestOff);

        gameState.ReplaceGameStateFlags(flags);
    }

    public static void SpawnDrops(UnitData data, int level, Vector3 position)
    {
        // Gold
        if (data.numberGoldOrbsDropped > 0 && data.baseGoldDrop > 0)
        {
            var dropAmount = Formula.GetGoldDropAmount(level, data.baseGoldDrop);
            // The total is split evenly and floored, so a remainder is lost: 10 gold over 3 orbs
            // gives 3 per orb, 9 in total.
            var dividedAmount = Mathf.FloorToInt(dropAmount / data.numberGoldOrbsDropped);
            for (var i = 0; i < data.numberGoldOrbsDropped; i++)
            {
                Contexts.sharedInstance.game.CreateCollectibleDrop(Collectible.CollectibleType.GOLD, position, dividedAmount, true);
            }
        }

        // EXP
        var config = Contexts.sharedInstance.config.gameConfig.value;
        if (data.numberExpOrbsDropped > 0 && data.baseExpDrop > 0)
        {
            // EXP, unlike gold, also scales with the config's per-level multiplier.
            var expMultiplier = config.expDropMultiplierPerLevel;
            var dropAmount = Formula.GetExpDropAmount(level, data.baseExpDrop, expMultiplier);
            var dividedAmount = Mathf.FloorToInt(dropAmount / data.numberExpOrbsDropped);
            for (var i = 0; i < data.numberExpOrbsDropped; i++)
            {
                Contexts.sharedInstance.game.CreateCollectibleDrop(Collectible.CollectibleType.EXP, position, dividedAmount, true);
            }
        }
    }

    public static void UpdateUnitStats(GameEntity entity, int level)
    {
        var config = Contexts.sharedInstance.config.gameConfig.value;
        var unitData = entity.unit.data;

        // Players use the global player multipliers. Monsters use their unit data's multipliers
        // only when overrideGrowthMultipliers is set, and otherwise the config's monster values.
        var healthGrowthMultiplier = entity.isMonster ? GetMonsterHealthGrowthMultiplier(unitData, config) : config.playerHealthGrowthMultiplier;
        var attackGrowthMultiplier = entity.isMonster ? GetMonsterAttackGrowthMultiplier(unitData, config) : config.playerAttackGrowthMultiplier;
        var magicGrowthMultiplier = entity.isMonster ? GetMonsterMagicGrowthMultiplier(unitData, config) : config.playerMagicGrowthMultiplier;

        entity.stats.health.baseValue = Formula.GetStatValue(unitData.health, healthGrowthMultiplier, level);
        entity.stats.attack.baseValue = Formula.GetStatValue(unitData.attack, attackGrowthMultiplier, level);
        entity.stats.magic.baseValue = Formula.GetStatValue(unitData.magic, magicGrowthMultiplier, level);
        // Current health is set to the recomputed health stat, so calling this after a level
        // change restores health fully.
        entity.health.value = entity.stats.health.Value;
    }

    private static float GetMonsterHealthGrowthMultiplier(UnitData unitData, GameConfigData configData)
    {
        return unitData.overrideGrowthMultipliers ? unitData.healthGrowthMultiplier : configData.monsterHealthGrowthMultiplier;
    }

    private static float GetMonsterAttackGrowthMultiplier(UnitData unitData, GameConfigData configData)
    {
        return unitData.overrideGrowthMultipliers ? unitData.attackGrowthMultiplier : configData.monsterAttackGrowthMultiplier;
    }

    private static float GetMonsterMagicGrowthMultiplier(UnitData unitData, GameConfigData configData)
    {
        return unitData.overrideGrowthMultipliers ? unitData.magicGrowthMultiplier : configData.monsterMagicGrowthMultiplier;
    }

    public static Platform GetPlatform()
    {
        Platform platform = Platform.Unsupported;
        switch (Application.platform)
        {
            // The Windows player, Windows editor and macOS editor all map to Windows. Any runtime
            // not listed returns Unsupported.
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
                platform = Platform.Windows;
                break;
            case RuntimePlatform.OSXPlayer:
                platform = Platform.MacOS;
                break;
            case RuntimePlatform.PS4:
                platform = Platform.PS4;
                break;
            case RuntimePlatform.Switch:
                platform = Platform.Switch;
                break;
            case RuntimePlatform.XboxOne:
                platform = Platform.XboxOne;
                break;
            case RuntimePlatform.IPhonePlayer:
                platform = Platform.iOS;
                break;
            case RuntimePlatform.Android:
                platform = Platform.Android;
                break;
            case RuntimePlatform.tvOS:
                platform = Platform.tvOS;
                break;
            default:
                platform = Platform.Unsupported;
                break;
        }
        return platform;
    }

    public static bool IsKBMAssignedToPlayer(int playerID)
    {
        var player = Rewired.ReInput.players.GetPlayer(playerID);
        // True when Rewired has a keyboard or a mouse assigned to that player.
        return player.controllers.hasKeyboard || player.controllers.hasMouse;
    }
}
