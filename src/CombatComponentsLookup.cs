/// <summary>
/// Maps each Combat component to a fixed integer index and holds parallel arrays of display names
/// and runtime types that the Combat context is built from. Index N, its name at componentNames[N]
/// and its type at componentTypes[N] all describe the same component, so the three lists must stay
/// in the same order. The entries are sorted by component type name. That is why Spell (23) follows
/// SpellCommand (22) and Timer (39) follows TimerComplete (38).
/// </summary>
public static class CombatComponentsLookup {

    /// <summary>
    /// Entities store components in an array indexed by these constants, so Damage = 8 means the
    /// damage component lives in slot 8. Adding or removing a component shifts every later index.
    /// </summary>
    public const int Attack = 0;
    public const int AttackHit = 1;
    public const int AttackTell = 2;
    public const int CamShakeIntensity = 3;
    public const int Cleanup = 4;
    public const int Collider = 5;
    public const int CombatDestroyedListener = 6;
    public const int CriticalHit = 7;
    public const int Damage = 8;
    public const int DamageType = 9;
    public const int Destroyed = 10;
    public const int Heal = 11;
    public const int ManaRegen = 12;
    public const int Position = 13;
    public const int ProjectileHit = 14;
    public const int ProjectileStats = 15;
    public const int SensedBy = 16;
    public const int Sensor = 17;
    public const int Source = 18;
    public const int SpellAreaCommand = 19;
    public const int SpellAreaEffect = 20;
    public const int SpellCasterStats = 21;
    public const int SpellCommand = 22;
    public const int Spell = 23;
    public const int SpellData = 24;
    public const int SpellEffectProcessed = 25;
    public const int SpellHit = 26;
    public const int SpellInstantEffect = 27;
    public const int SpellLevel = 28;
    public const int SpellOverTimeEffect = 29;
    public const int SpellPosition = 30;
    public const int SpellRemoveEffect = 31;
    public const int SpellSlot = 32;
    public const int SpellStatModifier = 33;
    public const int SpellStatusStack = 34;
    public const int SpellTicks = 35;
    public const int SpellViewController = 36;
    public const int Target = 37;
    public const int TimerComplete = 38;
    public const int Timer = 39;
    public const int TrapTerminate = 40;
    public const int WeaponSwingNumber = 41;

    /// <summary>
    /// Equals the count of constants above (0 through 41) and sizes each entity's component array,
    /// so it must grow with any new constant.
    /// </summary>
    public const int TotalComponents = 42;

    /// <summary>
    /// Names without the Component suffix, passed to ContextInfo by CombatContext for display. For
    /// example, componentNames[8] is "Damage" and componentNames[23] is "Spell".
    /// </summary>
    public static readonly string[] componentNames = {
        "Attack",
        "AttackHit",
        "AttackTell",
        "CamShakeIntensity",
        "Cleanup",
        "Collider",
        "CombatDestroyedListener",
        "CriticalHit",
        "Damage",
        "DamageType",
        "Destroyed",
        "Heal",
        "ManaRegen",
        "Position",
        "ProjectileHit",
        "ProjectileStats",
        "SensedBy",
        "Sensor",
        "Source",
        "SpellAreaCommand",
        "SpellAreaEffect",
        "SpellCasterStats",
        "SpellCommand",
        "Spell",
        "SpellData",
        "SpellEffectProcessed",
        "SpellHit",
        "SpellInstantEffect",
        "SpellLevel",
        "SpellOverTimeEffect",
        "SpellPosition",
        "SpellRemoveEffect",
        "SpellSlot",
        "SpellStatModifier",
        "SpellStatusStack",
        "SpellTicks",
        "SpellViewController",
        "Target",
        "TimerComplete",
        "Timer",
        "TrapTerminate",
        "WeaponSwingNumber"
    };

    /// <summary>
    /// Runtime type for each index. For example, componentTypes[25] is SpellEffectProcessed, the
    /// one type listed here whose name lacks the Component suffix.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(AttackComponent),
        typeof(AttackHitComponent),
        typeof(AttackTellComponent),
        typeof(CamShakeIntensityComponent),
        typeof(CleanupComponent),
        typeof(ColliderComponent),
        typeof(CombatDestroyedListenerComponent),
        typeof(CriticalHitComponent),
        typeof(DamageComponent),
        typeof(DamageTypeComponent),
        typeof(DestroyedComponent),
        typeof(HealComponent),
        typeof(ManaRegenComponent),
        typeof(PositionComponent),
        typeof(ProjectileHitComponent),
        typeof(ProjectileStatsComponent),
        typeof(SensedByComponent),
        typeof(SensorComponent),
        typeof(SourceComponent),
        typeof(SpellAreaCommandComponent),
        typeof(SpellAreaEffectComponent),
        typeof(SpellCasterStatsComponent),
        typeof(SpellCommandComponent),
        typeof(SpellComponent),
        typeof(SpellDataComponent),
        typeof(SpellEffectProcessed),
        typeof(SpellHitComponent),
        typeof(SpellInstantEffectComponent),
        typeof(SpellLevelComponent),
        typeof(SpellOverTimeEffectComponent),
        typeof(SpellPositionComponent),
        typeof(SpellRemoveEffectComponent),
        typeof(SpellSlotComponent),
        typeof(SpellStatModifierComponent),
        typeof(SpellStatusStackComponent),
        typeof(SpellTicksComponent),
        typeof(SpellViewControllerComponent),
        typeof(TargetComponent),
        typeof(TimerCompleteComponent),
        typeof(TimerComponent),
        typeof(TrapTerminateComponent),
        typeof(WeaponSwingNumberComponent)
    };
}
