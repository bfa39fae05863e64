/*
 * Declares the Entitas component types shared by the game. Context attributes such as Game,
 * Combat, Audio, GUI and GameState decide which entity contexts each component is generated for.
 * Event attributes generate listener interfaces for additions or removals, Unique components allow
 * one entity per context, and index attributes support lookup by value. Components with no fields
 * act as boolean flags on an entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using System.Collections.Generic;
using CatQuest.Data;

//Core
[Game]
public sealed class ViewComponent : IComponent { public GameObject gameObject; public Transform transform; }
/// <summary>
/// Order values rank generated event systems, so the Removed listener (order 0) comes before the
/// Added listener (order 1). PrimaryEntityIndex lets code look up an entity by player ID, and
/// requires each ID to belong to no more than one entity at a time.
/// </summary>
[Game]
[Event(EventTarget.Self, EventType.Added, order: 1)]
[Event(EventTarget.Self, EventType.Removed, order: 0)]
public sealed class PlayerIdComponent : IComponent { [PrimaryEntityIndex] public int value; }
[Game][Combat][Audio]
public sealed class PositionComponent : IComponent { public Vector3 value; }


/// <summary>
/// Marks an entity for removal. The generated cleanup system destroys every entity that carries
/// this flag, and listeners get the event before that cleanup runs.
/// </summary>
[Game][Combat][GameState]
[Event(EventTarget.Self)]
[Cleanup(CleanupMode.DestroyEntity)]
public sealed class DestroyedComponent : IComponent {}


/// <summary>
/// Holds a countdown in seconds, plus a flag that tells whether it should currently tick. It is
/// shared by the Game and Combat contexts, like TimerComplete further down.
/// </summary>
[Game][Combat]
public sealed class TimerComponent : IComponent  { public float remainingTime; public bool update; }

//GUI
[GUI][Unique]
public class GUIBaseComponent : IComponent { public GUIBase value; }
/// <summary>
/// As a Unique component in the GUI context, HUD visibility is stored once, and listeners are
/// notified whenever it changes.
/// </summary>
[GUI][Unique]
[Event(EventTarget.Self)]
public class HUDVisibleComponent : IComponent  { public bool value; }
[GUI][Unique]
public class WorldUIViewControllerComponent : IComponent  { public WorldUIViewController value; }

[GUI]
[Event(EventTarget.Self)]
public class UIInputComponent : IComponent { public int playerID; public UIInputActions action; }


//GAME
[Game]public sealed class CameraFollowTargetComponent : IComponent { public Transform transform; }

/// <summary>
/// The single gold total in GameState. Any replace triggers the generated listeners, so UI can
/// redraw on each change.
/// </summary>
[GameState]
[Event(EventTarget.Self)]
[Unique]
public sealed class GoldComponent : IComponent { public int value; }

[GameState][Unique]
[Event(EventTarget.Self)]
public sealed class DungeonsClearedComponent : IComponent  { public int value; }

/// <summary>
/// A flag with an event. Its presence on a unit is what listeners react to.
/// </summary>
[Game]
[Event(EventTarget.Self)]
public sealed class KilledComponent : IComponent { }

[GameState][Unique]
public class FriendlyReviveEffectComponent : IComponent {}


[Game]
public class ElementalHitComponent : IComponent { public ElementalType value; }

[Game]
public sealed class PlayerControlledComponent : IComponent { }




/// <summary>
/// Holds the data for a requested spawn: the unit level, position, facing and a duration.
/// </summary>
[Game]
public class SpawnCommandComponent : IComponent
{
    public int level;
    public Vector3 position;
    public Vector2 facing;
    public float duration;
}
[Game]
public class UnitLevelComponent : IComponent { public int value; }


/// <summary>
/// Groups a unit's stats by category. Integer stats cover health, damage, defence, resistances and
/// elemental buffs, and float stats cover movement and roll distance. elementalType records the
/// unit's own element.
/// </summary>
[Game]
public sealed class StatsComponent : IComponent
{
    //health
    public IntStat health;
    //mana
    public IntStat mana;
    
    //attack
    public IntStat attack;
    public IntStat magic;
    
    //defence
    public IntStat defence;
    public IntStat shielding;
    
    //attack speed
    public FloatStat moveSpeed;
    public FloatStat rollDistance;
    public IntStat attackSpeed;
    public IntStat increasedAttackSpeed;

    //elementalDefence
    public IntStat fireElementResistance;
    public IntStat iceElementResistance;
    public IntStat lightningElementResistance;
    public IntStat arcaneElementResistance;
    public IntStat physicalResistance;
    public IntStat royalElementResistance;

    //weapon buff
    public IntStat fireElementBuff;
    public IntStat iceElementBuff;
    public IntStat lightningElementBuff;
    public IntStat arcaneElementBuff;
    public IntStat physicalBuff;
    public IntStat royalElementBuff;
    public IntStat magicBuff;

    public ElementalType elementalType;
}

[Game]
public sealed class FacingComponent : IComponent { public Vector2 value; }
/// <summary>
/// FlagPrefix replaces the generated "is" prefix with "Was" for this flag.
/// </summary>
[Game]
[FlagPrefix("Was")]
public sealed class FacingRightComponent : IComponent {}

[Game]
public sealed class SizeComponent : IComponent { public Vector2 value; }


[Game]
public sealed class MoveSpeedComponent : IComponent { public float value; }

[Game]
public sealed class MoveDirectionComponent : IComponent { public Vector2 value; }

[Game]
public sealed class MovableComponent : IComponent { }

[Game]
public class MoveSpeedMultiplierComponent : IComponent { public float value; }

[Game]
public sealed class MovingComponent : IComponent { }

[Game]
public class MoveAccelerationComponent : IComponent { public float value; }


[Game]
public sealed class WeaponComponent : IComponent { public WeaponItemData value; }

[Game]public class AttackRangeComponent : IComponent { public float value; }

[Game]
public class ChargeRangeComponent : IComponent { public float value; }

[Game]
public sealed class Rigidbody2DComponent : IComponent { public Rigidbody2D value; }


[Game]
[Event(EventTarget.Self, EventType.Added)]
public class SpawnedComponent : IComponent {}

[Game]
[Event(EventTarget.Self)]
public sealed class DespawnedComponent : IComponent {}

[Game]
[Event(EventTarget.Self, EventType.Added)]
public class RevivedComponent : IComponent {}


/// <summary>
/// Two events are declared, so listeners hear both when the count is added and when it is removed.
/// </summary>
[Game]
[Event(EventTarget.Self, EventType.Added)]
[Event(EventTarget.Self, EventType.Removed)]
public class ReviveCountComponent : IComponent {public int value;}

[Game]
[Event(EventTarget.Self, EventType.Added)]
public sealed class HealthComponent : IComponent { public int value; }

[Game]
[Event(EventTarget.Self, EventType.Added)]
public sealed class ManaComponent : IComponent { public int value; }


/// <summary>
/// Listeners are notified both when a unit enters combat mode and when it leaves.
/// </summary>
[Game]
[Event(EventTarget.Self, EventType.Removed)]
[Event(EventTarget.Self, EventType.Added)]
public sealed class InCombatModeComponent : IComponent { }


[Game]
public sealed class HitComponent : IComponent { }


[Game]
[Event(EventTarget.Self, EventType.Added)]
public class SpellStatusRefComponent : IComponent { public List<SpellStatusStackEntry> entries; }


[Game]
public class QuestSpawnerComponent : IComponent {}

/// <summary>
/// A one-off request to roll, giving direction, distance and a lifetime that bounds how long the
/// command stays on the entity.
/// </summary>
[Game]
public sealed class RollCommandComponent : IComponent
{
    public Vector2 direction;
    public float distance;
    public float lifetime;
}

[Game]
public sealed class RollingComponent : IComponent {}

/// <summary>
/// The attack request carries a direction and a lifetime, like RollCommand.
/// </summary>
[Game]
public sealed class AttackCommandComponent : IComponent
{
    public Vector2 direction;
    public float lifetime;
}

[Game]
[Event(EventTarget.Self)]
public class AttackAnimationTimeComponent : IComponent
{
    public float value;
}

[Game]
public sealed class AttackingComponent : IComponent {}

/// <summary>
/// The charge movement is described by a direction, a total distance and a duration.
/// </summary>
[Game]
public sealed class ChargeComponent : IComponent
{
    public Vector2 direction;
    public float distance;
    public float duration;
}


[Game]
public class TeleportCommandComponent : IComponent { public Vector3 position; }


[Game]
public class CatnapCommandComponent : IComponent { public float remainingTime; }


[Game]
public sealed class InteractCommandComponent : IComponent { public float lifetime; }

//new combat
[Game]
public sealed class UnitComponent : IComponent { public UnitData data; }

[Game][Combat]
public class TimerCompleteComponent : IComponent { }

/// <summary>
/// Links an entity to a UnitSpawner in the scene and tracks its counts.
/// </summary>
[Game]
public sealed class SpawnerComponent : IComponent
{
    /// <summary>
    /// Making the spawner reference the primary index allows code to look up an entity directly
    /// from a UnitSpawner. Only one entity can carry a given spawner.
    /// </summary>
    [PrimaryEntityIndex]
    public UnitSpawner link;
    public int currentCount;
    public int spawnedCount;
}

/// <summary>
/// Holds the passive modifiers, each an IntStat, such as crit chance, regeneration and the gold and
/// experience bonuses.
/// </summary>
[Game]
public class PassiveStatsComponent : IComponent
{
    public IntStat healpawBuff;
    public IntStat critChance;
    public IntStat manaRegen;
    public IntStat lifeSteal;
    public IntStat expIncrease;
    public IntStat goldIncrease;
    public IntStat goldSteal;
    public IntStat spellCostReduction;
}

[Game]
public class HealAmountComponent : IComponent {public int value;}

[Game]
public class ManaAmountComponent : IComponent {public int value;}


[Game]
public class UnitSizeComponent : IComponent{ public float value;}
[Game]
public class EnemyHPBarComponent : IComponent { public EnemyHpBar value; }

[Game]
public class EquippedSpellComponent : IComponent { public SpellData value; }
