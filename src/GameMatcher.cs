/// <summary>
/// Lazily builds and caches one Entitas matcher per game component, each selecting entities that
/// hold that single component index from GameComponentsLookup. Every property getter follows the
/// same path: test its private static field, and on the first call create an AllOf matcher for one
/// index, cast it to the concrete Matcher&lt;GameEntity&gt;, copy in the lookup's componentNames,
/// store it, and return it. Later calls skip the build and return the stored instance. The four
/// AllOf and AnyOf helpers forward to Entitas so callers can combine these cached single-index
/// matchers into compound ones.
/// </summary>
public sealed class GameMatcher {

    /// <summary>
    /// Backing fields for the lazily built matchers, one per component property below; each starts
    /// null, is set on the first read of its property, and nothing in this class sets it back to
    /// null afterwards.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherActive;
    static Entitas.IMatcher<GameEntity> _matcherActiveForQuest;
    static Entitas.IMatcher<GameEntity> _matcherAIBehavior;
    static Entitas.IMatcher<GameEntity> _matcherAIPlayer;
    static Entitas.IMatcher<GameEntity> _matcherAIState;
    static Entitas.IMatcher<GameEntity> _matcherAttackAnimationTime;
    static Entitas.IMatcher<GameEntity> _matcherAttackAnimationTimeListener;
    static Entitas.IMatcher<GameEntity> _matcherAttackCommand;
    static Entitas.IMatcher<GameEntity> _matcherAttacking;
    static Entitas.IMatcher<GameEntity> _matcherAttackRange;
    static Entitas.IMatcher<GameEntity> _matcherAttackTell;
    static Entitas.IMatcher<GameEntity> _matcherBehaviorTreeController;
    static Entitas.IMatcher<GameEntity> _matcherBehaviorTreeControllerListener;
    static Entitas.IMatcher<GameEntity> _matcherCameraFollowTarget;
    static Entitas.IMatcher<GameEntity> _matcherCatnapCommand;
    static Entitas.IMatcher<GameEntity> _matcherCharge;
    static Entitas.IMatcher<GameEntity> _matcherChargeRange;
    static Entitas.IMatcher<GameEntity> _matcherCleanup;
    static Entitas.IMatcher<GameEntity> _matcherCollectibleAmount;
    static Entitas.IMatcher<GameEntity> _matcherCollectibleExp;
    static Entitas.IMatcher<GameEntity> _matcherCollectibleGold;
    static Entitas.IMatcher<GameEntity> _matcherCollectibleObject;
    static Entitas.IMatcher<GameEntity> _matcherCollectibleSpawnWithAnimation;
    static Entitas.IMatcher<GameEntity> _matcherCollectibleTaken;
    static Entitas.IMatcher<GameEntity> _matcherCompanionAIState;
    static Entitas.IMatcher<GameEntity> _matcherController;
    static Entitas.IMatcher<GameEntity> _matcherDamageTrigger;
    static Entitas.IMatcher<GameEntity> _matcherDespawnCommand;
    static Entitas.IMatcher<GameEntity> _matcherDespawned;
    static Entitas.IMatcher<GameEntity> _matcherDespawnedListener;
    static Entitas.IMatcher<GameEntity> _matcherDestroyed;
    static Entitas.IMatcher<GameEntity> _matcherElementalHit;
    static Entitas.IMatcher<GameEntity> _matcherEnemyHPBar;
    static Entitas.IMatcher<GameEntity> _matcherEquippedSpell;
    static Entitas.IMatcher<GameEntity> _matcherFacing;
    static Entitas.IMatcher<GameEntity> _matcherFacingRight;
    static Entitas.IMatcher<GameEntity> _matcherGameActiveListener;
    static Entitas.IMatcher<GameEntity> _matcherGameDestroyedListener;
    static Entitas.IMatcher<GameEntity> _matcherGridElement;
    static Entitas.IMatcher<GameEntity> _matcherGridState;
    static Entitas.IMatcher<GameEntity> _matcherHealAmount;
    static Entitas.IMatcher<GameEntity> _matcherHealth;
    static Entitas.IMatcher<GameEntity> _matcherHealthListener;
    static Entitas.IMatcher<GameEntity> _matcherHideMonsterTracker;
    static Entitas.IMatcher<GameEntity> _matcherHit;
    static Entitas.IMatcher<GameEntity> _matcherHitStop;
    static Entitas.IMatcher<GameEntity> _matcherInCombatMode;
    static Entitas.IMatcher<GameEntity> _matcherInCombatModeListener;
    static Entitas.IMatcher<GameEntity> _matcherInCombatModeRemovedListener;
    static Entitas.IMatcher<GameEntity> _matcherInteractCommand;
    static Entitas.IMatcher<GameEntity> _matcherKilled;
    static Entitas.IMatcher<GameEntity> _matcherKilledListener;
    static Entitas.IMatcher<GameEntity> _matcherKnockback;
    static Entitas.IMatcher<GameEntity> _matcherLastSpellUsed;
    static Entitas.IMatcher<GameEntity> _matcherLastSpellUsedListener;
    static Entitas.IMatcher<GameEntity> _matcherManaAmount;
    static Entitas.IMatcher<GameEntity> _matcherMana;
    static Entitas.IMatcher<GameEntity> _matcherManaListener;
    static Entitas.IMatcher<GameEntity> _matcherMonster;
    static Entitas.IMatcher<GameEntity> _matcherMovable;
    static Entitas.IMatcher<GameEntity> _matcherMoveAcceleration;
    static Entitas.IMatcher<GameEntity> _matcherMoveDirection;
    static Entitas.IMatcher<GameEntity> _matcherMoveSpeed;
    static Entitas.IMatcher<GameEntity> _matcherMoveSpeedMultiplier;
    static Entitas.IMatcher<GameEntity> _matcherMoving;
    static Entitas.IMatcher<GameEntity> _matcherNPC;
    static Entitas.IMatcher<GameEntity> _matcherOptional;
    static Entitas.IMatcher<GameEntity> _matcherOwner;
    static Entitas.IMatcher<GameEntity> _matcherPassiveStats;
    static Entitas.IMatcher<GameEntity> _matcherPlayerCharacter;
    static Entitas.IMatcher<GameEntity> _matcherPlayerControlled;
    static Entitas.IMatcher<GameEntity> _matcherPlayerId;
    static Entitas.IMatcher<GameEntity> _matcherPlayerIdListener;
    static Entitas.IMatcher<GameEntity> _matcherPlayerIdRemovedListener;
    static Entitas.IMatcher<GameEntity> _matcherPosition;
    static Entitas.IMatcher<GameEntity> _matcherProjectile;
    static Entitas.IMatcher<GameEntity> _matcherProjectileArmingTime;
    static Entitas.IMatcher<GameEntity> _matcherProjectileAttack;
    static Entitas.IMatcher<GameEntity> _matcherProjectileCommand;
    static Entitas.IMatcher<GameEntity> _matcherProjectileLaunchParams;
    static Entitas.IMatcher<GameEntity> _matcherProjectileMotionPhase;
    static Entitas.IMatcher<GameEntity> _matcherProjectileState;
    static Entitas.IMatcher<GameEntity> _matcherProjectileStats;
    static Entitas.IMatcher<GameEntity> _matcherProjectileTargetEntity;
    static Entitas.IMatcher<GameEntity> _matcherProjectileTargetPosition;
    static Entitas.IMatcher<GameEntity> _matcherProjectileView;
    static Entitas.IMatcher<GameEntity> _matcherProjectileViewController;
    static Entitas.IMatcher<GameEntity> _matcherProjectileViewTrail;
    static Entitas.IMatcher<GameEntity> _matcherQuestSpawner;
    static Entitas.IMatcher<GameEntity> _matcherRangedWeaponHPReduction;
    static Entitas.IMatcher<GameEntity> _matcherRangedWeaponHPReductionListener;
    static Entitas.IMatcher<GameEntity> _matcherRangedWeaponHPReductionRemovedListener;
    static Entitas.IMatcher<GameEntity> _matcherReviveCount;
    static Entitas.IMatcher<GameEntity> _matcherReviveCountListener;
    static Entitas.IMatcher<GameEntity> _matcherReviveCountRemovedListener;
    static Entitas.IMatcher<GameEntity> _matcherRevived;
    static Entitas.IMatcher<GameEntity> _matcherRevivedListener;
    static Entitas.IMatcher<GameEntity> _matcherRigidbody2D;
    static Entitas.IMatcher<GameEntity> _matcherRollCommand;
    static Entitas.IMatcher<GameEntity> _matcherRolling;
    static Entitas.IMatcher<GameEntity> _matcherSetUnitFlags;
    static Entitas.IMatcher<GameEntity> _matcherSize;
    static Entitas.IMatcher<GameEntity> _matcherSpawnCommand;
    static Entitas.IMatcher<GameEntity> _matcherSpawned;
    static Entitas.IMatcher<GameEntity> _matcherSpawnedListener;
    static Entitas.IMatcher<GameEntity> _matcherSpawner;
    static Entitas.IMatcher<GameEntity> _matcherSpawnerRef;
    static Entitas.IMatcher<GameEntity> _matcherSpellFlags;
    static Entitas.IMatcher<GameEntity> _matcherSpellStatusRef;
    static Entitas.IMatcher<GameEntity> _matcherSpellStatusRefListener;
    static Entitas.IMatcher<GameEntity> _matcherSpikeTrapBaseData;
    static Entitas.IMatcher<GameEntity> _matcherSpikeTrap;
    static Entitas.IMatcher<GameEntity> _matcherSpikeTrapSpawner;
    static Entitas.IMatcher<GameEntity> _matcherStats;
    static Entitas.IMatcher<GameEntity> _matcherSwapPlayerCommand;
    static Entitas.IMatcher<GameEntity> _matcherTeleportCommand;
    static Entitas.IMatcher<GameEntity> _matcherTimedDestroy;
    static Entitas.IMatcher<GameEntity> _matcherTimerComplete;
    static Entitas.IMatcher<GameEntity> _matcherTimer;
    static Entitas.IMatcher<GameEntity> _matcherToBeActivated;
    static Entitas.IMatcher<GameEntity> _matcherToBeDeactivated;
    static Entitas.IMatcher<GameEntity> _matcherTrigger;
    static Entitas.IMatcher<GameEntity> _matcherUnit;
    static Entitas.IMatcher<GameEntity> _matcherUnitFlags;
    static Entitas.IMatcher<GameEntity> _matcherUnitLevel;
    static Entitas.IMatcher<GameEntity> _matcherUnitSize;
    static Entitas.IMatcher<GameEntity> _matcherUnitTypeFilter;
    static Entitas.IMatcher<GameEntity> _matcherUnitViewController;
    static Entitas.IMatcher<GameEntity> _matcherVFX;
    static Entitas.IMatcher<GameEntity> _matcherView;
    static Entitas.IMatcher<GameEntity> _matcherWaterWalkingStatMod;
    static Entitas.IMatcher<GameEntity> _matcherWeapon;

