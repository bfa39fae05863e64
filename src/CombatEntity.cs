/// <summary>
/// Gives a combat entity typed access to its components, each found at a fixed index taken from
/// CombatComponentsLookup. Data components get a getter, a has-check, and Add, Replace and Remove
/// methods. Add and Replace both take an instance from CreateComponent, overwrite every field from
/// the arguments, and pass it to AddComponent or ReplaceComponent, so a recycled instance never
/// keeps old field values. Marker components are exposed as bool properties whose setter adds or
/// removes the component, and does nothing when the entity is already in the requested state. When
/// a marker is added, an instance popped from that index's component pool is used if there is one;
/// otherwise the entity gets one of the static instances declared at the end, which all entities
/// share. The destroyed-listener component holds a list that can also be grown or shrunk one
/// listener at a time.
/// </summary>
public sealed class CombatEntity : Entitas.Entity, IAttackTellEntity, ICleanupEntity, IDestroyedEntity, IPositionEntity, IProjectileStatsEntity, ISpellDataEntity, ISpellSlotEntity, ITimerCompleteEntity, ITimerEntity, IMultiCleanupEntity, Entitas.IEntity, Entitas.IAERC {

    /// <summary>
    /// True exactly when the Attack component is present. Setting the property adds or removes that
    /// component. Assigning the value it already has does nothing, so setting true twice never
    /// tries to attach the component a second time.
    /// </summary>
    public bool isAttack {
        get { return HasComponent(CombatComponentsLookup.Attack); }
        set {
            // This comparison means AddComponent is only called on an entity without the marker,
            // and RemoveComponent only on an entity that has it.
            if (value != isAttack) {
                const int index = CombatComponentsLookup.Attack;
                if (value) {
                    // A pooled instance is used first. If the pool is empty, the static
                    // attackComponent is attached instead, so several entities can hold the same
                    // object.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : attackComponent;

                    AddComponent(index, component);
                } else {
                    // This is reached only when the entity currently has the marker, because of
                    // the comparison above.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same guarded toggle as isAttack, but on the AttackHit index. Reading it costs one
    /// HasComponent lookup.
    /// </summary>
    public bool isAttackHit {
        get { return HasComponent(CombatComponentsLookup.AttackHit); }
        set {
            if (value != isAttackHit) {
                const int index = CombatComponentsLookup.AttackHit;
                if (value) {
                    // If the AttackHit pool is empty, the shared attackHitComponent is the object
                    // that gets attached.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : attackHitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Casts whatever GetComponent returns at the AttackTell index. Check hasAttackTell first,
    /// because this getter assumes the component is there.
    /// </summary>
    public AttackTellComponent attackTell { get { return (AttackTellComponent)GetComponent(CombatComponentsLookup.AttackTell); } }
    public bool hasAttackTell { get { return HasComponent(CombatComponentsLookup.AttackTell); } }

    /// <summary>
    /// Attaches an AttackTellComponent holding newValue. The entity must not already have
    /// AttackTell, because Entitas AddComponent rejects an index that is already filled. Use
    /// ReplaceAttackTell to overwrite.
    /// </summary>
    public void AddAttackTell(AttackTell newValue) {
        var index = CombatComponentsLookup.AttackTell;
        // CreateComponent may return a recycled instance, so value is assigned before the
        // component is attached.
        var component = (AttackTellComponent)CreateComponent(index, typeof(AttackTellComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a new instance instead of changing the attached one, so ReplaceComponent receives a
    /// different object. If AttackTell is missing, ReplaceComponent adds it.
    /// </summary>
    public void ReplaceAttackTell(AttackTell newValue) {
        var index = CombatComponentsLookup.AttackTell;
        var component = (AttackTellComponent)CreateComponent(index, typeof(AttackTellComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// The entity must currently have AttackTell. Entitas RemoveComponent does not accept an empty
    /// index.
    /// </summary>
    public void RemoveAttackTell() {
        RemoveComponent(CombatComponentsLookup.AttackTell);
    }

    /// <summary>
    /// Typed view of the CamShakeIntensity component. Its data field is level, not value.
    /// </summary>
    public CamShakeIntensityComponent camShakeIntensity { get { return (CamShakeIntensityComponent)GetComponent(CombatComponentsLookup.CamShakeIntensity); } }
    public bool hasCamShakeIntensity { get { return HasComponent(CombatComponentsLookup.CamShakeIntensity); } }

    /// <summary>
    /// Stores newLevel in level. For example, AddCamShakeIntensity(3) leaves
    /// camShakeIntensity.level at 3.
    /// </summary>
    public void AddCamShakeIntensity(int newLevel) {
        var index = CombatComponentsLookup.CamShakeIntensity;
        var component = (CamShakeIntensityComponent)CreateComponent(index, typeof(CamShakeIntensityComponent));
        component.level = newLevel;
        AddComponent(index, component);
    }

    /// <summary>
    /// Even when the level is unchanged, this still builds a new instance and routes it through
    /// ReplaceComponent.
    /// </summary>
    public void ReplaceCamShakeIntensity(int newLevel) {
        var index = CombatComponentsLookup.CamShakeIntensity;
        var component = (CamShakeIntensityComponent)CreateComponent(index, typeof(CamShakeIntensityComponent));
        component.level = newLevel;
        ReplaceComponent(index, component);
    }

    public void RemoveCamShakeIntensity() {
        RemoveComponent(CombatComponentsLookup.CamShakeIntensity);
    }

    /// <summary>
    /// Backed by the Cleanup index, even though the property name differs. Setting it to true
    /// attaches the marker and setting it to false detaches it.
    /// </summary>
    public bool markedForCleanup {
        get { return HasComponent(CombatComponentsLookup.Cleanup); }
        set {
            if (value != markedForCleanup) {
                const int index = CombatComponentsLookup.Cleanup;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // If the pool is empty, the shared static cleanupComponent is attached.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : cleanupComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component that wraps a Unity Collider2D. Check hasCollider before reading it.
    /// </summary>
    public ColliderComponent collider { get { return (ColliderComponent)GetComponent(CombatComponentsLookup.Collider); } }
    public bool hasCollider { get { return HasComponent(CombatComponentsLookup.Collider); } }

    /// <summary>
    /// Stores the Collider2D reference exactly as given. No null check is made here, so a null
    /// collider is stored as null.
    /// </summary>
    public void AddCollider(UnityEngine.Collider2D newValue) {
        var index = CombatComponentsLookup.Collider;
        var component = (ColliderComponent)CreateComponent(index, typeof(ColliderComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps in a new component holding the given collider reference. It works whether or not
    /// Collider was already present.
    /// </summary>
    public void ReplaceCollider(UnityEngine.Collider2D newValue) {
        var index = CombatComponentsLookup.Collider;
        var component = (ColliderComponent)CreateComponent(index, typeof(ColliderComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCollider() {
        RemoveComponent(CombatComponentsLookup.Collider);
    }

    /// <summary>
    /// The component's value is a List of ICombatDestroyedListener. The getter returns that same
    /// list object, so editing the list through it changes what the component holds without any
    /// Replace call.
    /// </summary>
    public CombatDestroyedListenerComponent combatDestroyedListener { get { return (CombatDestroyedListenerComponent)GetComponent(CombatComponentsLookup.CombatDestroyedListener); } }
    public bool hasCombatDestroyedListener { get { return HasComponent(CombatComponentsLookup.CombatDestroyedListener); } }

    /// <summary>
    /// Stores the caller's list by reference. Later edits the caller makes to that list show up
    /// through combatDestroyedListener.value.
    /// </summary>
    public void AddCombatDestroyedListener(System.Collections.Generic.List<ICombatDestroyedListener> newValue) {
        var index = CombatComponentsLookup.CombatDestroyedListener;
        var component = (CombatDestroyedListenerComponent)CreateComponent(index, typeof(CombatDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces the component with one holding the given list. AddCombatDestroyedListener and
    /// RemoveCombatDestroyedListener also call this with the same list they edited.
    /// </summary>
    public void ReplaceCombatDestroyedListener(System.Collections.Generic.List<ICombatDestroyedListener> newValue) {
        var index = CombatComponentsLookup.CombatDestroyedListener;
        var component = (CombatDestroyedListenerComponent)CreateComponent(index, typeof(CombatDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatDestroyedListener() {
        RemoveComponent(CombatComponentsLookup.CombatDestroyedListener);
    }

    /// <summary>
    /// Appends one listener and creates the list the first time. Trace: with no component yet,
    /// calling with A makes a new list [A], and the Replace call adds the component. Calling with B
    /// appends to that same list, giving [A, B]. Calling with A again gives [A, B, A], because
    /// List.Add keeps duplicates.
    /// </summary>
    public void AddCombatDestroyedListener(ICombatDestroyedListener value) {
        var listeners = hasCombatDestroyedListener
            ? combatDestroyedListener.value
            : new System.Collections.Generic.List<ICombatDestroyedListener>();
        listeners.Add(value);
        // Replace is used rather than Add because the component may already exist.
        // ReplaceComponent covers both the new and the existing case.
        ReplaceCombatDestroyedListener(listeners);
    }

    /// <summary>
    /// The component must be present, because its list is read straight away. List.Remove drops
    /// only the first match and does nothing if the listener is not in the list. Trace with [A, B]:
    /// removing A leaves [B] and the component is replaced. Removing B then leaves [], and with the
    /// default true the whole component is removed.
    /// </summary>
    public void RemoveCombatDestroyedListener(ICombatDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = combatDestroyedListener.value;
        listeners.Remove(value);
        // With removeComponentWhenEmpty false, an empty list stays attached, so
        // hasCombatDestroyedListener remains true while no listener is registered.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            // After this call the next AddCombatDestroyedListener(value) finds no component and
            // starts a new list.
            RemoveCombatDestroyedListener();
        } else {
            // Passes the same list back so the change still goes through ReplaceComponent, even
            // though only the list's contents changed.
            ReplaceCombatDestroyedListener(listeners);
        }
    }

    /// <summary>
    /// Presence of the CriticalHit marker. Like the other flags, setting it to its current value is
    /// ignored.
    /// </summary>
    public bool isCriticalHit {
        get { return HasComponent(CombatComponentsLookup.CriticalHit); }
        set {
            if (value != isCriticalHit) {
                const int index = CombatComponentsLookup.CriticalHit;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : criticalHitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Typed view of the Damage component. It is valid only when hasDamage is true.
    /// </summary>
    public DamageComponent damage { get { return (DamageComponent)GetComponent(CombatComponentsLookup.Damage); } }
    public bool hasDamage { get { return HasComponent(CombatComponentsLookup.Damage); } }

    /// <summary>
    /// Stores newValue as an int with no range check, so zero and negative amounts are kept as
    /// given.
    /// </summary>
    public void AddDamage(int newValue) {
        var index = CombatComponentsLookup.Damage;
        var component = (DamageComponent)CreateComponent(index, typeof(DamageComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Writes a new amount through ReplaceComponent. It adds Damage if the entity did not have it.
    /// </summary>
    public void ReplaceDamage(int newValue) {
        var index = CombatComponentsLookup.Damage;
        var component = (DamageComponent)CreateComponent(index, typeof(DamageComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDamage() {
        RemoveComponent(CombatComponentsLookup.Damage);
    }

    /// <summary>
    /// Returns the component whose value is a DamageType.
    /// </summary>
    public DamageTypeComponent damageType { get { return (DamageTypeComponent)GetComponent(CombatComponentsLookup.DamageType); } }
    public bool hasDamageType { get { return HasComponent(CombatComponentsLookup.DamageType); } }

    /// <summary>
    /// Stores the DamageType value unchanged. Nothing here checks that the value is a named member
    /// of that enum.
    /// </summary>
    public void AddDamageType(DamageType newValue) {
        var index = CombatComponentsLookup.DamageType;
        var component = (DamageTypeComponent)CreateComponent(index, typeof(DamageTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDamageType(DamageType newValue) {
        var index = CombatComponentsLookup.DamageType;
        var component = (DamageTypeComponent)CreateComponent(index, typeof(DamageTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDamageType() {
        RemoveComponent(CombatComponentsLookup.DamageType);
    }

    /// <summary>
    /// Presence of the Destroyed marker. It uses the same guarded toggle, so repeated true
    /// assignments add the component only once.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(CombatComponentsLookup.Destroyed); }
        set {
            if (value != isDestroyed) {
                const int index = CombatComponentsLookup.Destroyed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Typed view of the Heal component, whose value is an int.
    /// </summary>
    public HealComponent heal { get { return (HealComponent)GetComponent(CombatComponentsLookup.Heal); } }
    public bool hasHeal { get { return HasComponent(CombatComponentsLookup.Heal); } }

    /// <summary>
    /// Stores newValue as given. As with AddDamage, no sign or range rule is applied.
    /// </summary>
    public void AddHeal(int newValue) {
        var index = CombatComponentsLookup.Heal;
        var component = (HealComponent)CreateComponent(index, typeof(HealComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHeal(int newValue) {
        var index = CombatComponentsLookup.Heal;
        var component = (HealComponent)CreateComponent(index, typeof(HealComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHeal() {
        RemoveComponent(CombatComponentsLookup.Heal);
    }

    /// <summary>
    /// Returns the ManaRegen component. Check hasManaRegen before reading value.
    /// </summary>
    public ManaRegenComponent manaRegen { get { return (ManaRegenComponent)GetComponent(CombatComponentsLookup.ManaRegen); } }
    public bool hasManaRegen { get { return HasComponent(CombatComponentsLookup.ManaRegen); } }

    /// <summary>
    /// Stores the int regen value directly. An existing ManaRegen must be changed with
    /// ReplaceManaRegen instead.
    /// </summary>
    public void AddManaRegen(int newValue) {
        var index = CombatComponentsLookup.ManaRegen;
        var component = (ManaRegenComponent)CreateComponent(index, typeof(ManaRegenComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceManaRegen(int newValue) {
        var index = CombatComponentsLookup.ManaRegen;
        var component = (ManaRegenComponent)CreateComponent(index, typeof(ManaRegenComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveManaRegen() {
        RemoveComponent(CombatComponentsLookup.ManaRegen);
    }

    /// <summary>
    /// Returns the Position component, whose value is a Vector3.
    /// </summary>
    public PositionComponent position { get { return (PositionComponent)GetComponent(CombatComponentsLookup.Position); } }
    public bool hasPosition { get { return HasComponent(CombatComponentsLookup.Position); } }

    /// <summary>
    /// Vector3 is a struct, so the component gets its own copy of newValue. Changing the caller's
    /// vector afterwards does not change the stored position.
    /// </summary>
    public void AddPosition(UnityEngine.Vector3 newValue) {
        var index = CombatComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// To move the entity, call this with the new vector. Editing position.value in place would
    /// bypass ReplaceComponent and any handling it triggers.
    /// </summary>
    public void ReplacePosition(UnityEngine.Vector3 newValue) {
        var index = CombatComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(CombatComponentsLookup.Position);
    }

    /// <summary>
    /// Presence of the ProjectileHit marker, toggled with the same guard as the other flags.
    /// </summary>
    public bool isProjectileHit {
        get { return HasComponent(CombatComponentsLookup.ProjectileHit); }
        set {
            if (value != isProjectileHit) {
                const int index = CombatComponentsLookup.ProjectileHit;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : projectileHitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component carrying six projectile fields. Read it only when hasProjectileStats
    /// is true.
    /// </summary>
    public ProjectileStatsComponent projectileStats { get { return (ProjectileStatsComponent)GetComponent(CombatComponentsLookup.ProjectileStats); } }
    public bool hasProjectileStats { get { return HasComponent(CombatComponentsLookup.ProjectileStats); } }

    /// <summary>
    /// All six fields are set on every call, so an instance recycled by CreateComponent keeps
    /// nothing from an earlier owner. The two percentages are floats stored beside the
    /// usePercentageDamage flag, and nothing here checks that they lie in any range.
    /// </summary>
    public void AddProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType) {
        var index = CombatComponentsLookup.ProjectileStats;
        var component = (ProjectileStatsComponent)CreateComponent(index, typeof(ProjectileStatsComponent));
        component.damage = newDamage;
        component.damageBuff = newDamageBuff;
        component.usePercentageDamage = newUsePercentageDamage;
        component.percentageDamageToPlayer = newPercentageDamageToPlayer;
        component.percentageDamageToEnemy = newPercentageDamageToEnemy;
        component.elementalType = newElementalType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Takes the whole field set. To change one field, pass the other five from the current
    /// projectileStats.
    /// </summary>
    public void ReplaceProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType) {
        var index = CombatComponentsLookup.ProjectileStats;
        var component = (ProjectileStatsComponent)CreateComponent(index, typeof(ProjectileStatsComponent));
        component.damage = newDamage;
        component.damageBuff = newDamageBuff;
        component.usePercentageDamage = newUsePercentageDamage;
        component.percentageDamageToPlayer = newPercentageDamageToPlayer;
        component.percentageDamageToEnemy = newPercentageDamageToEnemy;
        component.elementalType = newElementalType;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileStats() {
        RemoveComponent(CombatComponentsLookup.ProjectileStats);
    }

    /// <summary>
    /// Returns the SensedBy component, which pairs one target with a list of sources.
    /// </summary>
    public SensedByComponent sensedBy { get { return (SensedByComponent)GetComponent(CombatComponentsLookup.SensedBy); } }
    public bool hasSensedBy { get { return HasComponent(CombatComponentsLookup.SensedBy); } }

    /// <summary>
    /// Stores one GameEntity target and a list of source entities. The list reference is stored as
    /// given, not copied.
    /// </summary>
    public void AddSensedBy(GameEntity newTarget, System.Collections.Generic.List<GameEntity> newSources) {
        var index = CombatComponentsLookup.SensedBy;
        var component = (SensedByComponent)CreateComponent(index, typeof(SensedByComponent));
        component.target = newTarget;
        component.sources = newSources;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces both fields at once. Passing the current list with a new target keeps that list
    /// shared with the previous component.
    /// </summary>
    public void ReplaceSensedBy(GameEntity newTarget, System.Collections.Generic.List<GameEntity> newSources) {
        var index = CombatComponentsLookup.SensedBy;
        var component = (SensedByComponent)CreateComponent(index, typeof(SensedByComponent));
        component.target = newTarget;
        component.sources = newSources;
        ReplaceComponent(index, component);
    }

    public void RemoveSensedBy() {
        RemoveComponent(CombatComponentsLookup.SensedBy);
    }

    /// <summary>
    /// Returns the Sensor component, which pairs one source with a list of targets.
    /// </summary>
    public SensorComponent sensor { get { return (SensorComponent)GetComponent(CombatComponentsLookup.Sensor); } }
    public bool hasSensor { get { return HasComponent(CombatComponentsLookup.Sensor); } }

    /// <summary>
    /// Mirrors SensedBy with the roles swapped. The targets list is stored by reference, so later
    /// edits the caller makes to it are seen here.
    /// </summary>
    public void AddSensor(GameEntity newSource, System.Collections.Generic.List<GameEntity> newTargets) {
        var index = CombatComponentsLookup.Sensor;
        var component = (SensorComponent)CreateComponent(index, typeof(SensorComponent));
        component.source = newSource;
        component.targets = newTargets;
        AddComponent(index, component);
    }

    public void ReplaceSensor(GameEntity newSource, System.Collections.Generic.List<GameEntity> newTargets) {
        var index = CombatComponentsLookup.Sensor;
        var component = (SensorComponent)CreateComponent(index, typeof(SensorComponent));
        component.source = newSource;
        component.targets = newTargets;
        ReplaceComponent(index, component);
    }

    public void RemoveSensor() {
        RemoveComponent(CombatComponentsLookup.Sensor);
    }

    /// <summary>
    /// Returns the component holding a GameEntity reference under value.
    /// </summary>
    public SourceComponent source { get { return (SourceComponent)GetComponent(CombatComponentsLookup.Source); } }
    public bool hasSource { get { return HasComponent(CombatComponentsLookup.Source); } }

    /// <summary>
    /// Stores a GameEntity, not a CombatEntity, as the source.
    /// </summary>
    public void AddSource(GameEntity newValue) {
        var index = CombatComponentsLookup.Source;
        var component = (SourceComponent)CreateComponent(index, typeof(SourceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSource(GameEntity newValue) {
        var index = CombatComponentsLookup.Source;
        var component = (SourceComponent)CreateComponent(index, typeof(SourceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSource() {
        RemoveComponent(CombatComponentsLookup.Source);
    }

    /// <summary>
    /// Returns the SpellAreaCommand component, whose single field is the bool enter.
    /// </summary>
    public SpellAreaCommandComponent spellAreaCommand { get { return (SpellAreaCommandComponent)GetComponent(CombatComponentsLookup.SpellAreaCommand); } }
    public bool hasSpellAreaCommand { get { return HasComponent(CombatComponentsLookup.SpellAreaCommand); } }

    /// <summary>
    /// Presence and the enter value are separate facts. AddSpellAreaCommand(false) still attaches
    /// the component, so hasSpellAreaCommand becomes true.
    /// </summary>
    public void AddSpellAreaCommand(bool newEnter) {
        var index = CombatComponentsLookup.SpellAreaCommand;
        var component = (SpellAreaCommandComponent)CreateComponent(index, typeof(SpellAreaCommandComponent));
        component.enter = newEnter;
        AddComponent(index, component);
    }

    /// <summary>
    /// Flipping enter goes through ReplaceComponent with a new instance rather than editing the
    /// attached one.
    /// </summary>
    public void ReplaceSpellAreaCommand(bool newEnter) {
        var index = CombatComponentsLookup.SpellAreaCommand;
        var component = (SpellAreaCommandComponent)CreateComponent(index, typeof(SpellAreaCommandComponent));
        component.enter = newEnter;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellAreaCommand() {
        RemoveComponent(CombatComponentsLookup.SpellAreaCommand);
    }

    /// <summary>
    /// Presence of the SpellAreaEffect marker. The setter only acts when the requested state
    /// differs from the current one.
    /// </summary>
    public bool isSpellAreaEffect {
        get { return HasComponent(CombatComponentsLookup.SpellAreaEffect); }
        set {
            if (value != isSpellAreaEffect) {
                const int index = CombatComponentsLookup.SpellAreaEffect;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spellAreaEffectComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component with nine int caster fields.
    /// </summary>
    public SpellCasterStatsComponent spellCasterStats { get { return (SpellCasterStatsComponent)GetComponent(CombatComponentsLookup.SpellCasterStats); } }
    public bool hasSpellCasterStats { get { return HasComponent(CombatComponentsLookup.SpellCasterStats); } }

    /// <summary>
    /// Nine ints in a fixed order: magicStat, then the fire, ice, lightning, arcane, physical,
    /// healing, royal and magic buffs. All parameters share one type, so swapping two arguments
    /// still compiles. Match them by position.
    /// </summary>
    public void AddSpellCasterStats(int newMagicStat, int newFireElementBuff, int newIceElementBuff, int newLightningElementBuff, int newArcaneElementBuff, int newPhysicalBuff, int newHealingBuff, int newRoyalElementBuff, int newMagicBuff) {
        var index = CombatComponentsLookup.SpellCasterStats;
        var component = (SpellCasterStatsComponent)CreateComponent(index, typeof(SpellCasterStatsComponent));
        component.magicStat = newMagicStat;
        component.fireElementBuff = newFireElementBuff;
        component.iceElementBuff = newIceElementBuff;
        component.lightningElementBuff = newLightningElementBuff;
        component.arcaneElementBuff = newArcaneElementBuff;
        component.physicalBuff = newPhysicalBuff;
        component.healingBuff = newHealingBuff;
        component.royalElementBuff = newRoyalElementBuff;
        component.magicBuff = newMagicBuff;
        AddComponent(index, component);
    }

    /// <summary>
    /// Uses the same argument order as AddSpellCasterStats. Every field is rewritten, so unchanged
    /// values must be passed back in.
    /// </summary>
    public void ReplaceSpellCasterStats(int newMagicStat, int newFireElementBuff, int newIceElementBuff, int newLightningElementBuff, int newArcaneElementBuff, int newPhysicalBuff, int newHealingBuff, int newRoyalElementBuff, int newMagicBuff) {
        var index = CombatComponentsLookup.SpellCasterStats;
        var component = (SpellCasterStatsComponent)CreateComponent(index, typeof(SpellCasterStatsComponent));
        component.magicStat = newMagicStat;
        component.fireElementBuff = newFireElementBuff;
        component.iceElementBuff = newIceElementBuff;
        component.lightningElementBuff = newLightningElementBuff;
        component.arcaneElementBuff = newArcaneElementBuff;
        component.physicalBuff = newPhysicalBuff;
        component.healingBuff = newHealingBuff;
        component.royalElementBuff = newRoyalElementBuff;
        component.magicBuff = newMagicBuff;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellCasterStats() {
        RemoveComponent(CombatComponentsLookup.SpellCasterStats);
    }

    /// <summary>
    /// Presence of the SpellCommand marker. Setting false on an entity without it does nothing.
    /// </summary>
    public bool isSpellCommand {
        get { return HasComponent(CombatComponentsLookup.SpellCommand); }
        set {
            if (value != isSpellCommand) {
                const int index = CombatComponentsLookup.SpellCommand;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spellCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Presence of the Spell marker, toggled with the same guard.
    /// </summary>
    public bool isSpell {
        get { return HasComponent(CombatComponentsLookup.Spell); }
        set {
            if (value != isSpell) {
                const int index = CombatComponentsLookup.Spell;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spellComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component whose field is data, not value.
    /// </summary>
    public SpellDataComponent spellData { get { return (SpellDataComponent)GetComponent(CombatComponentsLookup.SpellData); } }
    public bool hasSpellData { get { return HasComponent(CombatComponentsLookup.SpellData); } }

    /// <summary>
    /// Stores the CatQuest.Data.SpellData reference exactly as passed in.
    /// </summary>
    public void AddSpellData(CatQuest.Data.SpellData newData) {
        var index = CombatComponentsLookup.SpellData;
        var component = (SpellDataComponent)CreateComponent(index, typeof(SpellDataComponent));
        component.data = newData;
        AddComponent(index, component);
    }

    /// <summary>
    /// Points the component at a different SpellData object by building a new component instance.
    /// </summary>
    public void ReplaceSpellData(CatQuest.Data.SpellData newData) {
        var index = CombatComponentsLookup.SpellData;
        var component = (SpellDataComponent)CreateComponent(index, typeof(SpellDataComponent));
        component.data = newData;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellData() {
        RemoveComponent(CombatComponentsLookup.SpellData);
    }

    /// <summary>
    /// The component type for this marker is SpellEffectProcessed. The fallback shared instance is
    /// spellEffectProcessedComponent.
    /// </summary>
    public bool isSpellEffectProcessed {
        get { return HasComponent(CombatComponentsLookup.SpellEffectProcessed); }
        set {
            if (value != isSpellEffectProcessed) {
                const int index = CombatComponentsLookup.SpellEffectProcessed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spellEffectProcessedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Presence of the SpellHit marker. Repeated identical assignments are ignored.
    /// </summary>
    public bool isSpellHit {
        get { return HasComponent(CombatComponentsLookup.SpellHit); }
        set {
            if (value != isSpellHit) {
                const int index = CombatComponentsLookup.SpellHit;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spellHitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component holding a CatQuest.Data.InstantEffect value.
    /// </summary>
    public SpellInstantEffectComponent spellInstantEffect { get { return (SpellInstantEffectComponent)GetComponent(CombatComponentsLookup.SpellInstantEffect); } }
    public bool hasSpellInstantEffect { get { return HasComponent(CombatComponentsLookup.SpellInstantEffect); } }

    /// <summary>
    /// Stores the InstantEffect as given. Use Replace once the component exists.
    /// </summary>
    public void AddSpellInstantEffect(CatQuest.Data.InstantEffect newValue) {
        var index = CombatComponentsLookup.SpellInstantEffect;
        var component = (SpellInstantEffectComponent)CreateComponent(index, typeof(SpellInstantEffectComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellInstantEffect(CatQuest.Data.InstantEffect newValue) {
        var index = CombatComponentsLookup.SpellInstantEffect;
        var component = (SpellInstantEffectComponent)CreateComponent(index, typeof(SpellInstantEffectComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellInstantEffect() {
        RemoveComponent(CombatComponentsLookup.SpellInstantEffect);
    }

    /// <summary>
    /// Returns the component holding the spell level as an int.
    /// </summary>
    public SpellLevelComponent spellLevel { get { return (SpellLevelComponent)GetComponent(CombatComponentsLookup.SpellLevel); } }
    public bool hasSpellLevel { get { return HasComponent(CombatComponentsLookup.SpellLevel); } }

    /// <summary>
    /// No bounds are applied, so a level of zero or below is stored unchanged.
    /// </summary>
    public void AddSpellLevel(int newValue) {
        var index = CombatComponentsLookup.SpellLevel;
        var component = (SpellLevelComponent)CreateComponent(index, typeof(SpellLevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellLevel(int newValue) {
        var index = CombatComponentsLookup.SpellLevel;
        var component = (SpellLevelComponent)CreateComponent(index, typeof(SpellLevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellLevel() {
        RemoveComponent(CombatComponentsLookup.SpellLevel);
    }

    /// <summary>
    /// Returns the component holding a CatQuest.Data.OverTimeEffect value.
    /// </summary>
    public SpellOverTimeEffectComponent spellOverTimeEffect { get { return (SpellOverTimeEffectComponent)GetComponent(CombatComponentsLookup.SpellOverTimeEffect); } }
    public bool hasSpellOverTimeEffect { get { return HasComponent(CombatComponentsLookup.SpellOverTimeEffect); } }

    /// <summary>
    /// Stores the OverTimeEffect reference or value as passed in.
    /// </summary>
    public void AddSpellOverTimeEffect(CatQuest.Data.OverTimeEffect newValue) {
        var index = CombatComponentsLookup.SpellOverTimeEffect;
        var component = (SpellOverTimeEffectComponent)CreateComponent(index, typeof(SpellOverTimeEffectComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellOverTimeEffect(CatQuest.Data.OverTimeEffect newValue) {
        var index = CombatComponentsLookup.SpellOverTimeEffect;
        var component = (SpellOverTimeEffectComponent)CreateComponent(index, typeof(SpellOverTimeEffectComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellOverTimeEffect() {
        RemoveComponent(CombatComponentsLookup.SpellOverTimeEffect);
    }

    /// <summary>
    /// Has its own index, separate from Position, so an entity can carry both vectors at once with
    /// different values.
    /// </summary>
    public SpellPositionComponent spellPosition { get { return (SpellPositionComponent)GetComponent(CombatComponentsLookup.SpellPosition); } }
    public bool hasSpellPosition { get { return HasComponent(CombatComponentsLookup.SpellPosition); } }

    /// <summary>
    /// Stores a copy of the Vector3, as with AddPosition.
    /// </summary>
    public void AddSpellPosition(UnityEngine.Vector3 newValue) {
        var index = CombatComponentsLookup.SpellPosition;
        var component = (SpellPositionComponent)CreateComponent(index, typeof(SpellPositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellPosition(UnityEngine.Vector3 newValue) {
        var index = CombatComponentsLookup.SpellPosition;
        var component = (SpellPositionComponent)CreateComponent(index, typeof(SpellPositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellPosition() {
        RemoveComponent(CombatComponentsLookup.SpellPosition);
    }

    /// <summary>
    /// Presence of the SpellRemoveEffect marker, toggled with the same guarded pattern.
    /// </summary>
    public bool isSpellRemoveEffect {
        get { return HasComponent(CombatComponentsLookup.SpellRemoveEffect); }
        set {
            if (value != isSpellRemoveEffect) {
                const int index = CombatComponentsLookup.SpellRemoveEffect;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spellRemoveEffectComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component holding an int slot value.
    /// </summary>
    public SpellSlotComponent spellSlot { get { return (SpellSlotComponent)GetComponent(CombatComponentsLookup.SpellSlot); } }
    public bool hasSpellSlot { get { return HasComponent(CombatComponentsLookup.SpellSlot); } }

    /// <summary>
    /// Stores any int, including negative ones, because no bounds are checked here.
    /// </summary>
    public void AddSpellSlot(int newValue) {
        var index = CombatComponentsLookup.SpellSlot;
        var component = (SpellSlotComponent)CreateComponent(index, typeof(SpellSlotComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellSlot(int newValue) {
        var index = CombatComponentsLookup.SpellSlot;
        var component = (SpellSlotComponent)CreateComponent(index, typeof(SpellSlotComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellSlot() {
        RemoveComponent(CombatComponentsLookup.SpellSlot);
    }

    /// <summary>
    /// Returns the component whose single field is modifier, of type StatModifier.
    /// </summary>
    public SpellStatModifierComponent spellStatModifier { get { return (SpellStatModifierComponent)GetComponent(CombatComponentsLookup.SpellStatModifier); } }
    public bool hasSpellStatModifier { get { return HasComponent(CombatComponentsLookup.SpellStatModifier); } }

    /// <summary>
    /// Stores newModifier in the field modifier, not in a field named value.
    /// </summary>
    public void AddSpellStatModifier(StatModifier newModifier) {
        var index = CombatComponentsLookup.SpellStatModifier;
        var component = (SpellStatModifierComponent)CreateComponent(index, typeof(SpellStatModifierComponent));
        component.modifier = newModifier;
        AddComponent(index, component);
    }

    public void ReplaceSpellStatModifier(StatModifier newModifier) {
        var index = CombatComponentsLookup.SpellStatModifier;
        var component = (SpellStatModifierComponent)CreateComponent(index, typeof(SpellStatModifierComponent));
        component.modifier = newModifier;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellStatModifier() {
        RemoveComponent(CombatComponentsLookup.SpellStatModifier);
    }

    /// <summary>
    /// Returns the component that pairs one target with a list of SpellStatusStackEntry.
    /// </summary>
    public SpellStatusStackComponent spellStatusStack { get { return (SpellStatusStackComponent)GetComponent(CombatComponentsLookup.SpellStatusStack); } }
    public bool hasSpellStatusStack { get { return HasComponent(CombatComponentsLookup.SpellStatusStack); } }

    /// <summary>
    /// The entries list is stored by reference, so entries the caller adds to it later appear in
    /// the component without a Replace call.
    /// </summary>
    public void AddSpellStatusStack(GameEntity newTarget, System.Collections.Generic.List<SpellStatusStackEntry> newEntries) {
        var index = CombatComponentsLookup.SpellStatusStack;
        var component = (SpellStatusStackComponent)CreateComponent(index, typeof(SpellStatusStackComponent));
        component.target = newTarget;
        component.entries = newEntries;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps in a new component. Passing the existing list object keeps the same entries under a
    /// possibly different target.
    /// </summary>
    public void ReplaceSpellStatusStack(GameEntity newTarget, System.Collections.Generic.List<SpellStatusStackEntry> newEntries) {
        var index = CombatComponentsLookup.SpellStatusStack;
        var component = (SpellStatusStackComponent)CreateComponent(index, typeof(SpellStatusStackComponent));
        component.target = newTarget;
        component.entries = newEntries;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellStatusStack() {
        RemoveComponent(CombatComponentsLookup.SpellStatusStack);
    }

    /// <summary>
    /// Returns the component with two counters, value and remainingTicks.
    /// </summary>
    public SpellTicksComponent spellTicks { get { return (SpellTicksComponent)GetComponent(CombatComponentsLookup.SpellTicks); } }
    public bool hasSpellTicks { get { return HasComponent(CombatComponentsLookup.SpellTicks); } }

    /// <summary>
    /// Sets both counters together. For example, AddSpellTicks(5, 5) stores 5 and 5, and a later
    /// ReplaceSpellTicks(5, 4) keeps value at 5 while lowering remainingTicks to 4. Nothing here
    /// keeps remainingTicks at or below value.
    /// </summary>
    public void AddSpellTicks(int newValue, int newRemainingTicks) {
        var index = CombatComponentsLookup.SpellTicks;
        var component = (SpellTicksComponent)CreateComponent(index, typeof(SpellTicksComponent));
        component.value = newValue;
        component.remainingTicks = newRemainingTicks;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both counters must be supplied, so pass value back unchanged when only remainingTicks moves.
    /// </summary>
    public void ReplaceSpellTicks(int newValue, int newRemainingTicks) {
        var index = CombatComponentsLookup.SpellTicks;
        var component = (SpellTicksComponent)CreateComponent(index, typeof(SpellTicksComponent));
        component.value = newValue;
        component.remainingTicks = newRemainingTicks;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellTicks() {
        RemoveComponent(CombatComponentsLookup.SpellTicks);
    }

    /// <summary>
    /// Returns the component holding a SpellViewController reference.
    /// </summary>
    public SpellViewControllerComponent spellViewController { get { return (SpellViewControllerComponent)GetComponent(CombatComponentsLookup.SpellViewController); } }
    public bool hasSpellViewController { get { return HasComponent(CombatComponentsLookup.SpellViewController); } }

    /// <summary>
    /// Stores the view controller reference as given, with no null check.
    /// </summary>
    public void AddSpellViewController(SpellViewController newValue) {
        var index = CombatComponentsLookup.SpellViewController;
        var component = (SpellViewControllerComponent)CreateComponent(index, typeof(SpellViewControllerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellViewController(SpellViewController newValue) {
        var index = CombatComponentsLookup.SpellViewController;
        var component = (SpellViewControllerComponent)CreateComponent(index, typeof(SpellViewControllerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellViewController() {
        RemoveComponent(CombatComponentsLookup.SpellViewController);
    }

    /// <summary>
    /// Returns the component holding a GameEntity under value.
    /// </summary>
    public TargetComponent target { get { return (TargetComponent)GetComponent(CombatComponentsLookup.Target); } }
    public bool hasTarget { get { return HasComponent(CombatComponentsLookup.Target); } }

    /// <summary>
    /// Stores a GameEntity, not a CombatEntity, as the target.
    /// </summary>
    public void AddTarget(GameEntity newValue) {
        var index = CombatComponentsLookup.Target;
        var component = (TargetComponent)CreateComponent(index, typeof(TargetComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTarget(GameEntity newValue) {
        var index = CombatComponentsLookup.Target;
        var component = (TargetComponent)CreateComponent(index, typeof(TargetComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTarget() {
        RemoveComponent(CombatComponentsLookup.Target);
    }

    /// <summary>
    /// Presence of the TimerComplete marker. It is kept apart from the Timer data component, so the
    /// two are added and removed independently.
    /// </summary>
    public bool isTimerComplete {
        get { return HasComponent(CombatComponentsLookup.TimerComplete); }
        set {
            if (value != isTimerComplete) {
                const int index = CombatComponentsLookup.TimerComplete;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : timerCompleteComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the Timer component with remainingTime and update.
    /// </summary>
    public TimerComponent timer { get { return (TimerComponent)GetComponent(CombatComponentsLookup.Timer); } }
    public bool hasTimer { get { return HasComponent(CombatComponentsLookup.Timer); } }

    /// <summary>
    /// Sets both fields on each call. For example, AddTimer(2.5f, true) stores 2.5 and true.
    /// </summary>
    public void AddTimer(float newRemainingTime, bool newUpdate) {
        var index = CombatComponentsLookup.Timer;
        var component = (TimerComponent)CreateComponent(index, typeof(TimerComponent));
        component.remainingTime = newRemainingTime;
        component.update = newUpdate;
        AddComponent(index, component);
    }

    /// <summary>
    /// Lowering remainingTime through repeated calls builds a new component instance each time and
    /// routes it through ReplaceComponent.
    /// </summary>
    public void ReplaceTimer(float newRemainingTime, bool newUpdate) {
        var index = CombatComponentsLookup.Timer;
        var component = (TimerComponent)CreateComponent(index, typeof(TimerComponent));
        component.remainingTime = newRemainingTime;
        component.update = newUpdate;
        ReplaceComponent(index, component);
    }

    public void RemoveTimer() {
        RemoveComponent(CombatComponentsLookup.Timer);
    }

    /// <summary>
    /// Presence of the TrapTerminate marker, toggled with the same guard.
    /// </summary>
    public bool isTrapTerminate {
        get { return HasComponent(CombatComponentsLookup.TrapTerminate); }
        set {
            if (value != isTrapTerminate) {
                const int index = CombatComponentsLookup.TrapTerminate;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : trapTerminateComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component holding an int swing number.
    /// </summary>
    public WeaponSwingNumberComponent weaponSwingNumber { get { return (WeaponSwingNumberComponent)GetComponent(CombatComponentsLookup.WeaponSwingNumber); } }
    public bool hasWeaponSwingNumber { get { return HasComponent(CombatComponentsLookup.WeaponSwingNumber); } }

    /// <summary>
    /// Stores the swing number as an int with no bounds check.
    /// </summary>
    public void AddWeaponSwingNumber(int newValue) {
        var index = CombatComponentsLookup.WeaponSwingNumber;
        var component = (WeaponSwingNumberComponent)CreateComponent(index, typeof(WeaponSwingNumberComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWeaponSwingNumber(int newValue) {
        var index = CombatComponentsLookup.WeaponSwingNumber;
        var component = (WeaponSwingNumberComponent)CreateComponent(index, typeof(WeaponSwingNumberComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWeaponSwingNumber() {
        RemoveComponent(CombatComponentsLookup.WeaponSwingNumber);
    }

    /// <summary>
    /// Shared fallback instances for the marker properties, one per marker type. A setter attaches
    /// one of these only when that index's pool is empty, so the same object can be attached to
    /// many entities at once.
    /// </summary>
    static readonly AttackComponent attackComponent = new AttackComponent();
    static readonly AttackHitComponent attackHitComponent = new AttackHitComponent();
    static readonly CleanupComponent cleanupComponent = new CleanupComponent();
    static readonly CriticalHitComponent criticalHitComponent = new CriticalHitComponent();
    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();
    static readonly ProjectileHitComponent projectileHitComponent = new ProjectileHitComponent();
    static readonly SpellAreaEffectComponent spellAreaEffectComponent = new SpellAreaEffectComponent();
    static readonly SpellCommandComponent spellCommandComponent = new SpellCommandComponent();
    static readonly SpellComponent spellComponent = new SpellComponent();
    /// <summary>
    /// Its type is SpellEffectProcessed rather than a name ending in Component. The
    /// isSpellEffectProcessed property refers to it by this field name.
    /// </summary>
    static readonly SpellEffectProcessed spellEffectProcessedComponent = new SpellEffectProcessed();
    static readonly SpellHitComponent spellHitComponent = new SpellHitComponent();
    static readonly SpellRemoveEffectComponent spellRemoveEffectComponent = new SpellRemoveEffectComponent();
    static readonly TimerCompleteComponent timerCompleteComponent = new TimerCompleteComponent();
    static readonly TrapTerminateComponent trapTerminateComponent = new TrapTerminateComponent();
}
