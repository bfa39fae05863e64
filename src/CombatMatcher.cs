/// <summary>
/// Supplies the matchers that select combat entities. Four factory methods build new compound
/// matchers from component indices or from other matchers, and one property per combat component
/// returns a single-component matcher. On its first read, each property builds its matcher from the
/// index in CombatComponentsLookup, attaches that lookup's name table, stores the matcher in its
/// static field and then returns that same instance on every later read. Systems pass these
/// matchers to collectors and groups, as CombatDestroyedEventSystem does with Destroyed.Added() for
/// its trigger. The cache is static, so it is shared by every caller in the process and is never
/// cleared.
/// </summary>
public sealed class CombatMatcher {

    /// <summary>
    /// Each field stays null until its property is first read and then holds that property's
    /// matcher. Only the matching getter below writes it.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAttack;
    static Entitas.IMatcher<CombatEntity> _matcherAttackHit;
    static Entitas.IMatcher<CombatEntity> _matcherAttackTell;
    static Entitas.IMatcher<CombatEntity> _matcherCamShakeIntensity;
    static Entitas.IMatcher<CombatEntity> _matcherCleanup;
    static Entitas.IMatcher<CombatEntity> _matcherCollider;
    static Entitas.IMatcher<CombatEntity> _matcherCombatDestroyedListener;
    static Entitas.IMatcher<CombatEntity> _matcherCriticalHit;
    static Entitas.IMatcher<CombatEntity> _matcherDamage;
    static Entitas.IMatcher<CombatEntity> _matcherDamageType;
    static Entitas.IMatcher<CombatEntity> _matcherDestroyed;
    static Entitas.IMatcher<CombatEntity> _matcherHeal;
    static Entitas.IMatcher<CombatEntity> _matcherManaRegen;
    static Entitas.IMatcher<CombatEntity> _matcherPosition;
    static Entitas.IMatcher<CombatEntity> _matcherProjectileHit;
    static Entitas.IMatcher<CombatEntity> _matcherProjectileStats;
    static Entitas.IMatcher<CombatEntity> _matcherSensedBy;
    static Entitas.IMatcher<CombatEntity> _matcherSensor;
    static Entitas.IMatcher<CombatEntity> _matcherSource;
    static Entitas.IMatcher<CombatEntity> _matcherSpellAreaCommand;
    static Entitas.IMatcher<CombatEntity> _matcherSpellAreaEffect;
    static Entitas.IMatcher<CombatEntity> _matcherSpellCasterStats;
    static Entitas.IMatcher<CombatEntity> _matcherSpellCommand;
    static Entitas.IMatcher<CombatEntity> _matcherSpell;
    static Entitas.IMatcher<CombatEntity> _matcherSpellData;
    static Entitas.IMatcher<CombatEntity> _matcherSpellEffectProcessed;
    static Entitas.IMatcher<CombatEntity> _matcherSpellHit;
    static Entitas.IMatcher<CombatEntity> _matcherSpellInstantEffect;
    static Entitas.IMatcher<CombatEntity> _matcherSpellLevel;
    static Entitas.IMatcher<CombatEntity> _matcherSpellOverTimeEffect;
    static Entitas.IMatcher<CombatEntity> _matcherSpellPosition;
    static Entitas.IMatcher<CombatEntity> _matcherSpellRemoveEffect;
    static Entitas.IMatcher<CombatEntity> _matcherSpellSlot;
    static Entitas.IMatcher<CombatEntity> _matcherSpellStatModifier;
    static Entitas.IMatcher<CombatEntity> _matcherSpellStatusStack;
    static Entitas.IMatcher<CombatEntity> _matcherSpellTicks;
    static Entitas.IMatcher<CombatEntity> _matcherSpellViewController;
    static Entitas.IMatcher<CombatEntity> _matcherTarget;
    static Entitas.IMatcher<CombatEntity> _matcherTimerComplete;
    static Entitas.IMatcher<CombatEntity> _matcherTimer;
    static Entitas.IMatcher<CombatEntity> _matcherTrapTerminate;
    static Entitas.IMatcher<CombatEntity> _matcherWeaponSwingNumber;