    /// <summary>
    /// Builds a fresh matcher from raw component indices on every call with no caching; unlike the
    /// properties below, it does not assign componentNames itself.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<GameEntity>.AllOf(indices);
    }

    /// <summary>
    /// Merges already built matchers into one that needs every component they name; for example,
    /// AllOf(GameMatcher.Position, GameMatcher.View) gives a matcher that accepts an entity only if
    /// it holds both components.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameEntity> AllOf(params Entitas.IMatcher<GameEntity>[] matchers) {
        return Entitas.Matcher<GameEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Builds a fresh any-of matcher from raw indices on each call; an entity qualifies if it holds
    /// at least one of the listed components.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<GameEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Combines matchers so that any single one of their components is enough; for example,
    /// AnyOf(GameMatcher.Monster, GameMatcher.NPC) accepts an entity holding either.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameEntity> AnyOf(params Entitas.IMatcher<GameEntity>[] matchers) {
        return Entitas.Matcher<GameEntity>.AnyOf(matchers);
    }

    public static Entitas.IMatcher<GameEntity> Active {
        get {
            // The null test is the only cache check: the first read builds the matcher, and every
            // later read returns the stored instance without allocating.
            if (_matcherActive == null) {
                // Entitas AllOf returns the IAllOfMatcher interface, and the cast to the concrete
                // Matcher<GameEntity> is what makes the componentNames field reachable on the next
                // line.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Active);
                // Gives the matcher the lookup's name table so that, when printed, it can show
                // component names rather than bare index numbers.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The field is written only after the names are set, so a later read never gets
                // back a cached matcher that is still missing them.
                _matcherActive = matcher;
            }

            return _matcherActive;
        }
    }

    public static Entitas.IMatcher<GameEntity> ActiveForQuest {
        get {
            if (_matcherActiveForQuest == null) {
                // GameComponentsLookup.ActiveForQuest is read only here, at the first access; the
                // stored matcher keeps that index for the life of the process.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ActiveForQuest);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherActiveForQuest = matcher;
            }

            // After the branch above, the field is guaranteed to be non-null, so this property
            // never returns null.
            return _matcherActiveForQuest;
        }
    }

    /// <summary>
    /// Matches any entity that holds the AIBehavior component, whatever other components it has;
    /// extra components neither add nor prevent a match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIBehavior {
        get {
            if (_matcherAIBehavior == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIBehavior);
                // The same shared componentNames array goes to every matcher in this class, so all
                // of them print names from one table.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIBehavior = matcher;
            }

            return _matcherAIBehavior;
        }
    }

    /// <summary>
    /// Because the field is static, one AIPlayer matcher serves every context and caller in the
    /// process, not one per Contexts instance.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIPlayer {
        get {
            if (_matcherAIPlayer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIPlayer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIPlayer = matcher;
            }

            return _matcherAIPlayer;
        }
    }

    public static Entitas.IMatcher<GameEntity> AIState {
        get {
            // On the first read _matcherAIState is null, so a new matcher is built and stored; on
            // a second read the test fails and the stored one comes back unchanged.
            if (_matcherAIState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIState = matcher;
            }

            return _matcherAIState;
        }
    }

    /// <summary>
    /// Usable as a base for compound filters, for example
    /// GameMatcher.AllOf(GameMatcher.AttackAnimationTime).NoneOf(GameMatcher.Destroyed), which
    /// accepts entities that hold the first component and lack the second.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackAnimationTime {
        get {
            if (_matcherAttackAnimationTime == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackAnimationTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackAnimationTime = matcher;
            }

            return _matcherAttackAnimationTime;
        }
    }

    public static Entitas.IMatcher<GameEntity> AttackAnimationTimeListener {
        get {
            // Same lazy pattern as the other properties: build once when the field is null, and
            // reuse the instance afterwards.
            if (_matcherAttackAnimationTimeListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackAnimationTimeListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackAnimationTimeListener = matcher;
            }

            return _matcherAttackAnimationTimeListener;
        }
    }

    /// <summary>
    /// Passing this cached instance to a context's GetGroup on every call gets back the same group,
    /// because Entitas keys its groups by matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackCommand {
        get {
            if (_matcherAttackCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackCommand = matcher;
            }

            return _matcherAttackCommand;
        }
    }

    public static Entitas.IMatcher<GameEntity> Attacking {
        get {
            if (_matcherAttacking == null) {
                // A single index given to AllOf means one condition only: the entity must hold
                // AttackCommand... here, the Attacking component.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Attacking);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttacking = matcher;
            }

            return _matcherAttacking;
        }
    }

    /// <summary>
    /// Combine it with others through the helpers above, for example AllOf(AttackRange, Position),
    /// to require several components at once.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackRange {
        get {
            if (_matcherAttackRange == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackRange);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackRange = matcher;
            }

            return _matcherAttackRange;
        }
    }

    public static Entitas.IMatcher<GameEntity> AttackTell {
        get {
            if (_matcherAttackTell == null) {
                // Caching avoids allocating a new matcher on every read; without the field, each
                // access would build and name a fresh one.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackTell);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackTell = matcher;
            }

            return _matcherAttackTell;
        }
    }

    /// <summary>
    /// Returns the one matcher for the BehaviorTreeController component, built on first use from
    /// its index in GameComponentsLookup.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> BehaviorTreeController {
        get {
            if (_matcherBehaviorTreeController == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.BehaviorTreeController);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBehaviorTreeController = matcher;
            }

            return _matcherBehaviorTreeController;
        }
    }

    public static Entitas.IMatcher<GameEntity> BehaviorTreeControllerListener {
        get {
            if (_matcherBehaviorTreeControllerListener == null) {
                // The cast is needed because componentNames is a field of the concrete Matcher
                // class and is not part of the matcher interfaces that AllOf returns.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.BehaviorTreeControllerListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBehaviorTreeControllerListener = matcher;
            }

            return _matcherBehaviorTreeControllerListener;
        }
    }

    /// <summary>
    /// Selects entities that carry CameraFollowTarget; the first read builds the matcher, and reads
    /// after that return the cached instance.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CameraFollowTarget {
        get {
            if (_matcherCameraFollowTarget == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CameraFollowTarget);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCameraFollowTarget = matcher;
            }

            return _matcherCameraFollowTarget;
        }
    }

    public static Entitas.IMatcher<GameEntity> CatnapCommand {
        get {
            if (_matcherCatnapCommand == null) {
                // AllOf is used even for this single index so that the result is a
                // Matcher<GameEntity> that AnyOf or AllOf can merge with other matchers later.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CatnapCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCatnapCommand = matcher;
            }

            return _matcherCatnapCommand;
        }
    }

    /// <summary>
    /// The Charge matcher, built lazily; for example, AnyOf(Charge, ChargeRange) would accept an
    /// entity holding either of those two components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Charge {
        get {
            if (_matcherCharge == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Charge);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCharge = matcher;
            }

            return _matcherCharge;
        }
    }

    public static Entitas.IMatcher<GameEntity> ChargeRange {
        get {
            if (_matcherChargeRange == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ChargeRange);
                // The naming step runs once, in the same first read that creates the matcher, and
                // is never repeated later.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherChargeRange = matcher;
            }

            return _matcherChargeRange;
        }
    }

    /// <summary>
    /// Matches entities that hold the Cleanup component; once built, it is the same object for
    /// every caller in the process.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Cleanup {
        get {
            if (_matcherCleanup == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Cleanup);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCleanup = matcher;
            }

            return _matcherCleanup;
        }
    }

    /// <summary>
    /// First read: _matcherCollectibleAmount is null, so the matcher is built, named and stored.
    /// Second read: the field is set, so the method goes straight to the return.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleAmount {
        get {
            if (_matcherCollectibleAmount == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleAmount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleAmount = matcher;
            }

            return _matcherCollectibleAmount;
        }
    }

    public static Entitas.IMatcher<GameEntity> CollectibleExp {
        get {
            if (_matcherCollectibleExp == null) {
                // Index for CollectibleExp, taken from GameComponentsLookup at first access and
                // kept in the matcher from then on.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleExp);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleExp = matcher;
            }

            return _matcherCollectibleExp;
        }
    }

    /// <summary>
    /// Can be merged with the other collectible matchers, for example AnyOf(CollectibleExp,
    /// CollectibleGold), to accept an entity holding either component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleGold {
        get {
            if (_matcherCollectibleGold == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleGold);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleGold = matcher;
            }

            return _matcherCollectibleGold;
        }
    }

    public static Entitas.IMatcher<GameEntity> CollectibleObject {
        get {
            if (_matcherCollectibleObject == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleObject);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Stored only after componentNames has been assigned, so every caller sees a fully
                // set up matcher.
                _matcherCollectibleObject = matcher;
            }

            return _matcherCollectibleObject;
        }
    }

    /// <summary>
    /// Lazily built matcher for CollectibleSpawnWithAnimation; an entity matches when it holds that
    /// one component, whatever else it carries.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleSpawnWithAnimation {
        get {
            if (_matcherCollectibleSpawnWithAnimation == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleSpawnWithAnimation);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleSpawnWithAnimation = matcher;
            }

            return _matcherCollectibleSpawnWithAnimation;
        }
    }

    /// <summary>
    /// Pairs with NoneOf for exclusion filters, for example
    /// AllOf(CollectibleObject).NoneOf(CollectibleTaken) keeps entities that hold the first
    /// component but not the second.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleTaken {
        get {
            if (_matcherCollectibleTaken == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleTaken);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleTaken = matcher;
            }

            return _matcherCollectibleTaken;
        }
    }

    public static Entitas.IMatcher<GameEntity> CompanionAIState {
        get {
            // The null check decides between building and reusing; nothing in this class resets
            // the field, so the build happens at most once per process unless reads race.
            if (_matcherCompanionAIState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CompanionAIState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCompanionAIState = matcher;
            }

            return _matcherCompanionAIState;
        }
    }

    /// <summary>
    /// Returns the shared Controller matcher; the static field makes it the same instance across
    /// every context.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Controller {
        get {
            if (_matcherController == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Controller);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherController = matcher;
            }

            return _matcherController;
        }
    }

    public static Entitas.IMatcher<GameEntity> DamageTrigger {
        get {
            if (_matcherDamageTrigger == null) {
                // The component index passed to AllOf is the only thing that sets this matcher
                // apart from its neighbours; it is read from GameComponentsLookup.DamageTrigger.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DamageTrigger);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDamageTrigger = matcher;
            }

            return _matcherDamageTrigger;
        }
    }

    /// <summary>
    /// Selects entities that hold the DespawnCommand component, using the same
    /// build-once-then-reuse path as the rest of the class.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DespawnCommand {
        get {
            if (_matcherDespawnCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DespawnCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDespawnCommand = matcher;
            }

            return _matcherDespawnCommand;
        }
    }

    /// <summary>
    /// Repeated reads return the identical object, so reference comparisons between two reads of
    /// Despawned hold true.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Despawned {
        get {
            if (_matcherDespawned == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Despawned);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDespawned = matcher;
            }

            return _matcherDespawned;
        }
    }

    public static Entitas.IMatcher<GameEntity> DespawnedListener {
        get {
            if (_matcherDespawnedListener == null) {
                // With names assigned, the matcher can print as DespawnedListener rather than as a
                // bare index.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DespawnedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDespawnedListener = matcher;
            }

            return _matcherDespawnedListener;
        }
    }

    /// <summary>
    /// Matches entities that hold the Destroyed component; it is often useful as the NoneOf part of
    /// a compound matcher that leaves such entities out.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Destroyed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    public static Entitas.IMatcher<GameEntity> ElementalHit {
        get {
            if (_matcherElementalHit == null) {
                // Cast from the interface so the following line can reach componentNames; the
                // object itself is what AllOf created.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ElementalHit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherElementalHit = matcher;
            }

            return _matcherElementalHit;
        }
    }

    /// <summary>
    /// Cached matcher for EnemyHPBar; the first read pays the cost of building it, and later reads
    /// only pay for the null check.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EnemyHPBar {
        get {
            if (_matcherEnemyHPBar == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EnemyHPBar);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEnemyHPBar = matcher;
            }

            return _matcherEnemyHPBar;
        }
    }

    /// <summary>
    /// Selects entities that hold the EquippedSpell component, built on first access and returned
    /// unchanged afterwards.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquippedSpell {
        get {
            if (_matcherEquippedSpell == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquippedSpell);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquippedSpell = matcher;
            }

            return _matcherEquippedSpell;
        }
    }

    /// <summary>
    /// Facing and FacingRight are separate component indices; for example, AllOf(Facing,
    /// FacingRight) requires an entity to hold both.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Facing {
        get {
            if (_matcherFacing == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Facing);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFacing = matcher;
            }

            return _matcherFacing;
        }
    }

    public static Entitas.IMatcher<GameEntity> FacingRight {
        get {
            if (_matcherFacingRight == null) {
                // Built from GameComponentsLookup.FacingRight only when _matcherFacingRight is
                // still null.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FacingRight);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFacingRight = matcher;
            }

            return _matcherFacingRight;
        }
    }

    /// <summary>
    /// Matches entities holding GameActiveListener; the static cache means every caller in the
    /// process shares this one instance.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameActiveListener {
        get {
            if (_matcherGameActiveListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameActiveListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameActiveListener = matcher;
            }

            return _matcherGameActiveListener;
        }
    }

    public static Entitas.IMatcher<GameEntity> GameDestroyedListener {
        get {
            if (_matcherGameDestroyedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameDestroyedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The matcher is cached only after naming, keeping the order build, name, store.
                _matcherGameDestroyedListener = matcher;
            }

            return _matcherGameDestroyedListener;
        }
    }

    /// <summary>
    /// Lazily created matcher for the GridElement component, returned unchanged on every later
    /// read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GridElement {
        get {
            if (_matcherGridElement == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GridElement);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGridElement = matcher;
            }

            return _matcherGridElement;
        }
    }

    /// <summary>
    /// Selects entities that carry GridState; because the matcher object is the same on every read,
    /// groups obtained through it stay the same group.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GridState {
        get {
            if (_matcherGridState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GridState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGridState = matcher;
            }

            return _matcherGridState;
        }
    }

    public static Entitas.IMatcher<GameEntity> HealAmount {
        get {
            if (_matcherHealAmount == null) {
                // AllOf with the single HealAmount index: an entity matches when it holds that
                // component, whatever else it has.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HealAmount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealAmount = matcher;
            }

            return _matcherHealAmount;
        }
    }

    /// <summary>
    /// The Health matcher; for example, AllOf(Health, Monster) narrows the selection to entities
    /// that hold both components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Health {
        get {
            if (_matcherHealth == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Health);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealth = matcher;
            }

            return _matcherHealth;
        }
    }

    public static Entitas.IMatcher<GameEntity> HealthListener {
        get {
            if (_matcherHealthListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HealthListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Assigned only inside the null branch, so this field changes at most once in the
                // normal single-caller flow.
                _matcherHealthListener = matcher;
            }

            return _matcherHealthListener;
        }
    }

    /// <summary>
    /// Matches entities that hold HideMonsterTracker; the first read builds and names the matcher,
    /// and later reads reuse it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HideMonsterTracker {
        get {
            if (_matcherHideMonsterTracker == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HideMonsterTracker);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHideMonsterTracker = matcher;
            }

            return _matcherHideMonsterTracker;
        }
    }

    /// <summary>
    /// Returns the cached Hit matcher; combine it with HitStop through AllOf to require both
    /// components on the same entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Hit {
        get {
            if (_matcherHit == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Hit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHit = matcher;
            }

            return _matcherHit;
        }
    }

    public static Entitas.IMatcher<GameEntity> HitStop {
        get {
            if (_matcherHitStop == null) {
                // Read from GameComponentsLookup.HitStop at the moment of first access, not when
                // the class is loaded.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HitStop);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHitStop = matcher;
            }

            return _matcherHitStop;
        }
    }

    /// <summary>
    /// Shared matcher for InCombatMode; calling the property costs one null test once the matcher
    /// has been built.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InCombatMode {
        get {
            if (_matcherInCombatMode == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InCombatMode);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInCombatMode = matcher;
            }

            return _matcherInCombatMode;
        }
    }

    public static Entitas.IMatcher<GameEntity> InCombatModeListener {
        get {
            if (_matcherInCombatModeListener == null) {
                // The cast gives direct access to the concrete matcher so its names can be filled
                // in before anyone else sees it.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InCombatModeListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInCombatModeListener = matcher;
            }

            return _matcherInCombatModeListener;
        }
    }

    /// <summary>
    /// Selects entities that hold the InCombatModeRemovedListener component, following the same
    /// lazy build and cache path.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InCombatModeRemovedListener {
        get {
            if (_matcherInCombatModeRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InCombatModeRemovedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInCombatModeRemovedListener = matcher;
            }

            return _matcherInCombatModeRemovedListener;
        }
    }

    /// <summary>
    /// Matches entities holding InteractCommand; the instance is created once and shared through
    /// the static field.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractCommand {
        get {
            if (_matcherInteractCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractCommand = matcher;
            }

            return _matcherInteractCommand;
        }
    }

    public static Entitas.IMatcher<GameEntity> Killed {
        get {
            if (_matcherKilled == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Killed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Stored in _matcherKilled so later reads skip building it; without this line
                // every read would allocate a new matcher.
                _matcherKilled = matcher;
            }

            return _matcherKilled;
        }
    }

    /// <summary>
    /// Lazily built matcher for KilledListener, named from the shared lookup table on its first
    /// read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> KilledListener {
        get {
            if (_matcherKilledListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.KilledListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKilledListener = matcher;
            }

            return _matcherKilledListener;
        }
    }

    /// <summary>
    /// Selects entities that hold Knockback; for example, AnyOf(Knockback, HitStop) would accept an
    /// entity holding either component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Knockback {
        get {
            if (_matcherKnockback == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Knockback);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKnockback = matcher;
            }

            return _matcherKnockback;
        }
    }

    public static Entitas.IMatcher<GameEntity> LastSpellUsed {
        get {
            if (_matcherLastSpellUsed == null) {
                // Built from the LastSpellUsed index only when the cache field is empty.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LastSpellUsed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLastSpellUsed = matcher;
            }

            return _matcherLastSpellUsed;
        }
    }

    /// <summary>
    /// Returns the same LastSpellUsedListener matcher on every read, set up with names during the
    /// first one.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LastSpellUsedListener {
        get {
            if (_matcherLastSpellUsedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LastSpellUsedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLastSpellUsedListener = matcher;
            }

            return _matcherLastSpellUsedListener;
        }
    }

    /// <summary>
    /// ManaAmount and Mana are distinct indices with separate cached matchers; reading one never
    /// builds the other.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ManaAmount {
        get {
            if (_matcherManaAmount == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ManaAmount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherManaAmount = matcher;
            }

            return _matcherManaAmount;
        }
    }

    public static Entitas.IMatcher<GameEntity> Mana {
        get {
            if (_matcherMana == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Mana);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Named before it is cached, so any later print of the Mana matcher shows the
                // component name.
                _matcherMana = matcher;
            }

            return _matcherMana;
        }
    }

    /// <summary>
    /// Matches entities that carry ManaListener, created on first access and reused afterwards.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ManaListener {
        get {
            if (_matcherManaListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ManaListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherManaListener = matcher;
            }

            return _matcherManaListener;
        }
    }

    /// <summary>
    /// The Monster matcher; pair it through NoneOf, as in AllOf(Monster).NoneOf(Destroyed), to skip
    /// entities that also hold Destroyed.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Monster {
        get {
            if (_matcherMonster == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Monster);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonster = matcher;
            }

            return _matcherMonster;
        }
    }

    public static Entitas.IMatcher<GameEntity> Movable {
        get {
            if (_matcherMovable == null) {
                // The single Movable index passed here becomes the matcher's only required
                // component.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Movable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMovable = matcher;
            }

            return _matcherMovable;
        }
    }

    /// <summary>
    /// Cached matcher for MoveAcceleration; the first read allocates it, and each later read
    /// returns that same object.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MoveAcceleration {
        get {
            if (_matcherMoveAcceleration == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MoveAcceleration);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoveAcceleration = matcher;
            }

            return _matcherMoveAcceleration;
        }
    }

    /// <summary>
    /// Selects entities that hold MoveDirection, for example as one term of AllOf(MoveDirection,
    /// MoveSpeed), which needs both.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MoveDirection {
        get {
            if (_matcherMoveDirection == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MoveDirection);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoveDirection = matcher;
            }

            return _matcherMoveDirection;
        }
    }

    public static Entitas.IMatcher<GameEntity> MoveSpeed {
        get {
            if (_matcherMoveSpeed == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MoveSpeed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Stored once and never overwritten by this class, so the MoveSpeed matcher stays
                // the same for the rest of the run.
                _matcherMoveSpeed = matcher;
            }

            return _matcherMoveSpeed;
        }
    }

    /// <summary>
    /// Matches entities holding MoveSpeedMultiplier; built lazily and shared process-wide through
    /// the static field.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MoveSpeedMultiplier {
        get {
            if (_matcherMoveSpeedMultiplier == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MoveSpeedMultiplier);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoveSpeedMultiplier = matcher;
            }

            return _matcherMoveSpeedMultiplier;
        }
    }

    /// <summary>
    /// The Moving matcher, returned unchanged from the second read onward.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Moving {
        get {
            if (_matcherMoving == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Moving);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoving = matcher;
            }

            return _matcherMoving;
        }
    }

    public static Entitas.IMatcher<GameEntity> NPC {
        get {
            if (_matcherNPC == null) {
                // Built from GameComponentsLookup.NPC on first use; the resulting matcher requires
                // only that one component.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.NPC);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherNPC = matcher;
            }

            return _matcherNPC;
        }
    }

    /// <summary>
    /// Selects entities holding the Optional component, using the same lazy cache as every other
    /// property here.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Optional {
        get {
            if (_matcherOptional == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Optional);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOptional = matcher;
            }

            return _matcherOptional;
        }
    }

    /// <summary>
    /// Returns the shared Owner matcher, creating and naming it the first time it is read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Owner {
        get {
            if (_matcherOwner == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Owner);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOwner = matcher;
            }

            return _matcherOwner;
        }
    }

    public static Entitas.IMatcher<GameEntity> PassiveStats {
        get {
            if (_matcherPassiveStats == null) {
                // The cast to Matcher<GameEntity> lets the next line set names on the object that
                // AllOf returned.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PassiveStats);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPassiveStats = matcher;
            }

            return _matcherPassiveStats;
        }
    }

    /// <summary>
    /// Matches entities that hold PlayerCharacter; for example, AllOf(PlayerCharacter,
    /// PlayerControlled) needs both components on one entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerCharacter {
        get {
            if (_matcherPlayerCharacter == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerCharacter);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerCharacter = matcher;
            }

            return _matcherPlayerCharacter;
        }
    }

    /// <summary>
    /// Cached matcher for PlayerControlled, allocated once and shared by every caller.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerControlled {
        get {
            if (_matcherPlayerControlled == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerControlled);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerControlled = matcher;
            }

            return _matcherPlayerControlled;
        }
    }

    /// <summary>
    /// The PlayerId matcher; AnyOf(PlayerId, AIPlayer) would accept an entity that holds either
    /// component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerId {
        get {
            if (_matcherPlayerId == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerId);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerId = matcher;
            }

            return _matcherPlayerId;
        }
    }

    public static Entitas.IMatcher<GameEntity> PlayerIdListener {
        get {
            if (_matcherPlayerIdListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerIdListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Naming happens within the first read, before the matcher is cached in
                // _matcherPlayerIdListener.
                _matcherPlayerIdListener = matcher;
            }

            return _matcherPlayerIdListener;
        }
    }

    /// <summary>
    /// Selects entities with PlayerIdRemovedListener, built the first time it is read and reused
    /// after that.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerIdRemovedListener {
        get {
            if (_matcherPlayerIdRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerIdRemovedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerIdRemovedListener = matcher;
            }

            return _matcherPlayerIdRemovedListener;
        }
    }

    /// <summary>
    /// GameEntityWrapper.GetPosition reads entity.position.value, so the entities that matcher
    /// selects are the ones that read can rely on having that component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Position {
        get {
            if (_matcherPosition == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Position);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    public static Entitas.IMatcher<GameEntity> Projectile {
        get {
            if (_matcherProjectile == null) {
                // Created with the single Projectile index; an entity matches when it holds
                // Projectile, whatever else it has.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Projectile);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectile = matcher;
            }

            return _matcherProjectile;
        }
    }

    /// <summary>
    /// Lazily built matcher for ProjectileArmingTime, returned as the same instance on every later
    /// read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileArmingTime {
        get {
            if (_matcherProjectileArmingTime == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileArmingTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileArmingTime = matcher;
            }

            return _matcherProjectileArmingTime;
        }
    }

    /// <summary>
    /// Matches entities holding ProjectileAttack; for example, AllOf(Projectile, ProjectileAttack)
    /// requires both components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileAttack {
        get {
            if (_matcherProjectileAttack == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileAttack);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileAttack = matcher;
            }

            return _matcherProjectileAttack;
        }
    }

    public static Entitas.IMatcher<GameEntity> ProjectileCommand {
        get {
            if (_matcherProjectileCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Caching here means ProjectileCommand costs one allocation for the whole run
                // rather than one per read.
                _matcherProjectileCommand = matcher;
            }

            return _matcherProjectileCommand;
        }
    }

    /// <summary>
    /// Shared matcher for ProjectileLaunchParams, built and named the first time it is read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileLaunchParams {
        get {
            if (_matcherProjectileLaunchParams == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileLaunchParams);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileLaunchParams = matcher;
            }

            return _matcherProjectileLaunchParams;
        }
    }

    /// <summary>
    /// Selects entities that carry ProjectileMotionPhase; combine it with ProjectileState through
    /// the helpers when both are needed.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileMotionPhase {
        get {
            if (_matcherProjectileMotionPhase == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileMotionPhase);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileMotionPhase = matcher;
            }

            return _matcherProjectileMotionPhase;
        }
    }

    public static Entitas.IMatcher<GameEntity> ProjectileState {
        get {
            if (_matcherProjectileState == null) {
                // Built from GameComponentsLookup.ProjectileState only while the cache field is
                // still null.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileState = matcher;
            }

            return _matcherProjectileState;
        }
    }

    /// <summary>
    /// Returns the cached ProjectileStats matcher, created with names during the first read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileStats {
        get {
            if (_matcherProjectileStats == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileStats);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileStats = matcher;
            }

            return _matcherProjectileStats;
        }
    }

    /// <summary>
    /// Matches entities holding ProjectileTargetEntity; AnyOf(ProjectileTargetEntity,
    /// ProjectileTargetPosition) would accept either component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileTargetEntity {
        get {
            if (_matcherProjectileTargetEntity == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileTargetEntity);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileTargetEntity = matcher;
            }

            return _matcherProjectileTargetEntity;
        }
    }

    public static Entitas.IMatcher<GameEntity> ProjectileTargetPosition {
        get {
            if (_matcherProjectileTargetPosition == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileTargetPosition);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Stored in the static field after naming, so the ProjectileTargetPosition matcher
                // is built only once.
                _matcherProjectileTargetPosition = matcher;
            }

            return _matcherProjectileTargetPosition;
        }
    }

    /// <summary>
    /// Lazily built matcher for ProjectileView, shared by every context through the static field.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileView {
        get {
            if (_matcherProjectileView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileView);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileView = matcher;
            }

            return _matcherProjectileView;
        }
    }

    public static Entitas.IMatcher<GameEntity> ProjectileViewController {
        get {
            if (_matcherProjectileViewController == null) {
                // The concrete cast is needed because the interface that AllOf returns does not
                // carry componentNames.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileViewController);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileViewController = matcher;
            }

            return _matcherProjectileViewController;
        }
    }

    /// <summary>
    /// Selects entities holding ProjectileViewTrail; the first read builds the matcher and later
    /// reads reuse it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ProjectileViewTrail {
        get {
            if (_matcherProjectileViewTrail == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ProjectileViewTrail);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectileViewTrail = matcher;
            }

            return _matcherProjectileViewTrail;
        }
    }

    /// <summary>
    /// The QuestSpawner matcher; for example, AnyOf(Spawner, QuestSpawner) accepts an entity
    /// holding either component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> QuestSpawner {
        get {
            if (_matcherQuestSpawner == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.QuestSpawner);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherQuestSpawner = matcher;
            }

            return _matcherQuestSpawner;
        }
    }

    public static Entitas.IMatcher<GameEntity> RangedWeaponHPReduction {
        get {
            if (_matcherRangedWeaponHPReduction == null) {
                // Built from the RangedWeaponHPReduction index the first time this property is
                // read.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RangedWeaponHPReduction);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRangedWeaponHPReduction = matcher;
            }

            return _matcherRangedWeaponHPReduction;
        }
    }

    /// <summary>
    /// Cached matcher for RangedWeaponHPReductionListener; every later read returns the same named
    /// instance.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RangedWeaponHPReductionListener {
        get {
            if (_matcherRangedWeaponHPReductionListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RangedWeaponHPReductionListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRangedWeaponHPReductionListener = matcher;
            }

            return _matcherRangedWeaponHPReductionListener;
        }
    }

    public static Entitas.IMatcher<GameEntity> RangedWeaponHPReductionRemovedListener {
        get {
            if (_matcherRangedWeaponHPReductionRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RangedWeaponHPReductionRemovedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Assigned once, after naming, so the cache for
                // RangedWeaponHPReductionRemovedListener always holds a fully set up matcher.
                _matcherRangedWeaponHPReductionRemovedListener = matcher;
            }

            return _matcherRangedWeaponHPReductionRemovedListener;
        }
    }

    /// <summary>
    /// Matches entities holding ReviveCount; once built, reads return it with only a null check.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ReviveCount {
        get {
            if (_matcherReviveCount == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ReviveCount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherReviveCount = matcher;
            }

            return _matcherReviveCount;
        }
    }

    public static Entitas.IMatcher<GameEntity> ReviveCountListener {
        get {
            if (_matcherReviveCountListener == null) {
                // componentNames comes from the same lookup table that supplies the
                // ReviveCountListener index.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ReviveCountListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherReviveCountListener = matcher;
            }

            return _matcherReviveCountListener;
        }
    }

    /// <summary>
    /// Selects entities with ReviveCountRemovedListener, built on first access and then reused.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ReviveCountRemovedListener {
        get {
            if (_matcherReviveCountRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ReviveCountRemovedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherReviveCountRemovedListener = matcher;
            }

            return _matcherReviveCountRemovedListener;
        }
    }

    /// <summary>
    /// The Revived matcher; AllOf(Revived, PlayerCharacter) would need both components on the same
    /// entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Revived {
        get {
            if (_matcherRevived == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Revived);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRevived = matcher;
            }

            return _matcherRevived;
        }
    }

    public static Entitas.IMatcher<GameEntity> RevivedListener {
        get {
            if (_matcherRevivedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RevivedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The first read stores the matcher for RevivedListener here, and later reads
                // return it directly.
                _matcherRevivedListener = matcher;
            }

            return _matcherRevivedListener;
        }
    }

    /// <summary>
    /// Matches entities holding the Rigidbody2D component; lazily built and shared through the
    /// static field.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Rigidbody2D {
        get {
            if (_matcherRigidbody2D == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Rigidbody2D);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRigidbody2D = matcher;
            }

            return _matcherRigidbody2D;
        }
    }

    public static Entitas.IMatcher<GameEntity> RollCommand {
        get {
            if (_matcherRollCommand == null) {
                // Built from GameComponentsLookup.RollCommand only when no matcher has been cached
                // yet.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RollCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRollCommand = matcher;
            }

            return _matcherRollCommand;
        }
    }

    /// <summary>
    /// Returns the shared Rolling matcher; for example, AllOf(Movable).NoneOf(Rolling) accepts
    /// entities that hold Movable but not Rolling.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Rolling {
        get {
            if (_matcherRolling == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Rolling);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRolling = matcher;
            }

            return _matcherRolling;
        }
    }

    /// <summary>
    /// Lazily created matcher for SetUnitFlags, named from the lookup table on its first read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SetUnitFlags {
        get {
            if (_matcherSetUnitFlags == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SetUnitFlags);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSetUnitFlags = matcher;
            }

            return _matcherSetUnitFlags;
        }
    }

    public static Entitas.IMatcher<GameEntity> Size {
        get {
            if (_matcherSize == null) {
                // The Size index is the only requirement this matcher places on an entity.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Size);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSize = matcher;
            }

            return _matcherSize;
        }
    }

    /// <summary>
    /// Selects entities that hold SpawnCommand; the instance is built once and reused.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpawnCommand {
        get {
            if (_matcherSpawnCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpawnCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawnCommand = matcher;
            }

            return _matcherSpawnCommand;
        }
    }

    /// <summary>
    /// Spawned and SpawnedListener are separate indices, each with its own cache field filled only
    /// when its own property is read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Spawned {
        get {
            if (_matcherSpawned == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Spawned);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawned = matcher;
            }

            return _matcherSpawned;
        }
    }

    public static Entitas.IMatcher<GameEntity> SpawnedListener {
        get {
            if (_matcherSpawnedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpawnedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Named before caching, so the SpawnedListener matcher prints with component names
                // from its first use on.
                _matcherSpawnedListener = matcher;
            }

            return _matcherSpawnedListener;
        }
    }

    /// <summary>
    /// Matches entities holding Spawner; for example, AllOf(Spawner, Position) requires both
    /// components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Spawner {
        get {
            if (_matcherSpawner == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Spawner);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawner = matcher;
            }

            return _matcherSpawner;
        }
    }

    /// <summary>
    /// Cached matcher for SpawnerRef, built on first access and shared across contexts.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpawnerRef {
        get {
            if (_matcherSpawnerRef == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpawnerRef);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawnerRef = matcher;
            }

            return _matcherSpawnerRef;
        }
    }

    public static Entitas.IMatcher<GameEntity> SpellFlags {
        get {
            if (_matcherSpellFlags == null) {
                // Built from GameComponentsLookup.SpellFlags when _matcherSpellFlags is still
                // null.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellFlags);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellFlags = matcher;
            }

            return _matcherSpellFlags;
        }
    }

    /// <summary>
    /// Returns the shared SpellStatusRef matcher, created and named the first time it is read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpellStatusRef {
        get {
            if (_matcherSpellStatusRef == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellStatusRef);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellStatusRef = matcher;
            }

            return _matcherSpellStatusRef;
        }
    }

    public static Entitas.IMatcher<GameEntity> SpellStatusRefListener {
        get {
            if (_matcherSpellStatusRefListener == null) {
                // The cast exposes the concrete matcher so the SpellStatusRefListener names can be
                // set before it is cached.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellStatusRefListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellStatusRefListener = matcher;
            }

            return _matcherSpellStatusRefListener;
        }
    }

    /// <summary>
    /// Selects entities holding SpikeTrapBaseData; for example, AllOf(SpikeTrap, SpikeTrapBaseData)
    /// needs both components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpikeTrapBaseData {
        get {
            if (_matcherSpikeTrapBaseData == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpikeTrapBaseData);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpikeTrapBaseData = matcher;
            }

            return _matcherSpikeTrapBaseData;
        }
    }

    public static Entitas.IMatcher<GameEntity> SpikeTrap {
        get {
            if (_matcherSpikeTrap == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpikeTrap);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Stored once in _matcherSpikeTrap, so later reads return this exact instance.
                _matcherSpikeTrap = matcher;
            }

            return _matcherSpikeTrap;
        }
    }

    /// <summary>
    /// Lazily built matcher for SpikeTrapSpawner, with one required component index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpikeTrapSpawner {
        get {
            if (_matcherSpikeTrapSpawner == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpikeTrapSpawner);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpikeTrapSpawner = matcher;
            }

            return _matcherSpikeTrapSpawner;
        }
    }

    /// <summary>
    /// Matches entities holding Stats; for example, AnyOf(Stats, PassiveStats) accepts an entity
    /// holding either component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Stats {
        get {
            if (_matcherStats == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Stats);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStats = matcher;
            }

            return _matcherStats;
        }
    }

    public static Entitas.IMatcher<GameEntity> SwapPlayerCommand {
        get {
            if (_matcherSwapPlayerCommand == null) {
                // Built from the SwapPlayerCommand index only on the first read of this property.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SwapPlayerCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSwapPlayerCommand = matcher;
            }

            return _matcherSwapPlayerCommand;
        }
    }

    /// <summary>
    /// Cached matcher for TeleportCommand; after the first read, each access costs only the null
    /// test.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TeleportCommand {
        get {
            if (_matcherTeleportCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.TeleportCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTeleportCommand = matcher;
            }

            return _matcherTeleportCommand;
        }
    }

    public static Entitas.IMatcher<GameEntity> TimedDestroy {
        get {
            if (_matcherTimedDestroy == null) {
                // Named from the shared lookup table during the single build of the TimedDestroy
                // matcher.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.TimedDestroy);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTimedDestroy = matcher;
            }

            return _matcherTimedDestroy;
        }
    }

    /// <summary>
    /// Selects entities that hold TimerComplete, a separate index from Timer with its own cache
    /// field.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TimerComplete {
        get {
            if (_matcherTimerComplete == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.TimerComplete);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTimerComplete = matcher;
            }

            return _matcherTimerComplete;
        }
    }

    /// <summary>
    /// Returns the shared Timer matcher; AllOf(Timer).NoneOf(TimerComplete) would accept entities
    /// holding Timer but not TimerComplete.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Timer {
        get {
            if (_matcherTimer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Timer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTimer = matcher;
            }

            return _matcherTimer;
        }
    }

    /// <summary>
    /// GameEntityWrapper sets and clears entity.isToBeActivated when its grid cell changes state;
    /// as an Entitas flag, that property adds or removes the component this matcher requires.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ToBeActivated {
        get {
            if (_matcherToBeActivated == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ToBeActivated);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherToBeActivated = matcher;
            }

            return _matcherToBeActivated;
        }
    }

    /// <summary>
    /// Matches the flag that GameEntityWrapper.OnGridCellBecameInactive sets only for entities
    /// whose isActive is true, and that OnGridCellBecameActive clears.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ToBeDeactivated {
        get {
            if (_matcherToBeDeactivated == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ToBeDeactivated);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherToBeDeactivated = matcher;
            }

            return _matcherToBeDeactivated;
        }
    }

    public static Entitas.IMatcher<GameEntity> Trigger {
        get {
            if (_matcherTrigger == null) {
                // Built from GameComponentsLookup.Trigger only when the cache field is still
                // empty.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Trigger);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTrigger = matcher;
            }

            return _matcherTrigger;
        }
    }

    /// <summary>
    /// Returns the cached Unit matcher; for example, AllOf(Unit, UnitLevel) requires both
    /// components on one entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Unit {
        get {
            if (_matcherUnit == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Unit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnit = matcher;
            }

            return _matcherUnit;
        }
    }

    /// <summary>
    /// Lazily created matcher for UnitFlags, separate from SetUnitFlags, which has its own index
    /// and field.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UnitFlags {
        get {
            if (_matcherUnitFlags == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitFlags);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitFlags = matcher;
            }

            return _matcherUnitFlags;
        }
    }

    public static Entitas.IMatcher<GameEntity> UnitLevel {
        get {
            if (_matcherUnitLevel == null) {
                // The single UnitLevel index becomes the matcher's only required component.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitLevel);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitLevel = matcher;
            }

            return _matcherUnitLevel;
        }
    }

    /// <summary>
    /// Matches entities holding UnitSize, built and named on its first read and reused after that.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UnitSize {
        get {
            if (_matcherUnitSize == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitSize);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitSize = matcher;
            }

            return _matcherUnitSize;
        }
    }

    public static Entitas.IMatcher<GameEntity> UnitTypeFilter {
        get {
            if (_matcherUnitTypeFilter == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitTypeFilter);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Cached after naming, so the UnitTypeFilter matcher is complete whenever a caller
                // sees it.
                _matcherUnitTypeFilter = matcher;
            }

            return _matcherUnitTypeFilter;
        }
    }

    /// <summary>
    /// Selects entities holding UnitViewController; the static field shares the instance
    /// process-wide.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UnitViewController {
        get {
            if (_matcherUnitViewController == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitViewController);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitViewController = matcher;
            }

            return _matcherUnitViewController;
        }
    }

    public static Entitas.IMatcher<GameEntity> VFX {
        get {
            if (_matcherVFX == null) {
                // Built from GameComponentsLookup.VFX when no VFX matcher has been stored yet.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.VFX);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherVFX = matcher;
            }

            return _matcherVFX;
        }
    }

    /// <summary>
    /// Returns the shared View matcher; AnyOf(View, ProjectileView) would accept an entity holding
    /// either component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> View {
        get {
            if (_matcherView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.View);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }

    public static Entitas.IMatcher<GameEntity> WaterWalkingStatMod {
        get {
            if (_matcherWaterWalkingStatMod == null) {
                // Named from the lookup table, so the WaterWalkingStatMod matcher prints its
                // component name instead of an index.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.WaterWalkingStatMod);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWaterWalkingStatMod = matcher;
            }

            return _matcherWaterWalkingStatMod;
        }
    }

    /// <summary>
    /// Last of the cached matchers, for Weapon; like the others, it is built on the first read and
    /// the same instance is returned on every read after that.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Weapon {
        get {
            if (_matcherWeapon == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Weapon);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWeapon = matcher;
            }

            return _matcherWeapon;
        }
    }
}
