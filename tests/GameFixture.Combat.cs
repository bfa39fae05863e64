using System;
using System.Linq;
using CatQuest.Data;
using Rewired;
using UnityEngine;

/// <summary>
/// The combat jobs' part of the overworld's content: the heroes' progress as a save on disk holds
/// it (worn items, spells in their slots, royal arts), the items and spells as their databases
/// hold them, and what the combat views show.
/// </summary>
internal sealed partial class GameFixture
{
    /// <summary>
    /// The first save slot as an earlier run left it on disk, before Start: the overworld loads it
    /// as it wakes (a save without play time still wakes the heroes at the spawn points).
    /// </summary>
    public void SavedProgress(Action<SavedGame> progress)
    {
        var save = new SavedGame(Constants.Paths.SavedGame1);
        progress(save);
        BootFixture.SaveOnDisk(save);
    }

    /// <summary>An item of the equipment database with one passive ability.</summary>
    public static Equipment Item(string name, EquipmentPartType part, PassiveType passive = PassiveType.None, int value = 0)
    {
        var item = BootFixture.Asset<EquipmentItemData>(name);
        item.Guid = name;
        item.partType = part;
        item.passiveAbility = new EquipmentItemData.PassiveAbility { type = passive, intValue = value };
        EquipmentDatabase.Instance.entries.Add(item);
        return new Equipment(item);
    }

    /// <summary>A spell of the spell database, attained at level 1.</summary>
    public static SpellAttained Attained(SpellData spell)
    {
        spell.Guid = spell.name;
        SpellDatabase.Instance.entries.Add(spell);
        return new SpellAttained { data = spell, level = 1 };
    }

    /// <summary>Player 0 holds the stick at the direction while he presses the action's button.</summary>
    public static void PressToward(PlayerAction action, Vector2 direction)
    {
        Player player = ReInput.players.GetPlayer(0);
        player.SetAxis((int)PlayerAction.MoveHorizontal, direction.x);
        player.SetAxis((int)PlayerAction.MoveVertical, direction.y);
        Press(action);
        player.SetAxis((int)PlayerAction.MoveHorizontal, 0f);
        player.SetAxis((int)PlayerAction.MoveVertical, 0f);
    }

    /// <summary>The unit's current state's clip plays on to the normalized time (OnStateUpdate there).</summary>
    public static void PlayTo<T>(GameEntity unit, float normalizedTime) where T : StateMachineBehaviour
    {
        Animator animator = unit.unitViewController.value.model.animator;
        animator.Update(normalizedTime - animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
        animator.GetBehaviour<T>().OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
    }

    /// <summary>The cat's attack as the player and the engine give it: the button, the attack state, the clip's swing event.</summary>
    public static void CatSwings(int swingNumber)
    {
        Press(PlayerAction.Attack);
        Enter<UnitAttackAnimatorStateBehaviour>(Cat, "Attack");
        AnimationEvent(Cat, "OnWeaponSwing", swingNumber);
        BootFixture.Frame();
    }

    /// <summary>A monster's attack as the engine plays it: its attack state, its clip played through the hit to the end.</summary>
    public static void MonsterAttack(GameEntity monster)
    {
        Enter<UnitAttackAnimatorStateBehaviour>(monster, "Attack");
        PlayToEnd<UnitAttackAnimatorStateBehaviour>(monster);
    }

    /// <summary>The texts of the combat texts on show (damage numbers, heals and the like).</summary>
    public static string[] CombatTexts()
    {
        return UnityEngine.Object.FindObjectsOfType<CombatTextBehaviour>().Where(t => t.gameObject.activeSelf).Select(t => t.textMesh.text).ToArray();
    }

    /// <summary>A plain shot: one motion phase at speed 10, its effects the config's blank one.</summary>
    public ProjectileLaunchParams Shot()
    {
        var motion = BootFixture.Asset<ProjectileMotionData>("Shot");
        motion.motionPhases = new[] { new CatQuest.Projectiles.MotionPhase { speed = 10f, maxSpeed = 10f } };
        var skin = BootFixture.WithAssets(BootFixture.Asset<ProjectileSkinData_Basic>("ShotSkin"));
        skin.vfxOnAttack.prefab = skin.vfxOnHit.prefab = Config.hitVFXData.prefab;
        return new ProjectileLaunchParams { projectileSkinData = skin, projectileMotionData = motion };
    }
}