    /// <summary>
    /// Builds a fresh, uncached matcher that an entity satisfies only when it has every listed
    /// index, for example AllOf(CombatComponentsLookup.Spell, CombatComponentsLookup.Target).
    /// Unlike the properties, it leaves componentNames unset.
    /// </summary>
    public static Entitas.IAllOfMatcher<CombatEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<CombatEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines the indices of the given matchers, such as AllOf(CombatMatcher.Spell,
    /// CombatMatcher.Target), into one new matcher. An entity must hold every component the
    /// arguments name.
    /// </summary>
    public static Entitas.IAllOfMatcher<CombatEntity> AllOf(params Entitas.IMatcher<CombatEntity>[] matchers) {
        return Entitas.Matcher<CombatEntity>.AllOf(matchers);
    }

    /// <summary>
    /// An entity satisfies the result when it has at least one listed index. For example, AnyOf
    /// with the Heal and ManaRegen indices matches an entity that holds only Heal.
    /// </summary>
    public static Entitas.IAnyOfMatcher<CombatEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<CombatEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Same at-least-one rule as the index overload, with the indices taken from the given
    /// matchers. A new matcher is returned on every call.
    /// </summary>
    public static Entitas.IAnyOfMatcher<CombatEntity> AnyOf(params Entitas.IMatcher<CombatEntity>[] matchers) {
        return Entitas.Matcher<CombatEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Matches combat entities holding Attack. The first read finds the field null, builds an
    /// all-of matcher with the single Attack index, labels it and caches it, so a second read
    /// returns the very same object.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Attack {
        get {
            // Null means the matcher has not been built yet. Once the field is set it is never
            // reset, so every later read skips this block.
            if (_matcherAttack == null) {
                // The cast reaches the concrete Matcher class, whose componentNames can be
                // assigned; the returned IMatcher interface does not offer that.
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Attack);
                // With the names attached, printing the matcher can show component names rather
                // than bare indices.
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAttack = matcher;
            }

            // Every caller receives this one shared instance.
            return _matcherAttack;
        }
    }

    /// <summary>
    /// Selects entities holding AttackHit. Other components on the entity do not affect the match,
    /// since only one index is required.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AttackHit {
        get {
            if (_matcherAttackHit == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AttackHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAttackHit = matcher;
            }

            return _matcherAttackHit;
        }
    }

    /// <summary>
    /// Cached like Attack: built from CombatComponentsLookup.AttackTell on first read and reused by
    /// every later caller.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AttackTell {
        get {
            if (_matcherAttackTell == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AttackTell);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAttackTell = matcher;
            }

            return _matcherAttackTell;
        }
    }

    /// <summary>
    /// Matches on the presence of CamShakeIntensity only; the value the component stores plays no
    /// part in matching.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CamShakeIntensity {
        get {
            if (_matcherCamShakeIntensity == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CamShakeIntensity);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCamShakeIntensity = matcher;
            }

            return _matcherCamShakeIntensity;
        }
    }

    /// <summary>
    /// True for any entity carrying Cleanup. Combine it with other matchers through the AllOf or
    /// AnyOf methods above to narrow the selection.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Cleanup {
        get {
            if (_matcherCleanup == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Cleanup);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCleanup = matcher;
            }

            return _matcherCleanup;
        }
    }

    /// <summary>
    /// Matcher for Collider. Its index is read from CombatComponentsLookup, so it follows that
    /// table if the components are renumbered.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Collider {
        get {
            if (_matcherCollider == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Collider);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCollider = matcher;
            }

            return _matcherCollider;
        }
    }

    /// <summary>
    /// Selects entities that registered a destroyed listener. CombatDestroyedEventSystem checks the
    /// same component through hasCombatDestroyedListener in its Filter rather than through this
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CombatDestroyedListener {
        get {
            if (_matcherCombatDestroyedListener == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CombatDestroyedListener);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCombatDestroyedListener = matcher;
            }

            return _matcherCombatDestroyedListener;
        }
    }

    /// <summary>
    /// Single-index matcher for CriticalHit. Calling Added() on it, as is done with Destroyed,
    /// yields a trigger for entities gaining the component.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CriticalHit {
        get {
            if (_matcherCriticalHit == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CriticalHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCriticalHit = matcher;
            }

            return _matcherCriticalHit;
        }
    }

    /// <summary>
    /// Entities qualify while they hold Damage. An entity that loses the component stops matching,
    /// which is why the event systems above recheck presence in Filter.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Damage {
        get {
            if (_matcherDamage == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Damage);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDamage = matcher;
            }

            return _matcherDamage;
        }
    }

    /// <summary>
    /// Matcher for DamageType, created lazily: before the first read its backing field is null and
    /// no matcher object exists.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> DamageType {
        get {
            if (_matcherDamageType == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.DamageType);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDamageType = matcher;
            }

            return _matcherDamageType;
        }
    }

    /// <summary>
    /// Read by CombatDestroyedEventSystem.GetTrigger, whose Added() collector gathers entities that
    /// gain Destroyed. The first read, from there or elsewhere, builds and caches this matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Destroyed);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    /// <summary>
    /// Matches entities holding Heal. AnyOf with ManaRegen's index would widen this to entities
    /// holding either component.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Heal {
        get {
            if (_matcherHeal == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Heal);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherHeal = matcher;
            }

            return _matcherHeal;
        }
    }

    /// <summary>
    /// Matcher for ManaRegen alone. An entity holding both ManaRegen and Heal matches both here and
    /// in Heal.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ManaRegen {
        get {
            if (_matcherManaRegen == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ManaRegen);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherManaRegen = matcher;
            }

            return _matcherManaRegen;
        }
    }

    /// <summary>
    /// Selects combat entities with a Position component. It is separate from SpellPosition, which
    /// has its own index and cache field.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Position {
        get {
            if (_matcherPosition == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Position);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    /// <summary>
    /// Matcher for ProjectileHit, built from its lookup index. It carries the lookup's full name
    /// table rather than a single name.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ProjectileHit {
        get {
            if (_matcherProjectileHit == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ProjectileHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherProjectileHit = matcher;
            }

            return _matcherProjectileHit;
        }
    }

    /// <summary>
    /// Returns the ProjectileStats matcher. Once the instance is cached, a read costs only a null
    /// check.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ProjectileStats {
        get {
            if (_matcherProjectileStats == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ProjectileStats);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherProjectileStats = matcher;
            }

            return _matcherProjectileStats;
        }
    }

    /// <summary>
    /// Matches entities holding SensedBy. Pair it with Sensor through AllOf(matchers) to require
    /// both on one entity.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SensedBy {
        get {
            if (_matcherSensedBy == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SensedBy);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSensedBy = matcher;
            }

            return _matcherSensedBy;
        }
    }

    /// <summary>
    /// Matcher for Sensor, independent of SensedBy; each keeps its own static field.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Sensor {
        get {
            if (_matcherSensor == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Sensor);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSensor = matcher;
            }

            return _matcherSensor;
        }
    }

    /// <summary>
    /// Selects any combat entity with a Source component, regardless of what that component holds.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Source {
        get {
            if (_matcherSource == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Source);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSource = matcher;
            }

            return _matcherSource;
        }
    }

    /// <summary>
    /// Single-component matcher for SpellAreaCommand, built on first access and then shared by
    /// every caller in the process.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellAreaCommand {
        get {
            if (_matcherSpellAreaCommand == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellAreaCommand);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellAreaCommand = matcher;
            }

            return _matcherSpellAreaCommand;
        }
    }

    /// <summary>
    /// Matches holders of SpellAreaEffect. The lookup constant supplies the index, so no number is
    /// written by hand here.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellAreaEffect {
        get {
            if (_matcherSpellAreaEffect == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellAreaEffect);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellAreaEffect = matcher;
            }

            return _matcherSpellAreaEffect;
        }
    }

    /// <summary>
    /// Matcher for SpellCasterStats. Like the others, it is an all-of matcher with exactly one
    /// index.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellCasterStats {
        get {
            if (_matcherSpellCasterStats == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellCasterStats);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellCasterStats = matcher;
            }

            return _matcherSpellCasterStats;
        }
    }

    /// <summary>
    /// Selects entities that hold SpellCommand, built and cached on first access.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellCommand {
        get {
            if (_matcherSpellCommand == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellCommand);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellCommand = matcher;
            }

            return _matcherSpellCommand;
        }
    }

    /// <summary>
    /// Matches on the Spell component itself, not on SpellData, SpellLevel or the other
    /// Spell-prefixed components, each of which has its own property.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Spell {
        get {
            if (_matcherSpell == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Spell);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpell = matcher;
            }

            return _matcherSpell;
        }
    }

    /// <summary>
    /// Matcher for SpellData. An entity holding only Spell does not match here.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellData {
        get {
            if (_matcherSpellData == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellData);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellData = matcher;
            }

            return _matcherSpellData;
        }
    }

    /// <summary>
    /// Matches entities carrying SpellEffectProcessed. NoneOf on an AllOf result could instead
    /// select those still lacking it.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellEffectProcessed {
        get {
            if (_matcherSpellEffectProcessed == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellEffectProcessed);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellEffectProcessed = matcher;
            }

            return _matcherSpellEffectProcessed;
        }
    }

    /// <summary>
    /// Selects entities with SpellHit. Its cache is separate from AttackHit and ProjectileHit,
    /// which match other indices.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellHit {
        get {
            if (_matcherSpellHit == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellHit = matcher;
            }

            return _matcherSpellHit;
        }
    }

    /// <summary>
    /// Matcher for SpellInstantEffect. SpellOverTimeEffect and SpellRemoveEffect each need their
    /// own property.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellInstantEffect {
        get {
            if (_matcherSpellInstantEffect == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellInstantEffect);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellInstantEffect = matcher;
            }

            return _matcherSpellInstantEffect;
        }
    }

    /// <summary>
    /// Matches entities holding SpellLevel, whatever level value the component stores.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellLevel {
        get {
            if (_matcherSpellLevel == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellLevel);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellLevel = matcher;
            }

            return _matcherSpellLevel;
        }
    }

    /// <summary>
    /// Matcher for SpellOverTimeEffect, built from its lookup index on first read.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellOverTimeEffect {
        get {
            if (_matcherSpellOverTimeEffect == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellOverTimeEffect);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellOverTimeEffect = matcher;
            }

            return _matcherSpellOverTimeEffect;
        }
    }

    /// <summary>
    /// Selects holders of SpellPosition only. An entity with just Position does not match.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellPosition {
        get {
            if (_matcherSpellPosition == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellPosition);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellPosition = matcher;
            }

            return _matcherSpellPosition;
        }
    }

    /// <summary>
    /// Matches entities carrying SpellRemoveEffect; the cached instance serves every caller.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellRemoveEffect {
        get {
            if (_matcherSpellRemoveEffect == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellRemoveEffect);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellRemoveEffect = matcher;
            }

            return _matcherSpellRemoveEffect;
        }
    }

    /// <summary>
    /// Matcher for SpellSlot. Presence alone decides the match, not which slot the component
    /// stores.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellSlot {
        get {
            if (_matcherSpellSlot == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellSlot);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellSlot = matcher;
            }

            return _matcherSpellSlot;
        }
    }

    /// <summary>
    /// Selects entities with SpellStatModifier, lazily built and reused afterwards.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellStatModifier {
        get {
            if (_matcherSpellStatModifier == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellStatModifier);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellStatModifier = matcher;
            }

            return _matcherSpellStatModifier;
        }
    }

    /// <summary>
    /// Matcher for SpellStatusStack; the stack count held by the component does not affect
    /// matching.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellStatusStack {
        get {
            if (_matcherSpellStatusStack == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellStatusStack);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellStatusStack = matcher;
            }

            return _matcherSpellStatusStack;
        }
    }

    /// <summary>
    /// Matches entities holding SpellTicks, built once and then returned from its static field.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellTicks {
        get {
            if (_matcherSpellTicks == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellTicks);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellTicks = matcher;
            }

            return _matcherSpellTicks;
        }
    }

    /// <summary>
    /// Selects entities with SpellViewController, using the index CombatComponentsLookup assigns to
    /// it.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SpellViewController {
        get {
            if (_matcherSpellViewController == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SpellViewController);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSpellViewController = matcher;
            }

            return _matcherSpellViewController;
        }
    }

    /// <summary>
    /// Matcher for Target. Passing it together with Source to AllOf(matchers) selects entities that
    /// hold both.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Target {
        get {
            if (_matcherTarget == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Target);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTarget = matcher;
            }

            return _matcherTarget;
        }
    }

    /// <summary>
    /// Matches entities holding TimerComplete; Timer has its own separate matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> TimerComplete {
        get {
            if (_matcherTimerComplete == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.TimerComplete);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTimerComplete = matcher;
            }

            return _matcherTimerComplete;
        }
    }

    /// <summary>
    /// Matcher for Timer. An entity can match this and TimerComplete at the same time if it holds
    /// both.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Timer {
        get {
            if (_matcherTimer == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Timer);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTimer = matcher;
            }

            return _matcherTimer;
        }
    }

    /// <summary>
    /// Selects entities carrying TrapTerminate, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> TrapTerminate {
        get {
            if (_matcherTrapTerminate == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.TrapTerminate);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTrapTerminate = matcher;
            }

            return _matcherTrapTerminate;
        }
    }

    /// <summary>
    /// Matcher for WeaponSwingNumber. Presence decides the match; the swing count the component
    /// holds does not.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> WeaponSwingNumber {
        get {
            if (_matcherWeaponSwingNumber == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.WeaponSwingNumber);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherWeaponSwingNumber = matcher;
            }

            return _matcherWeaponSwingNumber;
        }
    }
}
