/*
 * Gives each entity of the game context typed access to its components, with every slot chosen by
 * an index from GameComponentsLookup. Data components get a getter, a has-check and Add, Replace
 * and Remove methods; each fills an instance from CreateComponent with the arguments and passes it
 * to the Entitas base class. Flag components get one bool property that adds or removes an
 * instance with no data. Listener components also get helpers that add one listener to the List
 * held in the component, or remove one from it, and then replace the component with that list,
 * which raises a replaced event. All per-entity state lives in the base entity's component slots
 * and in per-index pools, and the only fields declared here are static shared flag instances.
 */
using System.Collections.Generic;
using CatQuest;
using CatQuest.Data;
using CatQuest.Projectiles;
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// Every member goes through the base class's index API. The index picks the slot, and the cast in
/// each getter assumes that slot holds the matching component type, so an index and a type must
/// always be used as a pair. Members are grouped by component, in roughly alphabetical order of the
/// component name.
/// </summary>
public sealed class GameEntity : Entitas.Entity, IActiveEntity, IAttackTellEntity, ICleanupEntity, IDestroyedEntity, IPositionEntity, IProjectileStatsEntity, ITimerCompleteEntity, ITimerEntity, IToBeActivatedEntity, IToBeDeactivatedEntity, IMultiCleanupEntity {

    /// <summary>
    /// Fallback instance for when the Active pool is empty. Every entity that switches isActive on
    /// without a pooled instance receives this same object, which is sound only while the flag
    /// component carries no fields. When removed it is pushed into the pool like any other
    /// instance, so later pops can hand it to other entities.
    /// </summary>
    static readonly ActiveComponent activeComponent = new ActiveComponent();

    /// <summary>
    /// Reads true exactly when the Active component is present in the slot. No bool is stored
    /// anywhere; the component's presence is the state.
    /// </summary>
    public bool isActive {
        get { return HasComponent(GameComponentsLookup.Active); }
        set {
            // Returns early when nothing would change. Without this check, setting true twice
            // would call AddComponent on a filled slot, and setting false twice would call
            // RemoveComponent on an empty one, and Entitas throws in both cases.
            if (value != isActive) {
                var index = GameComponentsLookup.Active;
                if (value) {
                    // Takes a pooled instance when one exists, so toggling on and off repeatedly
                    // allocates nothing. The Count test matters because Stack.Pop throws
                    // InvalidOperationException on an empty stack.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : activeComponent;

                    // Raises the base entity's component-added event. That event is what moves the
                    // entity into any group that matches on Active.
                    AddComponent(index, component);
                } else {
                    // Raises the component-removed event and pushes the instance back to the pool.
                    // The instance may be the shared static one.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared data-free instance for ActiveForQuest, separate from the one used by isActive.
    /// </summary>
    static readonly ActiveForQuestComponent activeForQuestComponent = new ActiveForQuestComponent();

    /// <summary>
    /// Independent of isActive: the two flags sit at different lookup indices, so an entity can
    /// carry either, both or neither, and setting one never touches the other.
    /// </summary>
    public bool isActiveForQuest {
        get { return HasComponent(GameComponentsLookup.ActiveForQuest); }
        set {
            // Setting false on an entity that never had ActiveForQuest is a no-op and does not
            // throw.
            if (value != isActiveForQuest) {
                var index = GameComponentsLookup.ActiveForQuest;
                if (value) {
                    // This pool belongs to the ActiveForQuest index only and is shared by every
                    // entity of the context. An instance popped here may have been pushed by a
                    // different entity.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : activeForQuestComponent;

                    // Entitas also throws here if the entity is no longer enabled, so flipping
                    // flags on an entity that has already been destroyed fails.
                    AddComponent(index, component);
                } else {
                    // The else branch is reached only when the flag was present, which guarantees
                    // RemoveComponent finds something to remove.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Casts whatever sits in the AIBehavior slot. Call it only after hasAIBehavior is true,
    /// because the Entitas getter throws on an empty slot.
    /// </summary>
    public AIBehaviorComponent aIBehavior { get { return (AIBehaviorComponent)GetComponent(GameComponentsLookup.AIBehavior); } }
    /// <summary>
    /// Answers from slot presence only; it does not look at whether externalBehavior inside the
    /// component is null.
    /// </summary>
    public bool hasAIBehavior { get { return HasComponent(GameComponentsLookup.AIBehavior); } }

    /// <summary>
    /// Adds a behavior component that wraps one ExternalBehavior reference. A null argument is
    /// stored as given, because nothing here checks it.
    /// </summary>
    public void AddAIBehavior(BehaviorDesigner.Runtime.ExternalBehavior newExternalBehavior) {
        var index = GameComponentsLookup.AIBehavior;
        // CreateComponent pops a previously removed instance when the pool has one, and otherwise
        // constructs a new one of the given type. The next line overwrites the field, so no
        // earlier value survives in it.
        var component = (AIBehaviorComponent)CreateComponent(index, typeof(AIBehaviorComponent));
        component.externalBehavior = newExternalBehavior;
        // Throws if the entity already has AIBehavior. Use ReplaceAIBehavior when the slot may
        // already be filled.
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not the slot is filled. Entitas adds the component when it is absent;
    /// otherwise it swaps the new one in, pushes the previous instance back to the pool and raises
    /// the replaced event.
    /// </summary>
    public void ReplaceAIBehavior(BehaviorDesigner.Runtime.ExternalBehavior newExternalBehavior) {
        var index = GameComponentsLookup.AIBehavior;
        var component = (AIBehaviorComponent)CreateComponent(index, typeof(AIBehaviorComponent));
        component.externalBehavior = newExternalBehavior;
        // Because the incoming instance always differs from the stored one, a replaced event fires
        // even when newExternalBehavior is the same reference as before.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when AIBehavior is absent, so guard with hasAIBehavior if unsure. The removed
    /// instance goes back to the pool still holding its old reference until it is reused and
    /// overwritten.
    /// </summary>
    public void RemoveAIBehavior() {
        RemoveComponent(GameComponentsLookup.AIBehavior);
    }

    /// <summary>
    /// Data-free shared instance for the AIPlayer flag.
    /// </summary>
    static readonly AIPlayerComponent aIPlayerComponent = new AIPlayerComponent();

    /// <summary>
    /// Follows the same contract as isActive, with its own slot and pool. Switching true and then
    /// false leaves the entity's AIPlayer state exactly as it was before.
    /// </summary>
    public bool isAIPlayer {
        get { return HasComponent(GameComponentsLookup.AIPlayer); }
        set {
            // The comparison makes the setter idempotent: assigning the current value never raises
            // an added or removed event.
            if (value != isAIPlayer) {
                var index = GameComponentsLookup.AIPlayer;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Whether the pooled instance or the static one is chosen has no visible
                    // effect, since flags carry no data.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : aIPlayerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the AIState component. Its fields are read directly by callers, and each Replace
    /// call swaps in a new instance rather than editing the one returned here.
    /// </summary>
    public AIStateComponent aIState { get { return (AIStateComponent)GetComponent(GameComponentsLookup.AIState); } }
    public bool hasAIState { get { return HasComponent(GameComponentsLookup.AIState); } }

    /// <summary>
    /// Sets all six fields in one call. For example, AddAIState(player, castTimers,
    /// projectileTimers, 0.5f, 10, 0) leaves rollTimer at 0.5, p1threat at 10 and p2threat at 0 on
    /// the new component.
    /// </summary>
    public void AddAIState(GameEntity newTarget, float[] newCastTimers, float[] newProjectileTimers, float newRollTimer, int newP1threat, int newP2threat) {
        var index = GameComponentsLookup.AIState;
        var component = (AIStateComponent)CreateComponent(index, typeof(AIStateComponent));
        // The target entity is stored as given. Nothing here checks that it is still alive or that
        // it belongs to the same context.
        component.target = newTarget;
        component.castTimers = newCastTimers;
        component.projectileTimers = newProjectileTimers;
        component.rollTimer = newRollTimer;
        component.p1threat = newP1threat;
        component.p2threat = newP2threat;
        // Throws if AIState is already present; ReplaceAIState covers both cases.
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field must be passed again, even to change just one, because a new component is built
    /// from the arguments alone. To change only p1threat, read aIState and pass its other five
    /// fields back unchanged.
    /// </summary>
    public void ReplaceAIState(GameEntity newTarget, float[] newCastTimers, float[] newProjectileTimers, float newRollTimer, int newP1threat, int newP2threat) {
        var index = GameComponentsLookup.AIState;
        var component = (AIStateComponent)CreateComponent(index, typeof(AIStateComponent));
        component.target = newTarget;
        component.castTimers = newCastTimers;
        component.projectileTimers = newProjectileTimers;
        component.rollTimer = newRollTimer;
        component.p1threat = newP1threat;
        component.p2threat = newP2threat;
        // Raises the replaced event once for the whole set of fields, not once per field.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Drops all AI state at once, including the target and both timer arrays held by the
    /// component.
    /// </summary>
    public void RemoveAIState() {
        RemoveComponent(GameComponentsLookup.AIState);
    }

    /// <summary>
    /// Holds a single float. Check hasAttackAnimationTime before reading.
    /// </summary>
    public AttackAnimationTimeComponent attackAnimationTime { get { return (AttackAnimationTimeComponent)GetComponent(GameComponentsLookup.AttackAnimationTime); } }
    public bool hasAttackAnimationTime { get { return HasComponent(GameComponentsLookup.AttackAnimationTime); } }

    /// <summary>
    /// No range is enforced, so zero or negative values are stored exactly as passed.
    /// </summary>
    public void AddAttackAnimationTime(float newValue) {
        var index = GameComponentsLookup.AttackAnimationTime;
        var component = (AttackAnimationTimeComponent)CreateComponent(index, typeof(AttackAnimationTimeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// A replaced event fires even if newValue equals the current value, because the stored
    /// instance is always exchanged for the new one.
    /// </summary>
    public void ReplaceAttackAnimationTime(float newValue) {
        var index = GameComponentsLookup.AttackAnimationTime;
        var component = (AttackAnimationTimeComponent)CreateComponent(index, typeof(AttackAnimationTimeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Afterwards attackAnimationTime cannot be read until the component is added again.
    /// </summary>
    public void RemoveAttackAnimationTime() {
        RemoveComponent(GameComponentsLookup.AttackAnimationTime);
    }

    /// <summary>
    /// Returns the component holding the list of IAttackAnimationTimeListener registrations for
    /// this entity.
    /// </summary>
    public AttackAnimationTimeListenerComponent attackAnimationTimeListener { get { return (AttackAnimationTimeListenerComponent)GetComponent(GameComponentsLookup.AttackAnimationTimeListener); } }
    public bool hasAttackAnimationTimeListener { get { return HasComponent(GameComponentsLookup.AttackAnimationTimeListener); } }

    /// <summary>
    /// Installs a whole list at once. The single-listener overloads below build on this same slot
    /// and read back whatever list is stored here.
    /// </summary>
    public void AddAttackAnimationTimeListener(System.Collections.Generic.List<IAttackAnimationTimeListener> newValue) {
        var index = GameComponentsLookup.AttackAnimationTimeListener;
        var component = (AttackAnimationTimeListenerComponent)CreateComponent(index, typeof(AttackAnimationTimeListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces the stored list wholesale. Listeners held only in the previous list are no longer
    /// reachable through this component.
    /// </summary>
    public void ReplaceAttackAnimationTimeListener(System.Collections.Generic.List<IAttackAnimationTimeListener> newValue) {
        var index = GameComponentsLookup.AttackAnimationTimeListener;
        var component = (AttackAnimationTimeListenerComponent)CreateComponent(index, typeof(AttackAnimationTimeListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Drops every registered listener at once by removing the component itself.
    /// </summary>
    public void RemoveAttackAnimationTimeListener() {
        RemoveComponent(GameComponentsLookup.AttackAnimationTimeListener);
    }

    /// <summary>
    /// Adds one listener. It reuses the present list or starts an empty one, appends to it, and
    /// then calls Replace, which also covers the first registration because Entitas Replace adds a
    /// component that is absent.
    /// </summary>
    public void AddAttackAnimationTimeListener(IAttackAnimationTimeListener value) {
        // The has-check avoids calling the getter on an empty slot, which would throw.
        var listeners = hasAttackAnimationTimeListener
            ? attackAnimationTimeListener.value
            : new System.Collections.Generic.List<IAttackAnimationTimeListener>();
        // Duplicates are not filtered, so registering the same listener twice puts it in the list
        // twice. List.Add appends at the end, which keeps the list in registration order.
        listeners.Add(value);
        // Passing the same list back still produces a new component instance, so a replaced event
        // fires and the previous instance returns to the pool.
        ReplaceAttackAnimationTimeListener(listeners);
    }

    /// <summary>
    /// Requires the component to be present, because it reads attackAnimationTimeListener without a
    /// has-check.
    /// </summary>
    public void RemoveAttackAnimationTimeListener(IAttackAnimationTimeListener value, bool removeComponentWhenEmpty = true) {
        var listeners = attackAnimationTimeListener.value;
        // List.Remove drops only the first match and returns false, changing nothing, when the
        // listener is absent. With [a, a], one call leaves [a].
        listeners.Remove(value);
        // Example: removing a from [a] leaves the list empty, so with the default argument the
        // whole component is removed. Passing false keeps a component that holds an empty list.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            // Once this runs, the next single-listener add starts from a brand-new list.
            RemoveAttackAnimationTimeListener();
        } else {
            // Reached when the list still holds entries, or when the caller asked to keep an empty
            // list. The same list is reinstated and a replaced event fires.
            ReplaceAttackAnimationTimeListener(listeners);
        }
    }

    /// <summary>
    /// Returns the attack command. Its two fields, direction and lifetime, are read by the caller.
    /// </summary>
    public AttackCommandComponent attackCommand { get { return (AttackCommandComponent)GetComponent(GameComponentsLookup.AttackCommand); } }
    public bool hasAttackCommand { get { return HasComponent(GameComponentsLookup.AttackCommand); } }

    /// <summary>
    /// Stores direction exactly as given, without normalizing it. Passing (3, 4) keeps (3, 4),
    /// whose magnitude is 5, not a unit vector.
    /// </summary>
    public void AddAttackCommand(Vector2 newDirection, float newLifetime) {
        var index = GameComponentsLookup.AttackCommand;
        var component = (AttackCommandComponent)CreateComponent(index, typeof(AttackCommandComponent));
        // Vector2 is a struct, so the component gets its own copy of the value, and later changes
        // to the caller's variable do not reach it.
        component.direction = newDirection;
        component.lifetime = newLifetime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Nothing in this class counts lifetime down. It changes only when this Replace method is
    /// called again with a new value.
    /// </summary>
    public void ReplaceAttackCommand(Vector2 newDirection, float newLifetime) {
        var index = GameComponentsLookup.AttackCommand;
        var component = (AttackCommandComponent)CreateComponent(index, typeof(AttackCommandComponent));
        component.direction = newDirection;
        component.lifetime = newLifetime;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if no command is present. Guard with hasAttackCommand when removal might run twice.
    /// </summary>
    public void RemoveAttackCommand() {
        RemoveComponent(GameComponentsLookup.AttackCommand);
    }

    /// <summary>
    /// Data-free shared instance for the Attacking flag.
    /// </summary>
    static readonly AttackingComponent attackingComponent = new AttackingComponent();

    /// <summary>
    /// Only component presence is tracked. Adding or removing AttackCommand does not change this
    /// flag, and changing this flag does not touch AttackCommand.
    /// </summary>
    public bool isAttacking {
        get { return HasComponent(GameComponentsLookup.Attacking); }
        set {
            // Assigning false to an entity that is not attacking does nothing.
            if (value != isAttacking) {
                var index = GameComponentsLookup.Attacking;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // The choice between the pooled and static instance has no visible effect on
                    // callers.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : attackingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the attack range component. Read attackRange.value only when hasAttackRange is true.
    /// </summary>
    public AttackRangeComponent attackRange { get { return (AttackRangeComponent)GetComponent(GameComponentsLookup.AttackRange); } }
    public bool hasAttackRange { get { return HasComponent(GameComponentsLookup.AttackRange); } }

    /// <summary>
    /// The float is stored without clamping, so a negative range is accepted as given.
    /// </summary>
    public void AddAttackRange(float newValue) {
        var index = GameComponentsLookup.AttackRange;
        var component = (AttackRangeComponent)CreateComponent(index, typeof(AttackRangeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps in a new instance holding newValue and raises the replaced event.
    /// </summary>
    public void ReplaceAttackRange(float newValue) {
        var index = GameComponentsLookup.AttackRange;
        var component = (AttackRangeComponent)CreateComponent(index, typeof(AttackRangeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackRange() {
        RemoveComponent(GameComponentsLookup.AttackRange);
    }

    /// <summary>
    /// Returns the AttackTell component, which wraps one AttackTell reference.
    /// </summary>
    public AttackTellComponent attackTell { get { return (AttackTellComponent)GetComponent(GameComponentsLookup.AttackTell); } }
    public bool hasAttackTell { get { return HasComponent(GameComponentsLookup.AttackTell); } }

    /// <summary>
    /// The AttackTell reference is stored as passed, and null is not rejected.
    /// </summary>
    public void AddAttackTell(AttackTell newValue) {
        var index = GameComponentsLookup.AttackTell;
        var component = (AttackTellComponent)CreateComponent(index, typeof(AttackTellComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing which AttackTell is attached always goes through a new component instance; the old
    /// one returns to the pool.
    /// </summary>
    public void ReplaceAttackTell(AttackTell newValue) {
        var index = GameComponentsLookup.AttackTell;
        var component = (AttackTellComponent)CreateComponent(index, typeof(AttackTellComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackTell() {
        RemoveComponent(GameComponentsLookup.AttackTell);
    }

    /// <summary>
    /// Returns the component wrapping this entity's BehaviorTreeController.
    /// </summary>
    public BehaviorTreeControllerComponent behaviorTreeController { get { return (BehaviorTreeControllerComponent)GetComponent(GameComponentsLookup.BehaviorTreeController); } }
    public bool hasBehaviorTreeController { get { return HasComponent(GameComponentsLookup.BehaviorTreeController); } }

    /// <summary>
    /// Throws if a controller component is already attached; ReplaceBehaviorTreeController handles
    /// both cases.
    /// </summary>
    public void AddBehaviorTreeController(BehaviorTreeController newValue) {
        var index = GameComponentsLookup.BehaviorTreeController;
        var component = (BehaviorTreeControllerComponent)CreateComponent(index, typeof(BehaviorTreeControllerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same controller reference still raises the replaced event.
    /// </summary>
    public void ReplaceBehaviorTreeController(BehaviorTreeController newValue) {
        var index = GameComponentsLookup.BehaviorTreeController;
        var component = (BehaviorTreeControllerComponent)CreateComponent(index, typeof(BehaviorTreeControllerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBehaviorTreeController() {
        RemoveComponent(GameComponentsLookup.BehaviorTreeController);
    }

    /// <summary>
    /// Returns the list component for IBehaviorTreeControllerListener registrations, kept in a slot
    /// separate from the controller itself.
    /// </summary>
    public BehaviorTreeControllerListenerComponent behaviorTreeControllerListener { get { return (BehaviorTreeControllerListenerComponent)GetComponent(GameComponentsLookup.BehaviorTreeControllerListener); } }
    public bool hasBehaviorTreeControllerListener { get { return HasComponent(GameComponentsLookup.BehaviorTreeControllerListener); } }

    /// <summary>
    /// Installs a complete list. The single-listener overloads read back whatever list is stored
    /// here.
    /// </summary>
    public void AddBehaviorTreeControllerListener(System.Collections.Generic.List<IBehaviorTreeControllerListener> newValue) {
        var index = GameComponentsLookup.BehaviorTreeControllerListener;
        var component = (BehaviorTreeControllerListenerComponent)CreateComponent(index, typeof(BehaviorTreeControllerListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBehaviorTreeControllerListener(System.Collections.Generic.List<IBehaviorTreeControllerListener> newValue) {
        var index = GameComponentsLookup.BehaviorTreeControllerListener;
        var component = (BehaviorTreeControllerListenerComponent)CreateComponent(index, typeof(BehaviorTreeControllerListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBehaviorTreeControllerListener() {
        RemoveComponent(GameComponentsLookup.BehaviorTreeControllerListener);
    }

    /// <summary>
    /// Registers one listener. The first call creates the list and the component; later calls
    /// append to the existing list.
    /// </summary>
    public void AddBehaviorTreeControllerListener(IBehaviorTreeControllerListener value) {
        var listeners = hasBehaviorTreeControllerListener
            ? behaviorTreeControllerListener.value
            : new System.Collections.Generic.List<IBehaviorTreeControllerListener>();
        // Null is accepted by List.Add and is stored as an entry like any other.
        listeners.Add(value);
        ReplaceBehaviorTreeControllerListener(listeners);
    }

    /// <summary>
    /// Throws through the getter if no listener component exists, so only call it after at least
    /// one registration that is still in place.
    /// </summary>
    public void RemoveBehaviorTreeControllerListener(IBehaviorTreeControllerListener value, bool removeComponentWhenEmpty = true) {
        var listeners = behaviorTreeControllerListener.value;
        listeners.Remove(value);
        // Count reaches zero even when the listener was never found, if the list was already
        // empty. The default argument then removes the component anyway.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveBehaviorTreeControllerListener();
        } else {
            ReplaceBehaviorTreeControllerListener(listeners);
        }
    }

    /// <summary>
    /// Returns the camera follow target component. It holds a single Unity Transform.
    /// </summary>
    public CameraFollowTargetComponent cameraFollowTarget { get { return (CameraFollowTargetComponent)GetComponent(GameComponentsLookup.CameraFollowTarget); } }
    public bool hasCameraFollowTarget { get { return HasComponent(GameComponentsLookup.CameraFollowTarget); } }

    /// <summary>
    /// The Transform is stored as given; nothing checks whether the Unity object still exists.
    /// </summary>
    public void AddCameraFollowTarget(Transform newTransform) {
        var index = GameComponentsLookup.CameraFollowTarget;
        var component = (CameraFollowTargetComponent)CreateComponent(index, typeof(CameraFollowTargetComponent));
        component.transform = newTransform;
        AddComponent(index, component);
    }

    /// <summary>
    /// Points the component at a different Transform by exchanging the whole instance.
    /// </summary>
    public void ReplaceCameraFollowTarget(Transform newTransform) {
        var index = GameComponentsLookup.CameraFollowTarget;
        var component = (CameraFollowTargetComponent)CreateComponent(index, typeof(CameraFollowTargetComponent));
        component.transform = newTransform;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Removing the component leaves the Transform itself untouched; only the entity's reference to
    /// it goes away.
    /// </summary>
    public void RemoveCameraFollowTarget() {
        RemoveComponent(GameComponentsLookup.CameraFollowTarget);
    }

    /// <summary>
    /// Returns the catnap command, whose only field is remainingTime.
    /// </summary>
    public CatnapCommandComponent catnapCommand { get { return (CatnapCommandComponent)GetComponent(GameComponentsLookup.CatnapCommand); } }
    public bool hasCatnapCommand { get { return HasComponent(GameComponentsLookup.CatnapCommand); } }

    /// <summary>
    /// Stores the starting remaining time. This class never decrements it.
    /// </summary>
    public void AddCatnapCommand(float newRemainingTime) {
        var index = GameComponentsLookup.CatnapCommand;
        var component = (CatnapCommandComponent)CreateComponent(index, typeof(CatnapCommandComponent));
        component.remainingTime = newRemainingTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Updating the remaining time means calling this method with the new number. For example,
    /// ReplaceCatnapCommand(catnapCommand.remainingTime - 0.25f) turns 1.0 into 0.75.
    /// </summary>
    public void ReplaceCatnapCommand(float newRemainingTime) {
        var index = GameComponentsLookup.CatnapCommand;
        var component = (CatnapCommandComponent)CreateComponent(index, typeof(CatnapCommandComponent));
        component.remainingTime = newRemainingTime;
        ReplaceComponent(index, component);
    }

    public void RemoveCatnapCommand() {
        RemoveComponent(GameComponentsLookup.CatnapCommand);
    }

    /// <summary>
    /// Returns the charge component with direction, distance and duration.
    /// </summary>
    public ChargeComponent charge { get { return (ChargeComponent)GetComponent(GameComponentsLookup.Charge); } }
    public bool hasCharge { get { return HasComponent(GameComponentsLookup.Charge); } }

    /// <summary>
    /// Three independent values are stored with no cross-checks. A zero duration or a zero-length
    /// direction is accepted as given.
    /// </summary>
    public void AddCharge(Vector2 newDirection, float newDistance, float newDuration) {
        var index = GameComponentsLookup.Charge;
        var component = (ChargeComponent)CreateComponent(index, typeof(ChargeComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.duration = newDuration;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three fields must be supplied; to change only distance, pass charge.direction and
    /// charge.duration back unchanged.
    /// </summary>
    public void ReplaceCharge(Vector2 newDirection, float newDistance, float newDuration) {
        var index = GameComponentsLookup.Charge;
        var component = (ChargeComponent)CreateComponent(index, typeof(ChargeComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.duration = newDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveCharge() {
        RemoveComponent(GameComponentsLookup.Charge);
    }

    /// <summary>
    /// Returns the charge range. It lives in its own slot, apart from the Charge component.
    /// </summary>
    public ChargeRangeComponent chargeRange { get { return (ChargeRangeComponent)GetComponent(GameComponentsLookup.ChargeRange); } }
    public bool hasChargeRange { get { return HasComponent(GameComponentsLookup.ChargeRange); } }

    /// <summary>
    /// Stores a single float without validation.
    /// </summary>
    public void AddChargeRange(float newValue) {
        var index = GameComponentsLookup.ChargeRange;
        var component = (ChargeRangeComponent)CreateComponent(index, typeof(ChargeRangeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceChargeRange(float newValue) {
        var index = GameComponentsLookup.ChargeRange;
        var component = (ChargeRangeComponent)CreateComponent(index, typeof(ChargeRangeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveChargeRange() {
        RemoveComponent(GameComponentsLookup.ChargeRange);
    }

    /// <summary>
    /// Shared data-free instance backing markedForCleanup.
    /// </summary>
    static readonly CleanupComponent cleanupComponent = new CleanupComponent();

    /// <summary>
    /// The property name differs from the component name: it toggles the Cleanup component at
    /// GameComponentsLookup.Cleanup.
    /// </summary>
    public bool markedForCleanup {
        get { return HasComponent(GameComponentsLookup.Cleanup); }
        set {
            // Marking twice is harmless; the second assignment matches the current state and exits
            // here.
            if (value != markedForCleanup) {
                var index = GameComponentsLookup.Cleanup;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : cleanupComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the int amount attached to a collectible entity.
    /// </summary>
    public CollectibleAmountComponent collectibleAmount { get { return (CollectibleAmountComponent)GetComponent(GameComponentsLookup.CollectibleAmount); } }
    public bool hasCollectibleAmount { get { return HasComponent(GameComponentsLookup.CollectibleAmount); } }

    /// <summary>
    /// Negative or zero amounts are stored unchanged; no range is enforced.
    /// </summary>
    public void AddCollectibleAmount(int newValue) {
        var index = GameComponentsLookup.CollectibleAmount;
        var component = (CollectibleAmountComponent)CreateComponent(index, typeof(CollectibleAmountComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: ReplaceCollectibleAmount(collectibleAmount.value + 5) turns 10 into 15. Nothing
    /// here guards against int overflow.
    /// </summary>
    public void ReplaceCollectibleAmount(int newValue) {
        var index = GameComponentsLookup.CollectibleAmount;
        var component = (CollectibleAmountComponent)CreateComponent(index, typeof(CollectibleAmountComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCollectibleAmount() {
        RemoveComponent(GameComponentsLookup.CollectibleAmount);
    }

    /// <summary>
    /// Data-free shared instance for the CollectibleExp flag.
    /// </summary>
    static readonly CollectibleExpComponent collectibleExpComponent = new CollectibleExpComponent();

    /// <summary>
    /// Independent of isCollectibleGold. Both flags can be present at once, because nothing here
    /// makes them exclusive.
    /// </summary>
    public bool isCollectibleExp {
        get { return HasComponent(GameComponentsLookup.CollectibleExp); }
        set {
            if (value != isCollectibleExp) {
                var index = GameComponentsLookup.CollectibleExp;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : collectibleExpComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Data-free shared instance for the CollectibleGold flag.
    /// </summary>
    static readonly CollectibleGoldComponent collectibleGoldComponent = new CollectibleGoldComponent();

    /// <summary>
    /// Only presence is tracked. The amount lives separately in CollectibleAmount.
    /// </summary>
    public bool isCollectibleGold {
        get { return HasComponent(GameComponentsLookup.CollectibleGold); }
        set {
            if (value != isCollectibleGold) {
                var index = GameComponentsLookup.CollectibleGold;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : collectibleGoldComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component wrapping a Collectible reference.
    /// </summary>
    public CollectibleObjectComponent collectibleObject { get { return (CollectibleObjectComponent)GetComponent(GameComponentsLookup.CollectibleObject); } }
    public bool hasCollectibleObject { get { return HasComponent(GameComponentsLookup.CollectibleObject); } }

    /// <summary>
    /// Stores the Collectible reference as given, and null is not rejected.
    /// </summary>
    public void AddCollectibleObject(Collectible newValue) {
        var index = GameComponentsLookup.CollectibleObject;
        var component = (CollectibleObjectComponent)CreateComponent(index, typeof(CollectibleObjectComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCollectibleObject(Collectible newValue) {
        var index = GameComponentsLookup.CollectibleObject;
        var component = (CollectibleObjectComponent)CreateComponent(index, typeof(CollectibleObjectComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Removing this component does not set or clear isCollectibleTaken; the two are separate
    /// slots.
    /// </summary>
    public void RemoveCollectibleObject() {
        RemoveComponent(GameComponentsLookup.CollectibleObject);
    }

    /// <summary>
    /// Data-free shared instance for the CollectibleSpawnWithAnimation flag.
    /// </summary>
    static readonly CollectibleSpawnWithAnimationComponent collectibleSpawnWithAnimationComponent = new CollectibleSpawnWithAnimationComponent();

    /// <summary>
    /// Toggles presence of the CollectibleSpawnWithAnimation component; no animation data travels
    /// with it.
    /// </summary>
    public bool isCollectibleSpawnWithAnimation {
        get { return HasComponent(GameComponentsLookup.CollectibleSpawnWithAnimation); }
        set {
            if (value != isCollectibleSpawnWithAnimation) {
                var index = GameComponentsLookup.CollectibleSpawnWithAnimation;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : collectibleSpawnWithAnimationComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Data-free shared instance for the CollectibleTaken flag.
    /// </summary>
    static readonly CollectibleTakenComponent collectibleTakenComponent = new CollectibleTakenComponent();

    /// <summary>
    /// Setting true only adds the flag. It does not remove CollectibleObject or any other
    /// component.
    /// </summary>
    public bool isCollectibleTaken {
        get { return HasComponent(GameComponentsLookup.CollectibleTaken); }
        set {
            if (value != isCollectibleTaken) {
                var index = GameComponentsLookup.CollectibleTaken;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : collectibleTakenComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the companion AI state, a separate slot from AIState, so an entity can hold both.
    /// </summary>
    public CompanionAIStateComponent companionAIState { get { return (CompanionAIStateComponent)GetComponent(GameComponentsLookup.CompanionAIState); } }
    public bool hasCompanionAIState { get { return HasComponent(GameComponentsLookup.CompanionAIState); } }

    /// <summary>
    /// Sets five fields together. For example, AddCompanionAIState(enemy, 3, 0.2f, 1, 0f) stores
    /// attacksLeft 3, attackDelayTimeRemaining 0.2, selectedSpellIndex 1 and spellChargeTimeElapsed
    /// 0.
    /// </summary>
    public void AddCompanionAIState(GameEntity newTarget, int newAttacksLeft, float newAttackDelayTimeRemaining, int newSelectedSpellIndex, float newSpellChargeTimeElapsed) {
        var index = GameComponentsLookup.CompanionAIState;
        var component = (CompanionAIStateComponent)CreateComponent(index, typeof(CompanionAIStateComponent));
        component.target = newTarget;
        component.attacksLeft = newAttacksLeft;
        component.attackDelayTimeRemaining = newAttackDelayTimeRemaining;
        component.selectedSpellIndex = newSelectedSpellIndex;
        component.spellChargeTimeElapsed = newSpellChargeTimeElapsed;
        AddComponent(index, component);
    }

    /// <summary>
    /// selectedSpellIndex is not bounds-checked here. Decrementing attacksLeft means passing
    /// companionAIState.attacksLeft - 1 together with the other four current values.
    /// </summary>
    public void ReplaceCompanionAIState(GameEntity newTarget, int newAttacksLeft, float newAttackDelayTimeRemaining, int newSelectedSpellIndex, float newSpellChargeTimeElapsed) {
        var index = GameComponentsLookup.CompanionAIState;
        var component = (CompanionAIStateComponent)CreateComponent(index, typeof(CompanionAIStateComponent));
        component.target = newTarget;
        component.attacksLeft = newAttacksLeft;
        component.attackDelayTimeRemaining = newAttackDelayTimeRemaining;
        component.selectedSpellIndex = newSelectedSpellIndex;
        component.spellChargeTimeElapsed = newSpellChargeTimeElapsed;
        ReplaceComponent(index, component);
    }

    public void RemoveCompanionAIState() {
        RemoveComponent(GameComponentsLookup.CompanionAIState);
    }

    /// <summary>
    /// Data-free shared instance for the Controller flag.
    /// </summary>
    static readonly ControllerComponent controllerComponent = new ControllerComponent();

    /// <summary>
    /// Only the presence of the Controller component is tracked; adding it attaches no controller
    /// object.
    /// </summary>
    public bool isController {
        get { return HasComponent(GameComponentsLookup.Controller); }
        set {
            if (value != isController) {
                var index = GameComponentsLookup.Controller;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : controllerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component wrapping a DamageTrigger reference.
    /// </summary>
    public DamageTriggerComponent damageTrigger { get { return (DamageTriggerComponent)GetComponent(GameComponentsLookup.DamageTrigger); } }
    public bool hasDamageTrigger { get { return HasComponent(GameComponentsLookup.DamageTrigger); } }

    /// <summary>
    /// The reference is stored as given, with no null check.
    /// </summary>
    public void AddDamageTrigger(DamageTrigger newValue) {
        var index = GameComponentsLookup.DamageTrigger;
        var component = (DamageTriggerComponent)CreateComponent(index, typeof(DamageTriggerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDamageTrigger(DamageTrigger newValue) {
        var index = GameComponentsLookup.DamageTrigger;
        var component = (DamageTriggerComponent)CreateComponent(index, typeof(DamageTriggerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDamageTrigger() {
        RemoveComponent(GameComponentsLookup.DamageTrigger);
    }

    /// <summary>
    /// Returns the despawn command, whose only field is duration.
    /// </summary>
    public DespawnCommandComponent despawnCommand { get { return (DespawnCommandComponent)GetComponent(GameComponentsLookup.DespawnCommand); } }
    public bool hasDespawnCommand { get { return HasComponent(GameComponentsLookup.DespawnCommand); } }

    /// <summary>
    /// Stores the duration; this class starts no timer and does not set isDespawned.
    /// </summary>
    public void AddDespawnCommand(float newDuration) {
        var index = GameComponentsLookup.DespawnCommand;
        var component = (DespawnCommandComponent)CreateComponent(index, typeof(DespawnCommandComponent));
        component.duration = newDuration;
        AddComponent(index, component);
    }

    public void ReplaceDespawnCommand(float newDuration) {
        var index = GameComponentsLookup.DespawnCommand;
        var component = (DespawnCommandComponent)CreateComponent(index, typeof(DespawnCommandComponent));
        component.duration = newDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveDespawnCommand() {
        RemoveComponent(GameComponentsLookup.DespawnCommand);
    }

    /// <summary>
    /// Data-free shared instance for the Despawned flag.
    /// </summary>
    static readonly DespawnedComponent despawnedComponent = new DespawnedComponent();

    /// <summary>
    /// Independent of DespawnCommand; setting this does not read or clear the command.
    /// </summary>
    public bool isDespawned {
        get { return HasComponent(GameComponentsLookup.Despawned); }
        set {
            if (value != isDespawned) {
                var index = GameComponentsLookup.Despawned;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : despawnedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the list component for IDespawnedListener registrations.
    /// </summary>
    public DespawnedListenerComponent despawnedListener { get { return (DespawnedListenerComponent)GetComponent(GameComponentsLookup.DespawnedListener); } }
    public bool hasDespawnedListener { get { return HasComponent(GameComponentsLookup.DespawnedListener); } }

    public void AddDespawnedListener(System.Collections.Generic.List<IDespawnedListener> newValue) {
        var index = GameComponentsLookup.DespawnedListener;
        var component = (DespawnedListenerComponent)CreateComponent(index, typeof(DespawnedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDespawnedListener(System.Collections.Generic.List<IDespawnedListener> newValue) {
        var index = GameComponentsLookup.DespawnedListener;
        var component = (DespawnedListenerComponent)CreateComponent(index, typeof(DespawnedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDespawnedListener() {
        RemoveComponent(GameComponentsLookup.DespawnedListener);
    }

    /// <summary>
    /// Adds one listener. If the component was absent, Replace adds it with a fresh list, so no
    /// separate Add branch is needed.
    /// </summary>
    public void AddDespawnedListener(IDespawnedListener value) {
        var listeners = hasDespawnedListener
            ? despawnedListener.value
            : new System.Collections.Generic.List<IDespawnedListener>();
        listeners.Add(value);
        ReplaceDespawnedListener(listeners);
    }

    /// <summary>
    /// Needs the component to be present, because the getter throws on an empty slot.
    /// </summary>
    public void RemoveDespawnedListener(IDespawnedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = despawnedListener.value;
        listeners.Remove(value);
        // With removeComponentWhenEmpty false, an emptied list stays attached, and
        // hasDespawnedListener keeps returning true.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveDespawnedListener();
        } else {
            ReplaceDespawnedListener(listeners);
        }
    }

    /// <summary>
    /// Data-free shared instance for the Destroyed flag.
    /// </summary>
    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();

    /// <summary>
    /// Adding this flag only adds a component; it does not by itself call the base entity's
    /// Destroy.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(GameComponentsLookup.Destroyed); }
        set {
            if (value != isDestroyed) {
                var index = GameComponentsLookup.Destroyed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : destroyedComponent;

                    // Like any flag addition, this goes through AddComponent and raises the added
                    // event that groups matching on Destroyed react to.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component holding an ElementalType value.
    /// </summary>
    public ElementalHitComponent elementalHit { get { return (ElementalHitComponent)GetComponent(GameComponentsLookup.ElementalHit); } }
    public bool hasElementalHit { get { return HasComponent(GameComponentsLookup.ElementalHit); } }

    /// <summary>
    /// The enum value is stored as given. Any value the enum type allows passes through, including
    /// ones it does not name.
    /// </summary>
    public void AddElementalHit(ElementalType newValue) {
        var index = GameComponentsLookup.ElementalHit;
        var component = (ElementalHitComponent)CreateComponent(index, typeof(ElementalHitComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceElementalHit(ElementalType newValue) {
        var index = GameComponentsLookup.ElementalHit;
        var component = (ElementalHitComponent)CreateComponent(index, typeof(ElementalHitComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveElementalHit() {
        RemoveComponent(GameComponentsLookup.ElementalHit);
    }

    /// <summary>
    /// Returns the component wrapping an EnemyHpBar reference; note the type spelling differs from
    /// the component name.
    /// </summary>
    public EnemyHPBarComponent enemyHPBar { get { return (EnemyHPBarComponent)GetComponent(GameComponentsLookup.EnemyHPBar); } }
    public bool hasEnemyHPBar { get { return HasComponent(GameComponentsLookup.EnemyHPBar); } }

    /// <summary>
    /// The bar reference is stored as given, without a null check.
    /// </summary>
    public void AddEnemyHPBar(EnemyHpBar newValue) {
        var index = GameComponentsLookup.EnemyHPBar;
        var component = (EnemyHPBarComponent)CreateComponent(index, typeof(EnemyHPBarComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEnemyHPBar(EnemyHpBar newValue) {
        var index = GameComponentsLookup.EnemyHPBar;
        var component = (EnemyHPBarComponent)CreateComponent(index, typeof(EnemyHPBarComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEnemyHPBar() {
        RemoveComponent(GameComponentsLookup.EnemyHPBar);
    }

    /// <summary>
    /// Returns the component wrapping the equipped SpellData.
    /// </summary>
    public EquippedSpellComponent equippedSpell { get { return (EquippedSpellComponent)GetComponent(GameComponentsLookup.EquippedSpell); } }
    public bool hasEquippedSpell { get { return HasComponent(GameComponentsLookup.EquippedSpell); } }

    public void AddEquippedSpell(SpellData newValue) {
        var index = GameComponentsLookup.EquippedSpell;
        var component = (EquippedSpellComponent)CreateComponent(index, typeof(EquippedSpellComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing the equipped spell exchanges the whole component instance and raises the replaced
    /// event.
    /// </summary>
    public void ReplaceEquippedSpell(SpellData newValue) {
        var index = GameComponentsLookup.EquippedSpell;
        var component = (EquippedSpellComponent)CreateComponent(index, typeof(EquippedSpellComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedSpell() {
        RemoveComponent(GameComponentsLookup.EquippedSpell);
    }

    /// <summary>
    /// Returns the facing component. This is a Vector2, kept apart from the wasFacingRight flag.
    /// </summary>
    public FacingComponent facing { get { return (FacingComponent)GetComponent(GameComponentsLookup.Facing); } }
    public bool hasFacing { get { return HasComponent(GameComponentsLookup.Facing); } }

    /// <summary>
    /// No normalization happens, so a zero vector is stored as given.
    /// </summary>
    public void AddFacing(Vector2 newValue) {
        var index = GameComponentsLookup.Facing;
        var component = (FacingComponent)CreateComponent(index, typeof(FacingComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing facing does not update wasFacingRight; the two slots are kept in step only if
    /// callers do so themselves.
    /// </summary>
    public void ReplaceFacing(Vector2 newValue) {
        var index = GameComponentsLookup.Facing;
        var component = (FacingComponent)CreateComponent(index, typeof(FacingComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFacing() {
        RemoveComponent(GameComponentsLookup.Facing);
    }

    /// <summary>
    /// Data-free shared instance for the FacingRight flag.
    /// </summary>
    static readonly FacingRightComponent facingRightComponent = new FacingRightComponent();

    /// <summary>
    /// The property name wasFacingRight maps to the FacingRight component at its lookup index.
    /// </summary>
    public bool wasFacingRight {
        get { return HasComponent(GameComponentsLookup.FacingRight); }
        set {
            if (value != wasFacingRight) {
                var index = GameComponentsLookup.FacingRight;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : facingRightComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the list component for IGameActiveListener registrations.
    /// </summary>
    public GameActiveListenerComponent gameActiveListener { get { return (GameActiveListenerComponent)GetComponent(GameComponentsLookup.GameActiveListener); } }
    public bool hasGameActiveListener { get { return HasComponent(GameComponentsLookup.GameActiveListener); } }

    public void AddGameActiveListener(System.Collections.Generic.List<IGameActiveListener> newValue) {
        var index = GameComponentsLookup.GameActiveListener;
        var component = (GameActiveListenerComponent)CreateComponent(index, typeof(GameActiveListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameActiveListener(System.Collections.Generic.List<IGameActiveListener> newValue) {
        var index = GameComponentsLookup.GameActiveListener;
        var component = (GameActiveListenerComponent)CreateComponent(index, typeof(GameActiveListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameActiveListener() {
        RemoveComponent(GameComponentsLookup.GameActiveListener);
    }

    /// <summary>
    /// Each call appends to the end of the list, so entries keep registration order.
    /// </summary>
    public void AddGameActiveListener(IGameActiveListener value) {
        var listeners = hasGameActiveListener
            ? gameActiveListener.value
            : new System.Collections.Generic.List<IGameActiveListener>();
        listeners.Add(value);
        ReplaceGameActiveListener(listeners);
    }

    /// <summary>
    /// List.Remove matches by the default equality of the listener type. If that type overrides
    /// Equals, a different but equal instance can be removed.
    /// </summary>
    public void RemoveGameActiveListener(IGameActiveListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameActiveListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameActiveListener();
        } else {
            ReplaceGameActiveListener(listeners);
        }
    }

    /// <summary>
    /// Returns the list component for IGameDestroyedListener registrations.
    /// </summary>
    public GameDestroyedListenerComponent gameDestroyedListener { get { return (GameDestroyedListenerComponent)GetComponent(GameComponentsLookup.GameDestroyedListener); } }
    public bool hasGameDestroyedListener { get { return HasComponent(GameComponentsLookup.GameDestroyedListener); } }

    public void AddGameDestroyedListener(System.Collections.Generic.List<IGameDestroyedListener> newValue) {
        var index = GameComponentsLookup.GameDestroyedListener;
        var component = (GameDestroyedListenerComponent)CreateComponent(index, typeof(GameDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameDestroyedListener(System.Collections.Generic.List<IGameDestroyedListener> newValue) {
        var index = GameComponentsLookup.GameDestroyedListener;
        var component = (GameDestroyedListenerComponent)CreateComponent(index, typeof(GameDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameDestroyedListener() {
        RemoveComponent(GameComponentsLookup.GameDestroyedListener);
    }

    /// <summary>
    /// The same listener can be added repeatedly; each call adds another entry.
    /// </summary>
    public void AddGameDestroyedListener(IGameDestroyedListener value) {
        var listeners = hasGameDestroyedListener
            ? gameDestroyedListener.value
            : new System.Collections.Generic.List<IGameDestroyedListener>();
        listeners.Add(value);
        ReplaceGameDestroyedListener(listeners);
    }

    /// <summary>
    /// Removes one entry per call. Three registrations of the same listener need three calls before
    /// the list empties.
    /// </summary>
    public void RemoveGameDestroyedListener(IGameDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameDestroyedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameDestroyedListener();
        } else {
            ReplaceGameDestroyedListener(listeners);
        }
    }

    /// <summary>
    /// Data-free shared instance for the GridElement flag.
    /// </summary>
    static readonly GridElementComponent gridElementComponent = new GridElementComponent();

    /// <summary>
    /// Presence only. The grid layer lives separately in GridState.
    /// </summary>
    public bool isGridElement {
        get { return HasComponent(GameComponentsLookup.GridElement); }
        set {
            if (value != isGridElement) {
                var index = GameComponentsLookup.GridElement;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : gridElementComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the grid state, whose only field is layer.
    /// </summary>
    public GridStateComponent gridState { get { return (GridStateComponent)GetComponent(GameComponentsLookup.GridState); } }
    public bool hasGridState { get { return HasComponent(GameComponentsLookup.GridState); } }

    /// <summary>
    /// Stores the int layer without a range check.
    /// </summary>
    public void AddGridState(int newLayer) {
        var index = GameComponentsLookup.GridState;
        var component = (GridStateComponent)CreateComponent(index, typeof(GridStateComponent));
        component.layer = newLayer;
        AddComponent(index, component);
    }

    public void ReplaceGridState(int newLayer) {
        var index = GameComponentsLookup.GridState;
        var component = (GridStateComponent)CreateComponent(index, typeof(GridStateComponent));
        component.layer = newLayer;
        ReplaceComponent(index, component);
    }

    public void RemoveGridState() {
        RemoveComponent(GameComponentsLookup.GridState);
    }

    /// <summary>
    /// Returns the heal amount. It lives in a slot separate from Health, so setting one leaves the
    /// other alone.
    /// </summary>
    public HealAmountComponent healAmount { get { return (HealAmountComponent)GetComponent(GameComponentsLookup.HealAmount); } }
    public bool hasHealAmount { get { return HasComponent(GameComponentsLookup.HealAmount); } }

    /// <summary>
    /// Zero or negative amounts are stored as given.
    /// </summary>
    public void AddHealAmount(int newValue) {
        var index = GameComponentsLookup.HealAmount;
        var component = (HealAmountComponent)CreateComponent(index, typeof(HealAmountComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHealAmount(int newValue) {
        var index = GameComponentsLookup.HealAmount;
        var component = (HealAmountComponent)CreateComponent(index, typeof(HealAmountComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHealAmount() {
        RemoveComponent(GameComponentsLookup.HealAmount);
    }

    /// <summary>
    /// Returns the health component holding a single int.
    /// </summary>
    public HealthComponent health { get { return (HealthComponent)GetComponent(GameComponentsLookup.Health); } }
    public bool hasHealth { get { return HasComponent(GameComponentsLookup.Health); } }

    /// <summary>
    /// Throws if health is already present, so initial setup must use Add exactly once, or use
    /// Replace.
    /// </summary>
    public void AddHealth(int newValue) {
        var index = GameComponentsLookup.Health;
        var component = (HealthComponent)CreateComponent(index, typeof(HealthComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// No clamping at zero or at a maximum. For example, ReplaceHealth(health.value - 25) with a
    /// current value of 20 stores -5.
    /// </summary>
    public void ReplaceHealth(int newValue) {
        var index = GameComponentsLookup.Health;
        var component = (HealthComponent)CreateComponent(index, typeof(HealthComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Afterwards both the health getter and any read of health.value throw until the component is
    /// added again.
    /// </summary>
    public void RemoveHealth() {
        RemoveComponent(GameComponentsLookup.Health);
    }

    /// <summary>
    /// Returns the list component for IHealthListener registrations, which is a separate slot from
    /// Health itself.
    /// </summary>
    public HealthListenerComponent healthListener { get { return (HealthListenerComponent)GetComponent(GameComponentsLookup.HealthListener); } }
    public bool hasHealthListener { get { return HasComponent(GameComponentsLookup.HealthListener); } }

    public void AddHealthListener(System.Collections.Generic.List<IHealthListener> newValue) {
        var index = GameComponentsLookup.HealthListener;
        var component = (HealthListenerComponent)CreateComponent(index, typeof(HealthListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHealthListener(System.Collections.Generic.List<IHealthListener> newValue) {
        var index = GameComponentsLookup.HealthListener;
        var component = (HealthListenerComponent)CreateComponent(index, typeof(HealthListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHealthListener() {
        RemoveComponent(GameComponentsLookup.HealthListener);
    }

    /// <summary>
    /// Registering creates the component on first use via Replace, so callers do not need to check
    /// hasHealthListener first.
    /// </summary>
    public void AddHealthListener(IHealthListener value) {
        var listeners = hasHealthListener
            ? healthListener.value
            : new System.Collections.Generic.List<IHealthListener>();
        listeners.Add(value);
        ReplaceHealthListener(listeners);
    }

    /// <summary>
    /// Calling this after the list component has been removed throws, because the getter finds an
    /// empty slot.
    /// </summary>
    public void RemoveHealthListener(IHealthListener value, bool removeComponentWhenEmpty = true) {
        var listeners = healthListener.value;
        // Returns false and changes nothing when the listener was not registered. The branch below
        // still runs.
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveHealthListener();
        } else {
            ReplaceHealthListener(listeners);
        }
    }

    /// <summary>
    /// Data-free shared instance for the HideMonsterTracker flag.
    /// </summary>
    static readonly HideMonsterTrackerComponent hideMonsterTrackerComponent = new HideMonsterTrackerComponent();

    /// <summary>
    /// Toggles presence of the HideMonsterTracker component; no other state changes.
    /// </summary>
    public bool isHideMonsterTracker {
        get { return HasComponent(GameComponentsLookup.HideMonsterTracker); }
        set {
            if (value != isHideMonsterTracker) {
                var index = GameComponentsLookup.HideMonsterTracker;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : hideMonsterTrackerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Data-free shared instance for the Hit flag.
    /// </summary>
    static readonly HitComponent hitComponent = new HitComponent();

    /// <summary>
    /// Independent of HitStop. Setting the flag does not add a frame count, and adding HitStop does
    /// not set it.
    /// </summary>
    public bool isHit {
        get { return HasComponent(GameComponentsLookup.Hit); }
        set {
            if (value != isHit) {
                var index = GameComponentsLookup.Hit;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : hitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the hit-stop component, whose field is remainingFrames.
    /// </summary>
    public HitStopComponent hitStop { get { return (HitStopComponent)GetComponent(GameComponentsLookup.HitStop); } }
    public bool hasHitStop { get { return HasComponent(GameComponentsLookup.HitStop); } }

    /// <summary>
    /// Stores the int as given. Zero or a negative count is accepted.
    /// </summary>
    public void AddHitStop(int newRemainingFrames) {
        var index = GameComponentsLookup.HitStop;
        var component = (HitStopComponent)CreateComponent(index, typeof(HitStopComponent));
        component.remainingFrames = newRemainingFrames;
        AddComponent(index, component);
    }

    /// <summary>
    /// This class never decrements the count. Each step, for example 4 to 3, needs an explicit
    /// ReplaceHitStop(hitStop.remainingFrames - 1).
    /// </summary>
    public void ReplaceHitStop(int newRemainingFrames) {
        var index = GameComponentsLookup.HitStop;
        var component = (HitStopComponent)CreateComponent(index, typeof(HitStopComponent));
        component.remainingFrames = newRemainingFrames;
        ReplaceComponent(index, component);
    }

    public void RemoveHitStop() {
        RemoveComponent(GameComponentsLookup.HitStop);
    }

    /// <summary>
    /// Data-free shared instance for the InCombatMode flag.
    /// </summary>
    static readonly InCombatModeComponent inCombatModeComponent = new InCombatModeComponent();

    /// <summary>
    /// Only component presence is tracked. The separate listener slots below are not touched by
    /// this setter.
    /// </summary>
    public bool isInCombatMode {
        get { return HasComponent(GameComponentsLookup.InCombatMode); }
        set {
            if (value != isInCombatMode) {
                var index = GameComponentsLookup.InCombatMode;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : inCombatModeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the list component for IInCombatModeListener registrations.
    /// </summary>
    public InCombatModeListenerComponent inCombatModeListener { get { return (InCombatModeListenerComponent)GetComponent(GameComponentsLookup.InCombatModeListener); } }
    public bool hasInCombatModeListener { get { return HasComponent(GameComponentsLookup.InCombatModeListener); } }

    public void AddInCombatModeListener(System.Collections.Generic.List<IInCombatModeListener> newValue) {
        var index = GameComponentsLookup.InCombatModeListener;
        var component = (InCombatModeListenerComponent)CreateComponent(index, typeof(InCombatModeListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInCombatModeListener(System.Collections.Generic.List<IInCombatModeListener> newValue) {
        var index = GameComponentsLookup.InCombatModeListener;
        var component = (InCombatModeListenerComponent)CreateComponent(index, typeof(InCombatModeListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInCombatModeListener() {
        RemoveComponent(GameComponentsLookup.InCombatModeListener);
    }

    /// <summary>
    /// Appends one IInCombatModeListener and reinstates the list through Replace.
    /// </summary>
    public void AddInCombatModeListener(IInCombatModeListener value) {
        var listeners = hasInCombatModeListener
            ? inCombatModeListener.value
            : new System.Collections.Generic.List<IInCombatModeListener>();
        listeners.Add(value);
        ReplaceInCombatModeListener(listeners);
    }

    /// <summary>
    /// The component must exist, because there is no has-check before the getter.
    /// </summary>
    public void RemoveInCombatModeListener(IInCombatModeListener value, bool removeComponentWhenEmpty = true) {
        var listeners = inCombatModeListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveInCombatModeListener();
        } else {
            ReplaceInCombatModeListener(listeners);
        }
    }

    /// <summary>
    /// Returns the list component for IInCombatModeRemovedListener, a slot separate from
    /// InCombatModeListener, so registering on one never registers on the other.
    /// </summary>
    public InCombatModeRemovedListenerComponent inCombatModeRemovedListener { get { return (InCombatModeRemovedListenerComponent)GetComponent(GameComponentsLookup.InCombatModeRemovedListener); } }
    public bool hasInCombatModeRemovedListener { get { return HasComponent(GameComponentsLookup.InCombatModeRemovedListener); } }

    public void AddInCombatModeRemovedListener(System.Collections.Generic.List<IInCombatModeRemovedListener> newValue) {
        var index = GameComponentsLookup.InCombatModeRemovedListener;
        var component = (InCombatModeRemovedListenerComponent)CreateComponent(index, typeof(InCombatModeRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInCombatModeRemovedListener(System.Collections.Generic.List<IInCombatModeRemovedListener> newValue) {
        var index = GameComponentsLookup.InCombatModeRemovedListener;
        var component = (InCombatModeRemovedListenerComponent)CreateComponent(index, typeof(InCombatModeRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInCombatModeRemovedListener() {
        RemoveComponent(GameComponentsLookup.InCombatModeRemovedListener);
    }

    /// <summary>
    /// Adds to the removed-listener list only; the added-listener list is left as it was.
    /// </summary>
    public void AddInCombatModeRemovedListener(IInCombatModeRemovedListener value) {
        var listeners = hasInCombatModeRemovedListener
            ? inCombatModeRemovedListener.value
            : new System.Collections.Generic.List<IInCombatModeRemovedListener>();
        listeners.Add(value);
        ReplaceInCombatModeRemovedListener(listeners);
    }

    /// <summary>
    /// Emptying this list removes only this component by default; the InCombatModeListener
    /// component is unaffected.
    /// </summary>
    public void RemoveInCombatModeRemovedListener(IInCombatModeRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = inCombatModeRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveInCombatModeRemovedListener();
        } else {
            ReplaceInCombatModeRemovedListener(listeners);
        }
    }

    /// <summary>
    /// Returns the interact command, whose only field is lifetime.
    /// </summary>
    public InteractCommandComponent interactCommand { get { return (InteractCommandComponent)GetComponent(GameComponentsLookup.InteractCommand); } }
    public bool hasInteractCommand { get { return HasComponent(GameComponentsLookup.InteractCommand); } }

    /// <summary>
    /// The lifetime is stored as given; nothing in this class expires the command.
    /// </summary>
    public void AddInteractCommand(float newLifetime) {
        var index = GameComponentsLookup.InteractCommand;
        var component = (InteractCommandComponent)CreateComponent(index, typeof(InteractCommandComponent));
        component.lifetime = newLifetime;
        AddComponent(index, component);
    }

    public void ReplaceInteractCommand(float newLifetime) {
        var index = GameComponentsLookup.InteractCommand;
        var component = (InteractCommandComponent)CreateComponent(index, typeof(InteractCommandComponent));
        component.lifetime = newLifetime;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractCommand() {
        RemoveComponent(GameComponentsLookup.InteractCommand);
    }

    /// <summary>
    /// Data-free shared instance for the Killed flag.
    /// </summary>
    static readonly KilledComponent killedComponent = new KilledComponent();

    /// <summary>
    /// Setting true adds the flag only. It does not change health and does not destroy the entity.
    /// </summary>
    public bool isKilled {
        get { return HasComponent(GameComponentsLookup.Killed); }
        set {
            if (value != isKilled) {
                var index = GameComponentsLookup.Killed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : killedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the list component for IKilledListener registrations.
    /// </summary>
    public KilledListenerComponent killedListener { get { return (KilledListenerComponent)GetComponent(GameComponentsLookup.KilledListener); } }
    public bool hasKilledListener { get { return HasComponent(GameComponentsLookup.KilledListener); } }

    public void AddKilledListener(System.Collections.Generic.List<IKilledListener> newValue) {
        var index = GameComponentsLookup.KilledListener;
        var component = (KilledListenerComponent)CreateComponent(index, typeof(KilledListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceKilledListener(System.Collections.Generic.List<IKilledListener> newValue) {
        var index = GameComponentsLookup.KilledListener;
        var component = (KilledListenerComponent)CreateComponent(index, typeof(KilledListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveKilledListener() {
        RemoveComponent(GameComponentsLookup.KilledListener);
    }

    /// <summary>
    /// The first registration creates a new list; while the component stays in place, later calls
    /// reuse that same list.
    /// </summary>
    public void AddKilledListener(IKilledListener value) {
        var listeners = hasKilledListener
            ? killedListener.value
            : new System.Collections.Generic.List<IKilledListener>();
        listeners.Add(value);
        ReplaceKilledListener(listeners);
    }

    /// <summary>
    /// After the default removal of an empty list, a later add starts a new list. Code still
    /// holding the earlier list will not see entries added afterwards.
    /// </summary>
    public void RemoveKilledListener(IKilledListener value, bool removeComponentWhenEmpty = true) {
        var listeners = killedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveKilledListener();
        } else {
            ReplaceKilledListener(listeners);
        }
    }

    /// <summary>
    /// Returns the knockback component: direction, distance, duration and lifetime.
    /// </summary>
    public KnockbackComponent knockback { get { return (KnockbackComponent)GetComponent(GameComponentsLookup.Knockback); } }
    public bool hasKnockback { get { return HasComponent(GameComponentsLookup.Knockback); } }

    /// <summary>
    /// All four values are stored as passed, without normalizing direction or checking that
    /// duration and lifetime agree.
    /// </summary>
    public void AddKnockback(Vector2 newDirection, float newDistance, float newDuration, float newLifetime) {
        var index = GameComponentsLookup.Knockback;
        var component = (KnockbackComponent)CreateComponent(index, typeof(KnockbackComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.duration = newDuration;
        component.lifetime = newLifetime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Three of the four parameters are floats, so swapping distance, duration and lifetime still
    /// compiles; keep the argument order as declared.
    /// </summary>
    public void ReplaceKnockback(Vector2 newDirection, float newDistance, float newDuration, float newLifetime) {
        var index = GameComponentsLookup.Knockback;
        var component = (KnockbackComponent)CreateComponent(index, typeof(KnockbackComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.duration = newDuration;
        component.lifetime = newLifetime;
        ReplaceComponent(index, component);
    }

    public void RemoveKnockback() {
        RemoveComponent(GameComponentsLookup.Knockback);
    }

    /// <summary>
    /// Returns the last-spell-used component, which refers to an entity from the combat context.
    /// </summary>
    public LastSpellUsedComponent lastSpellUsed { get { return (LastSpellUsedComponent)GetComponent(GameComponentsLookup.LastSpellUsed); } }
    public bool hasLastSpellUsed { get { return HasComponent(GameComponentsLookup.LastSpellUsed); } }

    /// <summary>
    /// Stores the CombatEntity reference as given. Nothing here checks that it is still alive.
    /// </summary>
    public void AddLastSpellUsed(CombatEntity newSpellEntity) {
        var index = GameComponentsLookup.LastSpellUsed;
        var component = (LastSpellUsedComponent)CreateComponent(index, typeof(LastSpellUsedComponent));
        component.spellEntity = newSpellEntity;
        AddComponent(index, component);
    }

    public void ReplaceLastSpellUsed(CombatEntity newSpellEntity) {
        var index = GameComponentsLookup.LastSpellUsed;
        var component = (LastSpellUsedComponent)CreateComponent(index, typeof(LastSpellUsedComponent));
        component.spellEntity = newSpellEntity;
        ReplaceComponent(index, component);
    }

    public void RemoveLastSpellUsed() {
        RemoveComponent(GameComponentsLookup.LastSpellUsed);
    }

    /// <summary>
    /// Returns the list component for ILastSpellUsedListener registrations.
    /// </summary>
    public LastSpellUsedListenerComponent lastSpellUsedListener { get { return (LastSpellUsedListenerComponent)GetComponent(GameComponentsLookup.LastSpellUsedListener); } }
    public bool hasLastSpellUsedListener { get { return HasComponent(GameComponentsLookup.LastSpellUsedListener); } }

    public void AddLastSpellUsedListener(System.Collections.Generic.List<ILastSpellUsedListener> newValue) {
        var index = GameComponentsLookup.LastSpellUsedListener;
        var component = (LastSpellUsedListenerComponent)CreateComponent(index, typeof(LastSpellUsedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLastSpellUsedListener(System.Collections.Generic.List<ILastSpellUsedListener> newValue) {
        var index = GameComponentsLookup.LastSpellUsedListener;
        var component = (LastSpellUsedListenerComponent)CreateComponent(index, typeof(LastSpellUsedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLastSpellUsedListener() {
        RemoveComponent(GameComponentsLookup.LastSpellUsedListener);
    }

    /// <summary>
    /// Adds one listener and raises a replaced event on this listener slot, not on LastSpellUsed.
    /// </summary>
    public void AddLastSpellUsedListener(ILastSpellUsedListener value) {
        var listeners = hasLastSpellUsedListener
            ? lastSpellUsedListener.value
            : new System.Collections.Generic.List<ILastSpellUsedListener>();
        listeners.Add(value);
        ReplaceLastSpellUsedListener(listeners);
    }

    /// <summary>
    /// A listener that was never added still triggers a Replace, or a removal if the list is empty,
    /// so the call is not a pure no-op.
    /// </summary>
    public void RemoveLastSpellUsedListener(ILastSpellUsedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = lastSpellUsedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveLastSpellUsedListener();
        } else {
            ReplaceLastSpellUsedListener(listeners);
        }
    }

    /// <summary>
    /// Returns the mana amount, a slot separate from Mana itself.
    /// </summary>
    public ManaAmountComponent manaAmount { get { return (ManaAmountComponent)GetComponent(GameComponentsLookup.ManaAmount); } }
    public bool hasManaAmount { get { return HasComponent(GameComponentsLookup.ManaAmount); } }

    /// <summary>
    /// The int is stored without validation.
    /// </summary>
    public void AddManaAmount(int newValue) {
        var index = GameComponentsLookup.ManaAmount;
        var component = (ManaAmountComponent)CreateComponent(index, typeof(ManaAmountComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceManaAmount(int newValue) {
        var index = GameComponentsLookup.ManaAmount;
        var component = (ManaAmountComponent)CreateComponent(index, typeof(ManaAmountComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveManaAmount() {
        RemoveComponent(GameComponentsLookup.ManaAmount);
    }

    /// <summary>
    /// Returns the mana component holding a single int.
    /// </summary>
    public ManaComponent mana { get { return (ManaComponent)GetComponent(GameComponentsLookup.Mana); } }
    public bool hasMana { get { return HasComponent(GameComponentsLookup.Mana); } }

    /// <summary>
    /// Throws if mana already exists. Use ReplaceMana for updates.
    /// </summary>
    public void AddMana(int newValue) {
        var index = GameComponentsLookup.Mana;
        var component = (ManaComponent)CreateComponent(index, typeof(ManaComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// No clamping. For example, spending 30 from 20 via ReplaceMana(mana.value - 30) stores -10.
    /// </summary>
    public void ReplaceMana(int newValue) {
        var index = GameComponentsLookup.Mana;
        var component = (ManaComponent)CreateComponent(index, typeof(ManaComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMana() {
        RemoveComponent(GameComponentsLookup.Mana);
    }

    /// <summary>
    /// Returns the list component for IManaListener registrations.
    /// </summary>
    public ManaListenerComponent manaListener { get { return (ManaListenerComponent)GetComponent(GameComponentsLookup.ManaListener); } }
    public bool hasManaListener { get { return HasComponent(GameComponentsLookup.ManaListener); } }

    public void AddManaListener(System.Collections.Generic.List<IManaListener> newValue) {
        var index = GameComponentsLookup.ManaListener;
        var component = (ManaListenerComponent)CreateComponent(index, typeof(ManaListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceManaListener(System.Collections.Generic.List<IManaListener> newValue) {
        var index = GameComponentsLookup.ManaListener;
        var component = (ManaListenerComponent)CreateComponent(index, typeof(ManaListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveManaListener() {
        RemoveComponent(GameComponentsLookup.ManaListener);
    }

    /// <summary>
    /// Appends the listener and reinstates the list. Duplicates end up as repeated entries.
    /// </summary>
    public void AddManaListener(IManaListener value) {
        var listeners = hasManaListener
            ? manaListener.value
            : new System.Collections.Generic.List<IManaListener>();
        listeners.Add(value);
        ReplaceManaListener(listeners);
    }

    /// <summary>
    /// Requires the component to be present; reading manaListener on an empty slot throws.
    /// </summary>
    public void RemoveManaListener(IManaListener value, bool removeComponentWhenEmpty = true) {
        var listeners = manaListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveManaListener();
        } else {
            ReplaceManaListener(listeners);
        }
    }

    /// <summary>
    /// Data-free shared instance for the Monster flag.
    /// </summary>
    static readonly MonsterComponent monsterComponent = new MonsterComponent();

    /// <summary>
    /// Toggles presence only. Because the shared instance carries no state, all monster entities
    /// can point at the same object.
    /// </summary>
    public bool isMonster {
        get { return HasComponent(GameComponentsLookup.Monster); }
        set {
            if (value != isMonster) {
                var index = GameComponentsLookup.Monster;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : monsterComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Data-free shared instance for the Movable flag.
    /// </summary>
    static readonly MovableComponent movableComponent = new MovableComponent();

    /// <summary>
    /// Independent of isMoving; both are plain presence flags in separate slots.
    /// </summary>
    public bool isMovable {
        get { return HasComponent(GameComponentsLookup.Movable); }
        set {
            if (value != isMovable) {
                var index = GameComponentsLookup.Movable;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : movableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the move acceleration, a single float.
    /// </summary>
    public MoveAccelerationComponent moveAcceleration { get { return (MoveAccelerationComponent)GetComponent(GameComponentsLookup.MoveAcceleration); } }
    public bool hasMoveAcceleration { get { return HasComponent(GameComponentsLookup.MoveAcceleration); } }

    /// <summary>
    /// Stored without a range check.
    /// </summary>
    public void AddMoveAcceleration(float newValue) {
        var index = GameComponentsLookup.MoveAcceleration;
        var component = (MoveAccelerationComponent)CreateComponent(index, typeof(MoveAccelerationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMoveAcceleration(float newValue) {
        var index = GameComponentsLookup.MoveAcceleration;
        var component = (MoveAccelerationComponent)CreateComponent(index, typeof(MoveAccelerationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMoveAcceleration() {
        RemoveComponent(GameComponentsLookup.MoveAcceleration);
    }

    /// <summary>
    /// Returns the move direction vector.
    /// </summary>
    public MoveDirectionComponent moveDirection { get { return (MoveDirectionComponent)GetComponent(GameComponentsLookup.MoveDirection); } }
    public bool hasMoveDirection { get { return HasComponent(GameComponentsLookup.MoveDirection); } }

    /// <summary>
    /// Stored as given. A vector of (0.5, 0) stays at magnitude 0.5, because nothing normalizes it
    /// here.
    /// </summary>
    public void AddMoveDirection(Vector2 newValue) {
        var index = GameComponentsLookup.MoveDirection;
        var component = (MoveDirectionComponent)CreateComponent(index, typeof(MoveDirectionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing the direction does not set isMoving. The flag and the vector are separate slots.
    /// </summary>
    public void ReplaceMoveDirection(Vector2 newValue) {
        var index = GameComponentsLookup.MoveDirection;
        var component = (MoveDirectionComponent)CreateComponent(index, typeof(MoveDirectionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMoveDirection() {
        RemoveComponent(GameComponentsLookup.MoveDirection);
    }

    /// <summary>
    /// Returns the base move speed. The getter does not apply MoveSpeedMultiplier.
    /// </summary>
    public MoveSpeedComponent moveSpeed { get { return (MoveSpeedComponent)GetComponent(GameComponentsLookup.MoveSpeed); } }
    public bool hasMoveSpeed { get { return HasComponent(GameComponentsLookup.MoveSpeed); } }

    /// <summary>
    /// The float is stored exactly as passed.
    /// </summary>
    public void AddMoveSpeed(float newValue) {
        var index = GameComponentsLookup.MoveSpeed;
        var component = (MoveSpeedComponent)CreateComponent(index, typeof(MoveSpeedComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMoveSpeed(float newValue) {
        var index = GameComponentsLookup.MoveSpeed;
        var component = (MoveSpeedComponent)CreateComponent(index, typeof(MoveSpeedComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMoveSpeed() {
        RemoveComponent(GameComponentsLookup.MoveSpeed);
    }

    /// <summary>
    /// Returns the multiplier, kept in its own slot. No combined speed is computed in this class.
    /// </summary>
    public MoveSpeedMultiplierComponent moveSpeedMultiplier { get { return (MoveSpeedMultiplierComponent)GetComponent(GameComponentsLookup.MoveSpeedMultiplier); } }
    public bool hasMoveSpeedMultiplier { get { return HasComponent(GameComponentsLookup.MoveSpeedMultiplier); } }

    /// <summary>
    /// Stored as given. A zero multiplier is not rejected.
    /// </summary>
    public void AddMoveSpeedMultiplier(float newValue) {
        var index = GameComponentsLookup.MoveSpeedMultiplier;
        var component = (MoveSpeedMultiplierComponent)CreateComponent(index, typeof(MoveSpeedMultiplierComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMoveSpeedMultiplier(float newValue) {
        var index = GameComponentsLookup.MoveSpeedMultiplier;
        var component = (MoveSpeedMultiplierComponent)CreateComponent(index, typeof(MoveSpeedMultiplierComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMoveSpeedMultiplier() {
        RemoveComponent(GameComponentsLookup.MoveSpeedMultiplier);
    }

    /// <summary>
    /// Data-free shared instance for the Moving flag.
    /// </summary>
    static readonly MovingComponent movingComponent = new MovingComponent();

    /// <summary>
    /// Setting the flag changes nothing about MoveDirection or MoveSpeed.
    /// </summary>
    public bool isMoving {
        get { return HasComponent(GameComponentsLookup.Moving); }
        set {
            if (value != isMoving) {
                var index = GameComponentsLookup.Moving;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : movingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Data-free shared instance for the NPC flag.
    /// </summary>
    static readonly NPCComponent nPCComponent = new NPCComponent();

    /// <summary>
    /// Toggles presence of the NPC component only.
    /// </summary>
    public bool isNPC {
        get { return HasComponent(GameComponentsLookup.NPC); }
        set {
            if (value != isNPC) {
                var index = GameComponentsLookup.NPC;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : nPCComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Data-free shared instance for the Optional flag.
    /// </summary>
    static readonly OptionalComponent optionalComponent = new OptionalComponent();

    /// <summary>
    /// Presence-only flag; reading it never throws, unlike the data getters.
    /// </summary>
    public bool isOptional {
        get { return HasComponent(GameComponentsLookup.Optional); }
        set {
            if (value != isOptional) {
                var index = GameComponentsLookup.Optional;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : optionalComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the owner component, which refers to another GameEntity.
    /// </summary>
    public OwnerComponent owner { get { return (OwnerComponent)GetComponent(GameComponentsLookup.Owner); } }
    public bool hasOwner { get { return HasComponent(GameComponentsLookup.Owner); } }

    /// <summary>
    /// The owning entity is stored as given. Self-references and null are not rejected.
    /// </summary>
    public void AddOwner(GameEntity newValue) {
        var index = GameComponentsLookup.Owner;
        var component = (OwnerComponent)CreateComponent(index, typeof(OwnerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceOwner(GameEntity newValue) {
        var index = GameComponentsLookup.Owner;
        var component = (OwnerComponent)CreateComponent(index, typeof(OwnerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Removing the owner does not touch the owning entity; only this reference disappears.
    /// </summary>
    public void RemoveOwner() {
        RemoveComponent(GameComponentsLookup.Owner);
    }

    /// <summary>
    /// Returns the passive stats component: eight IntStat fields.
    /// </summary>
    public PassiveStatsComponent passiveStats { get { return (PassiveStatsComponent)GetComponent(GameComponentsLookup.PassiveStats); } }
    public bool hasPassiveStats { get { return HasComponent(GameComponentsLookup.PassiveStats); } }

    /// <summary>
    /// All eight parameters share one type, so swapping two arguments still compiles. Keep them in
    /// the declared order, from healpawBuff through spellCostReduction.
    /// </summary>
    public void AddPassiveStats(IntStat newHealpawBuff, IntStat newCritChance, IntStat newManaRegen, IntStat newLifeSteal, IntStat newExpIncrease, IntStat newGoldIncrease, IntStat newGoldSteal, IntStat newSpellCostReduction) {
        var index = GameComponentsLookup.PassiveStats;
        var component = (PassiveStatsComponent)CreateComponent(index, typeof(PassiveStatsComponent));
        component.healpawBuff = newHealpawBuff;
        component.critChance = newCritChance;
        component.manaRegen = newManaRegen;
        component.lifeSteal = newLifeSteal;
        component.expIncrease = newExpIncrease;
        component.goldIncrease = newGoldIncrease;
        component.goldSteal = newGoldSteal;
        component.spellCostReduction = newSpellCostReduction;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing one stat needs all eight arguments. Pass the current passiveStats fields for the
    /// ones left unchanged.
    /// </summary>
    public void ReplacePassiveStats(IntStat newHealpawBuff, IntStat newCritChance, IntStat newManaRegen, IntStat newLifeSteal, IntStat newExpIncrease, IntStat newGoldIncrease, IntStat newGoldSteal, IntStat newSpellCostReduction) {
        var index = GameComponentsLookup.PassiveStats;
        var component = (PassiveStatsComponent)CreateComponent(index, typeof(PassiveStatsComponent));
        component.healpawBuff = newHealpawBuff;
        component.critChance = newCritChance;
        component.manaRegen = newManaRegen;
        component.lifeSteal = newLifeSteal;
        component.expIncrease = newExpIncrease;
        component.goldIncrease = newGoldIncrease;
        component.goldSteal = newGoldSteal;
        component.spellCostReduction = newSpellCostReduction;
        ReplaceComponent(index, component);
    }

    public void RemovePassiveStats() {
        RemoveComponent(GameComponentsLookup.PassiveStats);
    }

    /// <summary>
    /// Returns the component wrapping the PlayerCharacter reference.
    /// </summary>
    public PlayerCharacterComponent playerCharacter { get { return (PlayerCharacterComponent)GetComponent(GameComponentsLookup.PlayerCharacter); } }
    public bool hasPlayerCharacter { get { return HasComponent(GameComponentsLookup.PlayerCharacter); } }

    /// <summary>
    /// Stored as given, without a null check.
    /// </summary>
    public void AddPlayerCharacter(PlayerCharacter newValue) {
        var index = GameComponentsLookup.PlayerCharacter;
        var component = (PlayerCharacterComponent)CreateComponent(index, typeof(PlayerCharacterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerCharacter(PlayerCharacter newValue) {
        var index = GameComponentsLookup.PlayerCharacter;
        var component = (PlayerCharacterComponent)CreateComponent(index, typeof(PlayerCharacterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerCharacter() {
        RemoveComponent(GameComponentsLookup.PlayerCharacter);
    }

    /// <summary>
    /// Data-free shared instance for the PlayerControlled flag.
    /// </summary>
    static readonly PlayerControlledComponent playerControlledComponent = new PlayerControlledComponent();

    /// <summary>
    /// Independent of isAIPlayer; nothing here keeps the two exclusive.
    /// </summary>
    public bool isPlayerControlled {
        get { return HasComponent(GameComponentsLookup.PlayerControlled); }
        set {
            if (value != isPlayerControlled) {
                var index = GameComponentsLookup.PlayerControlled;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : playerControlledComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the player id component holding a single int.
    /// </summary>
    public PlayerIdComponent playerId { get { return (PlayerIdComponent)GetComponent(GameComponentsLookup.PlayerId); } }
    public bool hasPlayerId { get { return HasComponent(GameComponentsLookup.PlayerId); } }

    /// <summary>
    /// Any int is accepted; no range is enforced.
    /// </summary>
    public void AddPlayerId(int newValue) {
        var index = GameComponentsLookup.PlayerId;
        var component = (PlayerIdComponent)CreateComponent(index, typeof(PlayerIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps in a new instance and raises the replaced event, even when the id is unchanged.
    /// </summary>
    public void ReplacePlayerId(int newValue) {
        var index = GameComponentsLookup.PlayerId;
        var component = (PlayerIdComponent)CreateComponent(index, typeof(PlayerIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerId() {
        RemoveComponent(GameComponentsLookup.PlayerId);
    }

    /// <summary>
    /// Returns the list component for IPlayerIdListener registrations.
    /// </summary>
    public PlayerIdListenerComponent playerIdListener { get { return (PlayerIdListenerComponent)GetComponent(GameComponentsLookup.PlayerIdListener); } }
    public bool hasPlayerIdListener { get { return HasComponent(GameComponentsLookup.PlayerIdListener); } }

    public void AddPlayerIdListener(System.Collections.Generic.List<IPlayerIdListener> newValue) {
        var index = GameComponentsLookup.PlayerIdListener;
        var component = (PlayerIdListenerComponent)CreateComponent(index, typeof(PlayerIdListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerIdListener(System.Collections.Generic.List<IPlayerIdListener> newValue) {
        var index = GameComponentsLookup.PlayerIdListener;
        var component = (PlayerIdListenerComponent)CreateComponent(index, typeof(PlayerIdListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerIdListener() {
        RemoveComponent(GameComponentsLookup.PlayerIdListener);
    }

    /// <summary>
    /// First use creates both the list and the component through Replace.
    /// </summary>
    public void AddPlayerIdListener(IPlayerIdListener value) {
        var listeners = hasPlayerIdListener
            ? playerIdListener.value
            : new System.Collections.Generic.List<IPlayerIdListener>();
        listeners.Add(value);
        ReplacePlayerIdListener(listeners);
    }

    /// <summary>
    /// Throws through the getter if the component is missing.
    /// </summary>
    public void RemovePlayerIdListener(IPlayerIdListener value, bool removeComponentWhenEmpty = true) {
        var listeners = playerIdListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePlayerIdListener();
        } else {
            ReplacePlayerIdListener(listeners);
        }
    }

    /// <summary>
    /// Returns the list component for IPlayerIdRemovedListener, a slot separate from
    /// PlayerIdListener.
    /// </summary>
    public PlayerIdRemovedListenerComponent playerIdRemovedListener { get { return (PlayerIdRemovedListenerComponent)GetComponent(GameComponentsLookup.PlayerIdRemovedListener); } }
    public bool hasPlayerIdRemovedListener { get { return HasComponent(GameComponentsLookup.PlayerIdRemovedListener); } }

    public void AddPlayerIdRemovedListener(System.Collections.Generic.List<IPlayerIdRemovedListener> newValue) {
        var index = GameComponentsLookup.PlayerIdRemovedListener;
        var component = (PlayerIdRemovedListenerComponent)CreateComponent(index, typeof(PlayerIdRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerIdRemovedListener(System.Collections.Generic.List<IPlayerIdRemovedListener> newValue) {
        var index = GameComponentsLookup.PlayerIdRemovedListener;
        var component = (PlayerIdRemovedListenerComponent)CreateComponent(index, typeof(PlayerIdRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerIdRemovedListener() {
        RemoveComponent(GameComponentsLookup.PlayerIdRemovedListener);
    }

    /// <summary>
    /// Adds only to the removed-listener list.
    /// </summary>
    public void AddPlayerIdRemovedListener(IPlayerIdRemovedListener value) {
        var listeners = hasPlayerIdRemovedListener
            ? playerIdRemovedListener.value
            : new System.Collections.Generic.List<IPlayerIdRemovedListener>();
        listeners.Add(value);
        ReplacePlayerIdRemovedListener(listeners);
    }

    /// <summary>
    /// With the default argument, emptying this list removes only this slot.
    /// </summary>
    public void RemovePlayerIdRemovedListener(IPlayerIdRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = playerIdRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePlayerIdRemovedListener();
        } else {
            ReplacePlayerIdRemovedListener(listeners);
        }
    }

    /// <summary>
    /// Returns the position as a Vector3. Most other vector fields in this class are Vector2.
    /// </summary>
    public PositionComponent position { get { return (PositionComponent)GetComponent(GameComponentsLookup.Position); } }
    public bool hasPosition { get { return HasComponent(GameComponentsLookup.Position); } }

    /// <summary>
    /// The Vector3 struct is copied into the component, so later edits to the caller's variable do
    /// not affect it.
    /// </summary>
    public void AddPosition(Vector3 newValue) {
        var index = GameComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each movement step replaces the component and raises a replaced event. For example,
    /// ReplacePosition(position.value + Vector3.right) turns (2, 0, 0) into (3, 0, 0).
    /// </summary>
    public void ReplacePosition(Vector3 newValue) {
        var index = GameComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(GameComponentsLookup.Position);
    }

    /// <summary>
    /// Shared instance for the Projectile flag. Its type is Projectile rather than a type named
    /// with Component, but it is used the same way as the other flag instances.
    /// </summary>
    static readonly Projectile projectile = new Projectile();

    /// <summary>
    /// Presence-only flag for the Projectile slot.
    /// </summary>
    public bool isProjectile {
        get { return HasComponent(GameComponentsLookup.Projectile); }
        set {
            if (value != isProjectile) {
                var index = GameComponentsLookup.Projectile;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Pops from the Projectile pool, or falls back to the shared Projectile
                    // instance when the pool is empty.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : projectile;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the projectile arming time, a single float.
    /// </summary>
    public ProjectileArmingTimeComponent projectileArmingTime { get { return (ProjectileArmingTimeComponent)GetComponent(GameComponentsLookup.ProjectileArmingTime); } }
    public bool hasProjectileArmingTime { get { return HasComponent(GameComponentsLookup.ProjectileArmingTime); } }

    /// <summary>
    /// The float is stored as given. This class performs no countdown.
    /// </summary>
    public void AddProjectileArmingTime(float newValue) {
        var index = GameComponentsLookup.ProjectileArmingTime;
        var component = (ProjectileArmingTimeComponent)CreateComponent(index, typeof(ProjectileArmingTimeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileArmingTime(float newValue) {
        var index = GameComponentsLookup.ProjectileArmingTime;
        var component = (ProjectileArmingTimeComponent)CreateComponent(index, typeof(ProjectileArmingTimeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileArmingTime() {
        RemoveComponent(GameComponentsLookup.ProjectileArmingTime);
    }

    /// <summary>
    /// Returns the component whose source field refers to another GameEntity.
    /// </summary>
    public ProjectileAttackComponent projectileAttack { get { return (ProjectileAttackComponent)GetComponent(GameComponentsLookup.ProjectileAttack); } }
    public bool hasProjectileAttack { get { return HasComponent(GameComponentsLookup.ProjectileAttack); } }

    /// <summary>
    /// The source entity is stored as given, with no liveness check.
    /// </summary>
    public void AddProjectileAttack(GameEntity newSource) {
        var index = GameComponentsLookup.ProjectileAttack;
        var component = (ProjectileAttackComponent)CreateComponent(index, typeof(ProjectileAttackComponent));
        component.source = newSource;
        AddComponent(index, component);
    }

    public void ReplaceProjectileAttack(GameEntity newSource) {
        var index = GameComponentsLookup.ProjectileAttack;
        var component = (ProjectileAttackComponent)CreateComponent(index, typeof(ProjectileAttackComponent));
        component.source = newSource;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileAttack() {
        RemoveComponent(GameComponentsLookup.ProjectileAttack);
    }

    /// <summary>
    /// Returns the component wrapping a ProjectileCommand value.
    /// </summary>
    public ProjectileCommandComponent projectileCommand { get { return (ProjectileCommandComponent)GetComponent(GameComponentsLookup.ProjectileCommand); } }
    public bool hasProjectileCommand { get { return HasComponent(GameComponentsLookup.ProjectileCommand); } }

    /// <summary>
    /// Stored as given; nothing here interprets the command.
    /// </summary>
    public void AddProjectileCommand(ProjectileCommand newValue) {
        var index = GameComponentsLookup.ProjectileCommand;
        var component = (ProjectileCommandComponent)CreateComponent(index, typeof(ProjectileCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileCommand(ProjectileCommand newValue) {
        var index = GameComponentsLookup.ProjectileCommand;
        var component = (ProjectileCommandComponent)CreateComponent(index, typeof(ProjectileCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileCommand() {
        RemoveComponent(GameComponentsLookup.ProjectileCommand);
    }

    /// <summary>
    /// Returns the component wrapping ProjectileLaunchParams.
    /// </summary>
    public ProjectileLaunchParamsComponent projectileLaunchParams { get { return (ProjectileLaunchParamsComponent)GetComponent(GameComponentsLookup.ProjectileLaunchParams); } }
    public bool hasProjectileLaunchParams { get { return HasComponent(GameComponentsLookup.ProjectileLaunchParams); } }

    /// <summary>
    /// Stored as given, without validation.
    /// </summary>
    public void AddProjectileLaunchParams(ProjectileLaunchParams newValue) {
        var index = GameComponentsLookup.ProjectileLaunchParams;
        var component = (ProjectileLaunchParamsComponent)CreateComponent(index, typeof(ProjectileLaunchParamsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileLaunchParams(ProjectileLaunchParams newValue) {
        var index = GameComponentsLookup.ProjectileLaunchParams;
        var component = (ProjectileLaunchParamsComponent)CreateComponent(index, typeof(ProjectileLaunchParamsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileLaunchParams() {
        RemoveComponent(GameComponentsLookup.ProjectileLaunchParams);
    }

    /// <summary>
    /// Returns the motion phase: a driver type plus six floats.
    /// </summary>
    public ProjectileMotionPhaseComponent projectileMotionPhase { get { return (ProjectileMotionPhaseComponent)GetComponent(GameComponentsLookup.ProjectileMotionPhase); } }
    public bool hasProjectileMotionPhase { get { return HasComponent(GameComponentsLookup.ProjectileMotionPhase); } }

    /// <summary>
    /// Six float parameters in a row compile in any order, so keep the declared sequence:
    /// acceleration, accelerationRange, speed, speedRange, minSpeed, maxSpeed. No check that
    /// minSpeed does not exceed maxSpeed is made here.
    /// </summary>
    public void AddProjectileMotionPhase(MotionDriverType newDriverType, float newAcceleration, float newAccelerationRange, float newSpeed, float newSpeedRange, float newMinSpeed, float newMaxSpeed) {
        var index = GameComponentsLookup.ProjectileMotionPhase;
        var component = (ProjectileMotionPhaseComponent)CreateComponent(index, typeof(ProjectileMotionPhaseComponent));
        component.driverType = newDriverType;
        component.acceleration = newAcceleration;
        component.accelerationRange = newAccelerationRange;
        component.speed = newSpeed;
        component.speedRange = newSpeedRange;
        component.minSpeed = newMinSpeed;
        component.maxSpeed = newMaxSpeed;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing one value means passing the other six back from projectileMotionPhase.
    /// </summary>
    public void ReplaceProjectileMotionPhase(MotionDriverType newDriverType, float newAcceleration, float newAccelerationRange, float newSpeed, float newSpeedRange, float newMinSpeed, float newMaxSpeed) {
        var index = GameComponentsLookup.ProjectileMotionPhase;
        var component = (ProjectileMotionPhaseComponent)CreateComponent(index, typeof(ProjectileMotionPhaseComponent));
        component.driverType = newDriverType;
        component.acceleration = newAcceleration;
        component.accelerationRange = newAccelerationRange;
        component.speed = newSpeed;
        component.speedRange = newSpeedRange;
        component.minSpeed = newMinSpeed;
        component.maxSpeed = newMaxSpeed;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileMotionPhase() {
        RemoveComponent(GameComponentsLookup.ProjectileMotionPhase);
    }

    /// <summary>
    /// Returns the projectile state with ten fields, including four Vector3 positions.
    /// </summary>
    public ProjectileStateComponent projectileState { get { return (ProjectileStateComponent)GetComponent(GameComponentsLookup.ProjectileState); } }
    public bool hasProjectileState { get { return HasComponent(GameComponentsLookup.ProjectileState); } }

    /// <summary>
    /// Four Vector3 parameters sit side by side, so swapping launch, current and target positions
    /// or throwVector still compiles. For example, AddProjectileState(0, start, start, end, v, p0,
    /// p1, 0f, 0f, false) begins with distanceTravelled 0 and arrivedAtTarget false.
    /// </summary>
    public void AddProjectileState(int newCurrentMotionPhaseIndex, Vector3 newLaunchPosition, Vector3 newCurrentPosition, Vector3 newTargetPosition, Vector3 newThrowVector, MotionPhase newCurrentPhase, MotionPhase newNextPhase, float newDistanceTravelled, float newTimeAlive, bool newArrivedAtTarget) {
        var index = GameComponentsLookup.ProjectileState;
        var component = (ProjectileStateComponent)CreateComponent(index, typeof(ProjectileStateComponent));
        component.currentMotionPhaseIndex = newCurrentMotionPhaseIndex;
        component.launchPosition = newLaunchPosition;
        component.currentPosition = newCurrentPosition;
        component.targetPosition = newTargetPosition;
        component.throwVector = newThrowVector;
        component.currentPhase = newCurrentPhase;
        component.nextPhase = newNextPhase;
        component.distanceTravelled = newDistanceTravelled;
        component.timeAlive = newTimeAlive;
        component.arrivedAtTarget = newArrivedAtTarget;
        AddComponent(index, component);
    }

    /// <summary>
    /// Advancing state each step means passing all ten values, for example with distanceTravelled
    /// and timeAlive incremented and the other fields copied from projectileState.
    /// </summary>
    public void ReplaceProjectileState(int newCurrentMotionPhaseIndex, Vector3 newLaunchPosition, Vector3 newCurrentPosition, Vector3 newTargetPosition, Vector3 newThrowVector, MotionPhase newCurrentPhase, MotionPhase newNextPhase, float newDistanceTravelled, float newTimeAlive, bool newArrivedAtTarget) {
        var index = GameComponentsLookup.ProjectileState;
        var component = (ProjectileStateComponent)CreateComponent(index, typeof(ProjectileStateComponent));
        component.currentMotionPhaseIndex = newCurrentMotionPhaseIndex;
        component.launchPosition = newLaunchPosition;
        component.currentPosition = newCurrentPosition;
        component.targetPosition = newTargetPosition;
        component.throwVector = newThrowVector;
        component.currentPhase = newCurrentPhase;
        component.nextPhase = newNextPhase;
        component.distanceTravelled = newDistanceTravelled;
        component.timeAlive = newTimeAlive;
        component.arrivedAtTarget = newArrivedAtTarget;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileState() {
        RemoveComponent(GameComponentsLookup.ProjectileState);
    }

    /// <summary>
    /// Returns the projectile stats: damage values, a percentage mode and an element.
    /// </summary>
    public ProjectileStatsComponent projectileStats { get { return (ProjectileStatsComponent)GetComponent(GameComponentsLookup.ProjectileStats); } }
    public bool hasProjectileStats { get { return HasComponent(GameComponentsLookup.ProjectileStats); } }

    /// <summary>
    /// The two percentage floats are stored without scaling or range checks. usePercentageDamage is
    /// stored alongside them, and nothing here switches behavior on it.
    /// </summary>
    public void AddProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType) {
        var index = GameComponentsLookup.ProjectileStats;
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
    /// All six fields are written again on every replace.
    /// </summary>
    public void ReplaceProjectileStats(int newDamage, int newDamageBuff, bool newUsePercentageDamage, float newPercentageDamageToPlayer, float newPercentageDamageToEnemy, ElementalType newElementalType) {
        var index = GameComponentsLookup.ProjectileStats;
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
        RemoveComponent(GameComponentsLookup.ProjectileStats);
    }

    /// <summary>
    /// Returns the component referring to the target GameEntity.
    /// </summary>
    public ProjectileTargetEntityComponent projectileTargetEntity { get { return (ProjectileTargetEntityComponent)GetComponent(GameComponentsLookup.ProjectileTargetEntity); } }
    public bool hasProjectileTargetEntity { get { return HasComponent(GameComponentsLookup.ProjectileTargetEntity); } }

    /// <summary>
    /// The target is stored as given. Nothing checks that it still exists.
    /// </summary>
    public void AddProjectileTargetEntity(GameEntity newValue) {
        var index = GameComponentsLookup.ProjectileTargetEntity;
        var component = (ProjectileTargetEntityComponent)CreateComponent(index, typeof(ProjectileTargetEntityComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileTargetEntity(GameEntity newValue) {
        var index = GameComponentsLookup.ProjectileTargetEntity;
        var component = (ProjectileTargetEntityComponent)CreateComponent(index, typeof(ProjectileTargetEntityComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileTargetEntity() {
        RemoveComponent(GameComponentsLookup.ProjectileTargetEntity);
    }

    /// <summary>
    /// Returns the target position as a Vector3, held separately from the target entity slot.
    /// </summary>
    public ProjectileTargetPositionComponent projectileTargetPosition { get { return (ProjectileTargetPositionComponent)GetComponent(GameComponentsLookup.ProjectileTargetPosition); } }
    public bool hasProjectileTargetPosition { get { return HasComponent(GameComponentsLookup.ProjectileTargetPosition); } }

    /// <summary>
    /// Stored by value as a Vector3 copy.
    /// </summary>
    public void AddProjectileTargetPosition(Vector3 newValue) {
        var index = GameComponentsLookup.ProjectileTargetPosition;
        var component = (ProjectileTargetPositionComponent)CreateComponent(index, typeof(ProjectileTargetPositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileTargetPosition(Vector3 newValue) {
        var index = GameComponentsLookup.ProjectileTargetPosition;
        var component = (ProjectileTargetPositionComponent)CreateComponent(index, typeof(ProjectileTargetPositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileTargetPosition() {
        RemoveComponent(GameComponentsLookup.ProjectileTargetPosition);
    }

    /// <summary>
    /// Returns the component wrapping a ProjectileView.
    /// </summary>
    public ProjectileViewComponent projectileView { get { return (ProjectileViewComponent)GetComponent(GameComponentsLookup.ProjectileView); } }
    public bool hasProjectileView { get { return HasComponent(GameComponentsLookup.ProjectileView); } }

    /// <summary>
    /// Stored as given, without a null check.
    /// </summary>
    public void AddProjectileView(ProjectileView newValue) {
        var index = GameComponentsLookup.ProjectileView;
        var component = (ProjectileViewComponent)CreateComponent(index, typeof(ProjectileViewComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileView(ProjectileView newValue) {
        var index = GameComponentsLookup.ProjectileView;
        var component = (ProjectileViewComponent)CreateComponent(index, typeof(ProjectileViewComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileView() {
        RemoveComponent(GameComponentsLookup.ProjectileView);
    }

    /// <summary>
    /// Returns the component wrapping a ProjectileViewController, in a slot separate from
    /// ProjectileView.
    /// </summary>
    public ProjectileViewControllerComponent projectileViewController { get { return (ProjectileViewControllerComponent)GetComponent(GameComponentsLookup.ProjectileViewController); } }
    public bool hasProjectileViewController { get { return HasComponent(GameComponentsLookup.ProjectileViewController); } }

    /// <summary>
    /// Stored as given.
    /// </summary>
    public void AddProjectileViewController(ProjectileViewController newValue) {
        var index = GameComponentsLookup.ProjectileViewController;
        var component = (ProjectileViewControllerComponent)CreateComponent(index, typeof(ProjectileViewControllerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileViewController(ProjectileViewController newValue) {
        var index = GameComponentsLookup.ProjectileViewController;
        var component = (ProjectileViewControllerComponent)CreateComponent(index, typeof(ProjectileViewControllerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileViewController() {
        RemoveComponent(GameComponentsLookup.ProjectileViewController);
    }

    /// <summary>
    /// Returns the component wrapping a ProjectileViewTrail.
    /// </summary>
    public ProjectileViewTrailComponent projectileViewTrail { get { return (ProjectileViewTrailComponent)GetComponent(GameComponentsLookup.ProjectileViewTrail); } }
    public bool hasProjectileViewTrail { get { return HasComponent(GameComponentsLookup.ProjectileViewTrail); } }

    /// <summary>
    /// Stored as given.
    /// </summary>
    public void AddProjectileViewTrail(ProjectileViewTrail newValue) {
        var index = GameComponentsLookup.ProjectileViewTrail;
        var component = (ProjectileViewTrailComponent)CreateComponent(index, typeof(ProjectileViewTrailComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileViewTrail(ProjectileViewTrail newValue) {
        var index = GameComponentsLookup.ProjectileViewTrail;
        var component = (ProjectileViewTrailComponent)CreateComponent(index, typeof(ProjectileViewTrailComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileViewTrail() {
        RemoveComponent(GameComponentsLookup.ProjectileViewTrail);
    }

    /// <summary>
    /// Data-free shared instance for the QuestSpawner flag.
    /// </summary>
    static readonly QuestSpawnerComponent questSpawnerComponent = new QuestSpawnerComponent();

    /// <summary>
    /// Toggles presence only; no spawner data comes with it.
    /// </summary>
    public bool isQuestSpawner {
        get { return HasComponent(GameComponentsLookup.QuestSpawner); }
        set {
            if (value != isQuestSpawner) {
                var index = GameComponentsLookup.QuestSpawner;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : questSpawnerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component whose field is percentage.
    /// </summary>
    public RangedWeaponHPReductionComponent rangedWeaponHPReduction { get { return (RangedWeaponHPReductionComponent)GetComponent(GameComponentsLookup.RangedWeaponHPReduction); } }
    public bool hasRangedWeaponHPReduction { get { return HasComponent(GameComponentsLookup.RangedWeaponHPReduction); } }

    /// <summary>
    /// The float is stored without scaling or clamping.
    /// </summary>
    public void AddRangedWeaponHPReduction(float newPercentage) {
        var index = GameComponentsLookup.RangedWeaponHPReduction;
        var component = (RangedWeaponHPReductionComponent)CreateComponent(index, typeof(RangedWeaponHPReductionComponent));
        component.percentage = newPercentage;
        AddComponent(index, component);
    }

    public void ReplaceRangedWeaponHPReduction(float newPercentage) {
        var index = GameComponentsLookup.RangedWeaponHPReduction;
        var component = (RangedWeaponHPReductionComponent)CreateComponent(index, typeof(RangedWeaponHPReductionComponent));
        component.percentage = newPercentage;
        ReplaceComponent(index, component);
    }

    public void RemoveRangedWeaponHPReduction() {
        RemoveComponent(GameComponentsLookup.RangedWeaponHPReduction);
    }

    /// <summary>
    /// Returns the list component for IRangedWeaponHPReductionListener registrations.
    /// </summary>
    public RangedWeaponHPReductionListenerComponent rangedWeaponHPReductionListener { get { return (RangedWeaponHPReductionListenerComponent)GetComponent(GameComponentsLookup.RangedWeaponHPReductionListener); } }
    public bool hasRangedWeaponHPReductionListener { get { return HasComponent(GameComponentsLookup.RangedWeaponHPReductionListener); } }

    public void AddRangedWeaponHPReductionListener(System.Collections.Generic.List<IRangedWeaponHPReductionListener> newValue) {
        var index = GameComponentsLookup.RangedWeaponHPReductionListener;
        var component = (RangedWeaponHPReductionListenerComponent)CreateComponent(index, typeof(RangedWeaponHPReductionListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRangedWeaponHPReductionListener(System.Collections.Generic.List<IRangedWeaponHPReductionListener> newValue) {
        var index = GameComponentsLookup.RangedWeaponHPReductionListener;
        var component = (RangedWeaponHPReductionListenerComponent)CreateComponent(index, typeof(RangedWeaponHPReductionListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRangedWeaponHPReductionListener() {
        RemoveComponent(GameComponentsLookup.RangedWeaponHPReductionListener);
    }

    /// <summary>
    /// Appends the listener and reinstates the list through Replace.
    /// </summary>
    public void AddRangedWeaponHPReductionListener(IRangedWeaponHPReductionListener value) {
        var listeners = hasRangedWeaponHPReductionListener
            ? rangedWeaponHPReductionListener.value
            : new System.Collections.Generic.List<IRangedWeaponHPReductionListener>();
        listeners.Add(value);
        ReplaceRangedWeaponHPReductionListener(listeners);
    }

    /// <summary>
    /// Requires the listener component to be present.
    /// </summary>
    public void RemoveRangedWeaponHPReductionListener(IRangedWeaponHPReductionListener value, bool removeComponentWhenEmpty = true) {
        var listeners = rangedWeaponHPReductionListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveRangedWeaponHPReductionListener();
        } else {
            ReplaceRangedWeaponHPReductionListener(listeners);
        }
    }

    /// <summary>
    /// Returns the removed-listener list for this reduction, held in its own slot.
    /// </summary>
    public RangedWeaponHPReductionRemovedListenerComponent rangedWeaponHPReductionRemovedListener { get { return (RangedWeaponHPReductionRemovedListenerComponent)GetComponent(GameComponentsLookup.RangedWeaponHPReductionRemovedListener); } }
    public bool hasRangedWeaponHPReductionRemovedListener { get { return HasComponent(GameComponentsLookup.RangedWeaponHPReductionRemovedListener); } }

    public void AddRangedWeaponHPReductionRemovedListener(System.Collections.Generic.List<IRangedWeaponHPReductionRemovedListener> newValue) {
        var index = GameComponentsLookup.RangedWeaponHPReductionRemovedListener;
        var component = (RangedWeaponHPReductionRemovedListenerComponent)CreateComponent(index, typeof(RangedWeaponHPReductionRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRangedWeaponHPReductionRemovedListener(System.Collections.Generic.List<IRangedWeaponHPReductionRemovedListener> newValue) {
        var index = GameComponentsLookup.RangedWeaponHPReductionRemovedListener;
        var component = (RangedWeaponHPReductionRemovedListenerComponent)CreateComponent(index, typeof(RangedWeaponHPReductionRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRangedWeaponHPReductionRemovedListener() {
        RemoveComponent(GameComponentsLookup.RangedWeaponHPReductionRemovedListener);
    }

    /// <summary>
    /// Adds to the removed-listener list only.
    /// </summary>
    public void AddRangedWeaponHPReductionRemovedListener(IRangedWeaponHPReductionRemovedListener value) {
        var listeners = hasRangedWeaponHPReductionRemovedListener
            ? rangedWeaponHPReductionRemovedListener.value
            : new System.Collections.Generic.List<IRangedWeaponHPReductionRemovedListener>();
        listeners.Add(value);
        ReplaceRangedWeaponHPReductionRemovedListener(listeners);
    }

    /// <summary>
    /// Emptying this list removes only this component by default.
    /// </summary>
    public void RemoveRangedWeaponHPReductionRemovedListener(IRangedWeaponHPReductionRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = rangedWeaponHPReductionRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveRangedWeaponHPReductionRemovedListener();
        } else {
            ReplaceRangedWeaponHPReductionRemovedListener(listeners);
        }
    }

    /// <summary>
    /// Returns the revive count, a single int.
    /// </summary>
    public ReviveCountComponent reviveCount { get { return (ReviveCountComponent)GetComponent(GameComponentsLookup.ReviveCount); } }
    public bool hasReviveCount { get { return HasComponent(GameComponentsLookup.ReviveCount); } }

    /// <summary>
    /// Any int is accepted, including negative values.
    /// </summary>
    public void AddReviveCount(int newValue) {
        var index = GameComponentsLookup.ReviveCount;
        var component = (ReviveCountComponent)CreateComponent(index, typeof(ReviveCountComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: ReplaceReviveCount(reviveCount.value - 1) turns 1 into 0. A further call stores -1,
    /// because there is no lower bound.
    /// </summary>
    public void ReplaceReviveCount(int newValue) {
        var index = GameComponentsLookup.ReviveCount;
        var component = (ReviveCountComponent)CreateComponent(index, typeof(ReviveCountComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveReviveCount() {
        RemoveComponent(GameComponentsLookup.ReviveCount);
    }

    /// <summary>
    /// Returns the list component for IReviveCountListener registrations.
    /// </summary>
    public ReviveCountListenerComponent reviveCountListener { get { return (ReviveCountListenerComponent)GetComponent(GameComponentsLookup.ReviveCountListener); } }
    public bool hasReviveCountListener { get { return HasComponent(GameComponentsLookup.ReviveCountListener); } }

    public void AddReviveCountListener(System.Collections.Generic.List<IReviveCountListener> newValue) {
        var index = GameComponentsLookup.ReviveCountListener;
        var component = (ReviveCountListenerComponent)CreateComponent(index, typeof(ReviveCountListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceReviveCountListener(System.Collections.Generic.List<IReviveCountListener> newValue) {
        var index = GameComponentsLookup.ReviveCountListener;
        var component = (ReviveCountListenerComponent)CreateComponent(index, typeof(ReviveCountListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveReviveCountListener() {
        RemoveComponent(GameComponentsLookup.ReviveCountListener);
    }

    /// <summary>
    /// Duplicates are kept; each call adds an entry.
    /// </summary>
    public void AddReviveCountListener(IReviveCountListener value) {
        var listeners = hasReviveCountListener
            ? reviveCountListener.value
            : new System.Collections.Generic.List<IReviveCountListener>();
        listeners.Add(value);
        ReplaceReviveCountListener(listeners);
    }

    /// <summary>
    /// Passing false for removeComponentWhenEmpty keeps an empty list attached.
    /// </summary>
    public void RemoveReviveCountListener(IReviveCountListener value, bool removeComponentWhenEmpty = true) {
        var listeners = reviveCountListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveReviveCountListener();
        } else {
            ReplaceReviveCountListener(listeners);
        }
    }

    /// <summary>
    /// Returns the removed-listener list for ReviveCount, separate from ReviveCountListener.
    /// </summary>
    public ReviveCountRemovedListenerComponent reviveCountRemovedListener { get { return (ReviveCountRemovedListenerComponent)GetComponent(GameComponentsLookup.ReviveCountRemovedListener); } }
    public bool hasReviveCountRemovedListener { get { return HasComponent(GameComponentsLookup.ReviveCountRemovedListener); } }

    public void AddReviveCountRemovedListener(System.Collections.Generic.List<IReviveCountRemovedListener> newValue) {
        var index = GameComponentsLookup.ReviveCountRemovedListener;
        var component = (ReviveCountRemovedListenerComponent)CreateComponent(index, typeof(ReviveCountRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceReviveCountRemovedListener(System.Collections.Generic.List<IReviveCountRemovedListener> newValue) {
        var index = GameComponentsLookup.ReviveCountRemovedListener;
        var component = (ReviveCountRemovedListenerComponent)CreateComponent(index, typeof(ReviveCountRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveReviveCountRemovedListener() {
        RemoveComponent(GameComponentsLookup.ReviveCountRemovedListener);
    }

    /// <summary>
    /// Adds to this removed-listener list only.
    /// </summary>
    public void AddReviveCountRemovedListener(IReviveCountRemovedListener value) {
        var listeners = hasReviveCountRemovedListener
            ? reviveCountRemovedListener.value
            : new System.Collections.Generic.List<IReviveCountRemovedListener>();
        listeners.Add(value);
        ReplaceReviveCountRemovedListener(listeners);
    }

    /// <summary>
    /// Throws through the getter if this component is absent.
    /// </summary>
    public void RemoveReviveCountRemovedListener(IReviveCountRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = reviveCountRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveReviveCountRemovedListener();
        } else {
            ReplaceReviveCountRemovedListener(listeners);
        }
    }

    /// <summary>
    /// Data-free shared instance for the Revived flag.
    /// </summary>
    static readonly RevivedComponent revivedComponent = new RevivedComponent();

    /// <summary>
    /// Setting true adds the flag only. It does not clear isKilled or change health.
    /// </summary>
    public bool isRevived {
        get { return HasComponent(GameComponentsLookup.Revived); }
        set {
            if (value != isRevived) {
                var index = GameComponentsLookup.Revived;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : revivedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the list component for IRevivedListener registrations.
    /// </summary>
    public RevivedListenerComponent revivedListener { get { return (RevivedListenerComponent)GetComponent(GameComponentsLookup.RevivedListener); } }
    public bool hasRevivedListener { get { return HasComponent(GameComponentsLookup.RevivedListener); } }

    public void AddRevivedListener(System.Collections.Generic.List<IRevivedListener> newValue) {
        var index = GameComponentsLookup.RevivedListener;
        var component = (RevivedListenerComponent)CreateComponent(index, typeof(RevivedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRevivedListener(System.Collections.Generic.List<IRevivedListener> newValue) {
        var index = GameComponentsLookup.RevivedListener;
        var component = (RevivedListenerComponent)CreateComponent(index, typeof(RevivedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRevivedListener() {
        RemoveComponent(GameComponentsLookup.RevivedListener);
    }

    /// <summary>
    /// Creates the list on first registration, then appends to it on later calls.
    /// </summary>
    public void AddRevivedListener(IRevivedListener value) {
        var listeners = hasRevivedListener
            ? revivedListener.value
            : new System.Collections.Generic.List<IRevivedListener>();
        listeners.Add(value);
        ReplaceRevivedListener(listeners);
    }

    /// <summary>
    /// Removes the first matching entry, then either drops or reinstates the component depending on
    /// the count left and the flag.
    /// </summary>
    public void RemoveRevivedListener(IRevivedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = revivedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveRevivedListener();
        } else {
            ReplaceRevivedListener(listeners);
        }
    }

    /// <summary>
    /// Returns the component wrapping a Unity Rigidbody2D.
    /// </summary>
    public Rigidbody2DComponent rigidbody2D { get { return (Rigidbody2DComponent)GetComponent(GameComponentsLookup.Rigidbody2D); } }
    public bool hasRigidbody2D { get { return HasComponent(GameComponentsLookup.Rigidbody2D); } }

    /// <summary>
    /// The Rigidbody2D is stored as given; nothing checks that the Unity object still exists.
    /// </summary>
    public void AddRigidbody2D(Rigidbody2D newValue) {
        var index = GameComponentsLookup.Rigidbody2D;
        var component = (Rigidbody2DComponent)CreateComponent(index, typeof(Rigidbody2DComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRigidbody2D(Rigidbody2D newValue) {
        var index = GameComponentsLookup.Rigidbody2D;
        var component = (Rigidbody2DComponent)CreateComponent(index, typeof(Rigidbody2DComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRigidbody2D() {
        RemoveComponent(GameComponentsLookup.Rigidbody2D);
    }

    /// <summary>
    /// Returns the roll command: direction, distance and lifetime.
    /// </summary>
    public RollCommandComponent rollCommand { get { return (RollCommandComponent)GetComponent(GameComponentsLookup.RollCommand); } }
    public bool hasRollCommand { get { return HasComponent(GameComponentsLookup.RollCommand); } }

    /// <summary>
    /// Direction is stored without normalization. distance and lifetime are two floats, so keep
    /// their order.
    /// </summary>
    public void AddRollCommand(Vector2 newDirection, float newDistance, float newLifetime) {
        var index = GameComponentsLookup.RollCommand;
        var component = (RollCommandComponent)CreateComponent(index, typeof(RollCommandComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.lifetime = newLifetime;
        AddComponent(index, component);
    }

    public void ReplaceRollCommand(Vector2 newDirection, float newDistance, float newLifetime) {
        var index = GameComponentsLookup.RollCommand;
        var component = (RollCommandComponent)CreateComponent(index, typeof(RollCommandComponent));
        component.direction = newDirection;
        component.distance = newDistance;
        component.lifetime = newLifetime;
        ReplaceComponent(index, component);
    }

    public void RemoveRollCommand() {
        RemoveComponent(GameComponentsLookup.RollCommand);
    }

    /// <summary>
    /// Data-free shared instance for the Rolling flag.
    /// </summary>
    static readonly RollingComponent rollingComponent = new RollingComponent();

    /// <summary>
    /// Independent of RollCommand; adding the command does not set this flag.
    /// </summary>
    public bool isRolling {
        get { return HasComponent(GameComponentsLookup.Rolling); }
        set {
            if (value != isRolling) {
                var index = GameComponentsLookup.Rolling;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : rollingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component holding UnitFlags and a target entity.
    /// </summary>
    public SetUnitFlagsComponent setUnitFlags { get { return (SetUnitFlagsComponent)GetComponent(GameComponentsLookup.SetUnitFlags); } }
    public bool hasSetUnitFlags { get { return HasComponent(GameComponentsLookup.SetUnitFlags); } }

    /// <summary>
    /// Stores both values as given. The target may be null or any entity, this one included.
    /// </summary>
    public void AddSetUnitFlags(UnitFlags newFlags, GameEntity newTarget) {
        var index = GameComponentsLookup.SetUnitFlags;
        var component = (SetUnitFlagsComponent)CreateComponent(index, typeof(SetUnitFlagsComponent));
        component.flags = newFlags;
        component.target = newTarget;
        AddComponent(index, component);
    }

    public void ReplaceSetUnitFlags(UnitFlags newFlags, GameEntity newTarget) {
        var index = GameComponentsLookup.SetUnitFlags;
        var component = (SetUnitFlagsComponent)CreateComponent(index, typeof(SetUnitFlagsComponent));
        component.flags = newFlags;
        component.target = newTarget;
        ReplaceComponent(index, component);
    }

    public void RemoveSetUnitFlags() {
        RemoveComponent(GameComponentsLookup.SetUnitFlags);
    }

    /// <summary>
    /// Returns the size as a Vector2, a slot separate from the float UnitSize.
    /// </summary>
    public SizeComponent size { get { return (SizeComponent)GetComponent(GameComponentsLookup.Size); } }
    public bool hasSize { get { return HasComponent(GameComponentsLookup.Size); } }

    /// <summary>
    /// Stored by value, without a range check.
    /// </summary>
    public void AddSize(Vector2 newValue) {
        var index = GameComponentsLookup.Size;
        var component = (SizeComponent)CreateComponent(index, typeof(SizeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSize(Vector2 newValue) {
        var index = GameComponentsLookup.Size;
        var component = (SizeComponent)CreateComponent(index, typeof(SizeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSize() {
        RemoveComponent(GameComponentsLookup.Size);
    }

    /// <summary>
    /// Returns the spawn command: level, position, facing and duration.
    /// </summary>
    public SpawnCommandComponent spawnCommand { get { return (SpawnCommandComponent)GetComponent(GameComponentsLookup.SpawnCommand); } }
    public bool hasSpawnCommand { get { return HasComponent(GameComponentsLookup.SpawnCommand); } }

    /// <summary>
    /// Position is a Vector3 while facing is a Vector2. Both are copied in as values, and level is
    /// an int with no range check.
    /// </summary>
    public void AddSpawnCommand(int newLevel, Vector3 newPosition, Vector2 newFacing, float newDuration) {
        var index = GameComponentsLookup.SpawnCommand;
        var component = (SpawnCommandComponent)CreateComponent(index, typeof(SpawnCommandComponent));
        component.level = newLevel;
        component.position = newPosition;
        component.facing = newFacing;
        component.duration = newDuration;
        AddComponent(index, component);
    }

    public void ReplaceSpawnCommand(int newLevel, Vector3 newPosition, Vector2 newFacing, float newDuration) {
        var index = GameComponentsLookup.SpawnCommand;
        var component = (SpawnCommandComponent)CreateComponent(index, typeof(SpawnCommandComponent));
        component.level = newLevel;
        component.position = newPosition;
        component.facing = newFacing;
        component.duration = newDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnCommand() {
        RemoveComponent(GameComponentsLookup.SpawnCommand);
    }

    /// <summary>
    /// Data-free shared instance for the Spawned flag.
    /// </summary>
    static readonly SpawnedComponent spawnedComponent = new SpawnedComponent();

    /// <summary>
    /// Independent of SpawnCommand; setting this does not read or remove the command.
    /// </summary>
    public bool isSpawned {
        get { return HasComponent(GameComponentsLookup.Spawned); }
        set {
            if (value != isSpawned) {
                var index = GameComponentsLookup.Spawned;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : spawnedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the list component for ISpawnedListener registrations.
    /// </summary>
    public SpawnedListenerComponent spawnedListener { get { return (SpawnedListenerComponent)GetComponent(GameComponentsLookup.SpawnedListener); } }
    public bool hasSpawnedListener { get { return HasComponent(GameComponentsLookup.SpawnedListener); } }

    public void AddSpawnedListener(System.Collections.Generic.List<ISpawnedListener> newValue) {
        var index = GameComponentsLookup.SpawnedListener;
        var component = (SpawnedListenerComponent)CreateComponent(index, typeof(SpawnedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpawnedListener(System.Collections.Generic.List<ISpawnedListener> newValue) {
        var index = GameComponentsLookup.SpawnedListener;
        var component = (SpawnedListenerComponent)CreateComponent(index, typeof(SpawnedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnedListener() {
        RemoveComponent(GameComponentsLookup.SpawnedListener);
    }

    /// <summary>
    /// Appends one listener; Replace also covers the case where the component did not exist yet.
    /// </summary>
    public void AddSpawnedListener(ISpawnedListener value) {
        var listeners = hasSpawnedListener
            ? spawnedListener.value
            : new System.Collections.Generic.List<ISpawnedListener>();
        listeners.Add(value);
        ReplaceSpawnedListener(listeners);
    }

    /// <summary>
    /// Requires the component; a missing slot makes the getter throw.
    /// </summary>
    public void RemoveSpawnedListener(ISpawnedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = spawnedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveSpawnedListener();
        } else {
            ReplaceSpawnedListener(listeners);
        }
    }

    /// <summary>
    /// Returns the spawner component: a UnitSpawner link and two counts.
    /// </summary>
    public SpawnerComponent spawner { get { return (SpawnerComponent)GetComponent(GameComponentsLookup.Spawner); } }
    public bool hasSpawner { get { return HasComponent(GameComponentsLookup.Spawner); } }

    /// <summary>
    /// The two counts are independent ints; nothing here keeps currentCount at or below
    /// spawnedCount.
    /// </summary>
    public void AddSpawner(UnitSpawner newLink, int newCurrentCount, int newSpawnedCount) {
        var index = GameComponentsLookup.Spawner;
        var component = (SpawnerComponent)CreateComponent(index, typeof(SpawnerComponent));
        component.link = newLink;
        component.currentCount = newCurrentCount;
        component.spawnedCount = newSpawnedCount;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: one unit leaving is ReplaceSpawner(spawner.link, spawner.currentCount - 1,
    /// spawner.spawnedCount), which turns currentCount 3 into 2 and keeps the rest.
    /// </summary>
    public void ReplaceSpawner(UnitSpawner newLink, int newCurrentCount, int newSpawnedCount) {
        var index = GameComponentsLookup.Spawner;
        var component = (SpawnerComponent)CreateComponent(index, typeof(SpawnerComponent));
        component.link = newLink;
        component.currentCount = newCurrentCount;
        component.spawnedCount = newSpawnedCount;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawner() {
        RemoveComponent(GameComponentsLookup.Spawner);
    }

    /// <summary>
    /// Returns the component referring back to a spawner GameEntity.
    /// </summary>
    public SpawnerRefComponent spawnerRef { get { return (SpawnerRefComponent)GetComponent(GameComponentsLookup.SpawnerRef); } }
    public bool hasSpawnerRef { get { return HasComponent(GameComponentsLookup.SpawnerRef); } }

    /// <summary>
    /// The referenced entity is stored as given, without a liveness check.
    /// </summary>
    public void AddSpawnerRef(GameEntity newValue) {
        var index = GameComponentsLookup.SpawnerRef;
        var component = (SpawnerRefComponent)CreateComponent(index, typeof(SpawnerRefComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpawnerRef(GameEntity newValue) {
        var index = GameComponentsLookup.SpawnerRef;
        var component = (SpawnerRefComponent)CreateComponent(index, typeof(SpawnerRefComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnerRef() {
        RemoveComponent(GameComponentsLookup.SpawnerRef);
    }

    /// <summary>
    /// Returns the component holding a SpellFlags value.
    /// </summary>
    public SpellFlagsComponent spellFlags { get { return (SpellFlagsComponent)GetComponent(GameComponentsLookup.SpellFlags); } }
    public bool hasSpellFlags { get { return HasComponent(GameComponentsLookup.SpellFlags); } }

    /// <summary>
    /// The value is written whole; to change part of it, derive the new value from spellFlags.value
    /// before replacing.
    /// </summary>
    public void AddSpellFlags(SpellFlags newValue) {
        var index = GameComponentsLookup.SpellFlags;
        var component = (SpellFlagsComponent)CreateComponent(index, typeof(SpellFlagsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellFlags(SpellFlags newValue) {
        var index = GameComponentsLookup.SpellFlags;
        var component = (SpellFlagsComponent)CreateComponent(index, typeof(SpellFlagsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellFlags() {
        RemoveComponent(GameComponentsLookup.SpellFlags);
    }

    /// <summary>
    /// Returns the component whose entries field holds a List of SpellStatusStackEntry.
    /// </summary>
    public SpellStatusRefComponent spellStatusRef { get { return (SpellStatusRefComponent)GetComponent(GameComponentsLookup.SpellStatusRef); } }
    public bool hasSpellStatusRef { get { return HasComponent(GameComponentsLookup.SpellStatusRef); } }

    /// <summary>
    /// Stores whatever list is passed. An empty list is stored like any other, and null is not
    /// rejected.
    /// </summary>
    public void AddSpellStatusRef(List<SpellStatusStackEntry> newEntries) {
        var index = GameComponentsLookup.SpellStatusRef;
        var component = (SpellStatusRefComponent)CreateComponent(index, typeof(SpellStatusRefComponent));
        component.entries = newEntries;
        AddComponent(index, component);
    }

    public void ReplaceSpellStatusRef(List<SpellStatusStackEntry> newEntries) {
        var index = GameComponentsLookup.SpellStatusRef;
        var component = (SpellStatusRefComponent)CreateComponent(index, typeof(SpellStatusRefComponent));
        component.entries = newEntries;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellStatusRef() {
        RemoveComponent(GameComponentsLookup.SpellStatusRef);
    }

    /// <summary>
    /// Returns the list component for ISpellStatusRefListener registrations.
    /// </summary>
    public SpellStatusRefListenerComponent spellStatusRefListener { get { return (SpellStatusRefListenerComponent)GetComponent(GameComponentsLookup.SpellStatusRefListener); } }
    public bool hasSpellStatusRefListener { get { return HasComponent(GameComponentsLookup.SpellStatusRefListener); } }

    public void AddSpellStatusRefListener(System.Collections.Generic.List<ISpellStatusRefListener> newValue) {
        var index = GameComponentsLookup.SpellStatusRefListener;
        var component = (SpellStatusRefListenerComponent)CreateComponent(index, typeof(SpellStatusRefListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellStatusRefListener(System.Collections.Generic.List<ISpellStatusRefListener> newValue) {
        var index = GameComponentsLookup.SpellStatusRefListener;
        var component = (SpellStatusRefListenerComponent)CreateComponent(index, typeof(SpellStatusRefListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellStatusRefListener() {
        RemoveComponent(GameComponentsLookup.SpellStatusRefListener);
    }

    /// <summary>
    /// Appends one listener and reinstates the list.
    /// </summary>
    public void AddSpellStatusRefListener(ISpellStatusRefListener value) {
        var listeners = hasSpellStatusRefListener
            ? spellStatusRefListener.value
            : new System.Collections.Generic.List<ISpellStatusRefListener>();
        listeners.Add(value);
        ReplaceSpellStatusRefListener(listeners);
    }

    /// <summary>
    /// Needs the component present. Removing an absent listener still leads to a Replace, or to
    /// removal when the list is empty.
    /// </summary>
    public void RemoveSpellStatusRefListener(ISpellStatusRefListener value, bool removeComponentWhenEmpty = true) {
        var listeners = spellStatusRefListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveSpellStatusRefListener();
        } else {
            ReplaceSpellStatusRefListener(listeners);
        }
    }

    /// <summary>
    /// Returns the spike trap base data: nine fields of mixed type, including a Transform.
    /// </summary>
    public SpikeTrapBaseDataComponent spikeTrapBaseData { get { return (SpikeTrapBaseDataComponent)GetComponent(GameComponentsLookup.SpikeTrapBaseData); } }
    public bool hasSpikeTrapBaseData { get { return HasComponent(GameComponentsLookup.SpikeTrapBaseData); } }

    /// <summary>
    /// Three bools and several floats sit among the parameters, so swapping two of the same type
    /// still compiles; keep the declared order. The durations list and the transform are stored as
    /// given.
    /// </summary>
    public void AddSpikeTrapBaseData(bool newActivateOnTouch, float newHideDelay, bool newAlwaysLive, List<float> newDurations, bool newStartLive, float newPercentageDamageToPlayer, int newFlatDamageToEnemy, float newDamageInterval, Transform newTransform) {
        var index = GameComponentsLookup.SpikeTrapBaseData;
        var component = (SpikeTrapBaseDataComponent)CreateComponent(index, typeof(SpikeTrapBaseDataComponent));
        component.activateOnTouch = newActivateOnTouch;
        component.hideDelay = newHideDelay;
        component.alwaysLive = newAlwaysLive;
        component.durations = newDurations;
        component.startLive = newStartLive;
        component.percentageDamageToPlayer = newPercentageDamageToPlayer;
        component.flatDamageToEnemy = newFlatDamageToEnemy;
        component.damageInterval = newDamageInterval;
        component.transform = newTransform;
        AddComponent(index, component);
    }

    public void ReplaceSpikeTrapBaseData(bool newActivateOnTouch, float newHideDelay, bool newAlwaysLive, List<float> newDurations, bool newStartLive, float newPercentageDamageToPlayer, int newFlatDamageToEnemy, float newDamageInterval, Transform newTransform) {
        var index = GameComponentsLookup.SpikeTrapBaseData;
        var component = (SpikeTrapBaseDataComponent)CreateComponent(index, typeof(SpikeTrapBaseDataComponent));
        component.activateOnTouch = newActivateOnTouch;
        component.hideDelay = newHideDelay;
        component.alwaysLive = newAlwaysLive;
        component.durations = newDurations;
        component.startLive = newStartLive;
        component.percentageDamageToPlayer = newPercentageDamageToPlayer;
        component.flatDamageToEnemy = newFlatDamageToEnemy;
        component.damageInterval = newDamageInterval;
        component.transform = newTransform;
        ReplaceComponent(index, component);
    }

    public void RemoveSpikeTrapBaseData() {
        RemoveComponent(GameComponentsLookup.SpikeTrapBaseData);
    }

    /// <summary>
    /// Returns the component wrapping a SpikeTrapBehaviour.
    /// </summary>
    public SpikeTrapComponent spikeTrap { get { return (SpikeTrapComponent)GetComponent(GameComponentsLookup.SpikeTrap); } }
    public bool hasSpikeTrap { get { return HasComponent(GameComponentsLookup.SpikeTrap); } }

    /// <summary>
    /// Stored as given.
    /// </summary>
    public void AddSpikeTrap(SpikeTrapBehaviour newValue) {
        var index = GameComponentsLookup.SpikeTrap;
        var component = (SpikeTrapComponent)CreateComponent(index, typeof(SpikeTrapComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpikeTrap(SpikeTrapBehaviour newValue) {
        var index = GameComponentsLookup.SpikeTrap;
        var component = (SpikeTrapComponent)CreateComponent(index, typeof(SpikeTrapComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpikeTrap() {
        RemoveComponent(GameComponentsLookup.SpikeTrap);
    }

    /// <summary>
    /// Returns the component wrapping a SpikeTrapSpawner.
    /// </summary>
    public SpikeTrapSpawnerComponent spikeTrapSpawner { get { return (SpikeTrapSpawnerComponent)GetComponent(GameComponentsLookup.SpikeTrapSpawner); } }
    public bool hasSpikeTrapSpawner { get { return HasComponent(GameComponentsLookup.SpikeTrapSpawner); } }

    /// <summary>
    /// Stored as given.
    /// </summary>
    public void AddSpikeTrapSpawner(SpikeTrapSpawner newValue) {
        var index = GameComponentsLookup.SpikeTrapSpawner;
        var component = (SpikeTrapSpawnerComponent)CreateComponent(index, typeof(SpikeTrapSpawnerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpikeTrapSpawner(SpikeTrapSpawner newValue) {
        var index = GameComponentsLookup.SpikeTrapSpawner;
        var component = (SpikeTrapSpawnerComponent)CreateComponent(index, typeof(SpikeTrapSpawnerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpikeTrapSpawner() {
        RemoveComponent(GameComponentsLookup.SpikeTrapSpawner);
    }

    /// <summary>
    /// Returns the stats component: twenty-two IntStat fields, two FloatStat fields and one
    /// ElementalType.
    /// </summary>
    public StatsComponent stats { get { return (StatsComponent)GetComponent(GameComponentsLookup.Stats); } }
    public bool hasStats { get { return HasComponent(GameComponentsLookup.Stats); } }

    /// <summary>
    /// Most of the twenty-four parameters share the IntStat type, so a misplaced argument compiles
    /// and silently lands in the wrong field. Keep the declared order, which runs from health
    /// through magicBuff and ends with elementalType.
    /// </summary>
    public void AddStats(IntStat newHealth, IntStat newMana, IntStat newAttack, IntStat newMagic, IntStat newDefence, IntStat newShielding, FloatStat newMoveSpeed, FloatStat newRollDistance, IntStat newAttackSpeed, IntStat newIncreasedAttackSpeed, IntStat newFireElementResistance, IntStat newIceElementResistance, IntStat newLightningElementResistance, IntStat newArcaneElementResistance, IntStat newPhysicalResistance, IntStat newRoyalElementResistance, IntStat newFireElementBuff, IntStat newIceElementBuff, IntStat newLightningElementBuff, IntStat newArcaneElementBuff, IntStat newPhysicalBuff, IntStat newRoyalElementBuff, IntStat newMagicBuff, ElementalType newElementalType) {
        var index = GameComponentsLookup.Stats;
        var component = (StatsComponent)CreateComponent(index, typeof(StatsComponent));
        component.health = newHealth;
        component.mana = newMana;
        component.attack = newAttack;
        component.magic = newMagic;
        component.defence = newDefence;
        component.shielding = newShielding;
        component.moveSpeed = newMoveSpeed;
        component.rollDistance = newRollDistance;
        component.attackSpeed = newAttackSpeed;
        component.increasedAttackSpeed = newIncreasedAttackSpeed;
        component.fireElementResistance = newFireElementResistance;
        component.iceElementResistance = newIceElementResistance;
        component.lightningElementResistance = newLightningElementResistance;
        component.arcaneElementResistance = newArcaneElementResistance;
        component.physicalResistance = newPhysicalResistance;
        component.royalElementResistance = newRoyalElementResistance;
        component.fireElementBuff = newFireElementBuff;
        component.iceElementBuff = newIceElementBuff;
        component.lightningElementBuff = newLightningElementBuff;
        component.arcaneElementBuff = newArcaneElementBuff;
        component.physicalBuff = newPhysicalBuff;
        component.royalElementBuff = newRoyalElementBuff;
        component.magicBuff = newMagicBuff;
        component.elementalType = newElementalType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing one stat still needs every argument. Pass the current stats fields back for the
    /// twenty-three values that stay the same.
    /// </summary>
    public void ReplaceStats(IntStat newHealth, IntStat newMana, IntStat newAttack, IntStat newMagic, IntStat newDefence, IntStat newShielding, FloatStat newMoveSpeed, FloatStat newRollDistance, IntStat newAttackSpeed, IntStat newIncreasedAttackSpeed, IntStat newFireElementResistance, IntStat newIceElementResistance, IntStat newLightningElementResistance, IntStat newArcaneElementResistance, IntStat newPhysicalResistance, IntStat newRoyalElementResistance, IntStat newFireElementBuff, IntStat newIceElementBuff, IntStat newLightningElementBuff, IntStat newArcaneElementBuff, IntStat newPhysicalBuff, IntStat newRoyalElementBuff, IntStat newMagicBuff, ElementalType newElementalType) {
        var index = GameComponentsLookup.Stats;
        var component = (StatsComponent)CreateComponent(index, typeof(StatsComponent));
        component.health = newHealth;
        component.mana = newMana;
        component.attack = newAttack;
        component.magic = newMagic;
        component.defence = newDefence;
        component.shielding = newShielding;
        component.moveSpeed = newMoveSpeed;
        component.rollDistance = newRollDistance;
        component.attackSpeed = newAttackSpeed;
        component.increasedAttackSpeed = newIncreasedAttackSpeed;
        component.fireElementResistance = newFireElementResistance;
        component.iceElementResistance = newIceElementResistance;
        component.lightningElementResistance = newLightningElementResistance;
        component.arcaneElementResistance = newArcaneElementResistance;
        component.physicalResistance = newPhysicalResistance;
        component.royalElementResistance = newRoyalElementResistance;
        component.fireElementBuff = newFireElementBuff;
        component.iceElementBuff = newIceElementBuff;
        component.lightningElementBuff = newLightningElementBuff;
        component.arcaneElementBuff = newArcaneElementBuff;
        component.physicalBuff = newPhysicalBuff;
        component.royalElementBuff = newRoyalElementBuff;
        component.magicBuff = newMagicBuff;
        component.elementalType = newElementalType;
        ReplaceComponent(index, component);
    }

    public void RemoveStats() {
        RemoveComponent(GameComponentsLookup.Stats);
    }

    /// <summary>
    /// Returns the swap player command, whose only field is lifetime.
    /// </summary>
    public SwapPlayerCommandComponent swapPlayerCommand { get { return (SwapPlayerCommandComponent)GetComponent(GameComponentsLookup.SwapPlayerCommand); } }
    public bool hasSwapPlayerCommand { get { return HasComponent(GameComponentsLookup.SwapPlayerCommand); } }

    /// <summary>
    /// Stored as given; this class never expires the command.
    /// </summary>
    public void AddSwapPlayerCommand(float newLifetime) {
        var index = GameComponentsLookup.SwapPlayerCommand;
        var component = (SwapPlayerCommandComponent)CreateComponent(index, typeof(SwapPlayerCommandComponent));
        component.lifetime = newLifetime;
        AddComponent(index, component);
    }

    public void ReplaceSwapPlayerCommand(float newLifetime) {
        var index = GameComponentsLookup.SwapPlayerCommand;
        var component = (SwapPlayerCommandComponent)CreateComponent(index, typeof(SwapPlayerCommandComponent));
        component.lifetime = newLifetime;
        ReplaceComponent(index, component);
    }

    public void RemoveSwapPlayerCommand() {
        RemoveComponent(GameComponentsLookup.SwapPlayerCommand);
    }

    /// <summary>
    /// Returns the teleport command holding a target position.
    /// </summary>
    public TeleportCommandComponent teleportCommand { get { return (TeleportCommandComponent)GetComponent(GameComponentsLookup.TeleportCommand); } }
    public bool hasTeleportCommand { get { return HasComponent(GameComponentsLookup.TeleportCommand); } }

    /// <summary>
    /// The Vector3 is copied in. Position itself does not change until something else calls
    /// ReplacePosition.
    /// </summary>
    public void AddTeleportCommand(Vector3 newPosition) {
        var index = GameComponentsLookup.TeleportCommand;
        var component = (TeleportCommandComponent)CreateComponent(index, typeof(TeleportCommandComponent));
        component.position = newPosition;
        AddComponent(index, component);
    }

    public void ReplaceTeleportCommand(Vector3 newPosition) {
        var index = GameComponentsLookup.TeleportCommand;
        var component = (TeleportCommandComponent)CreateComponent(index, typeof(TeleportCommandComponent));
        component.position = newPosition;
        ReplaceComponent(index, component);
    }

    public void RemoveTeleportCommand() {
        RemoveComponent(GameComponentsLookup.TeleportCommand);
    }

    /// <summary>
    /// Returns the timed destroy component, whose field is remainingTime.
    /// </summary>
    public TimedDestroyComponent timedDestroy { get { return (TimedDestroyComponent)GetComponent(GameComponentsLookup.TimedDestroy); } }
    public bool hasTimedDestroy { get { return HasComponent(GameComponentsLookup.TimedDestroy); } }

    /// <summary>
    /// Nothing here counts the time down or sets isDestroyed when it reaches zero.
    /// </summary>
    public void AddTimedDestroy(float newRemainingTime) {
        var index = GameComponentsLookup.TimedDestroy;
        var component = (TimedDestroyComponent)CreateComponent(index, typeof(TimedDestroyComponent));
        component.remainingTime = newRemainingTime;
        AddComponent(index, component);
    }

    public void ReplaceTimedDestroy(float newRemainingTime) {
        var index = GameComponentsLookup.TimedDestroy;
        var component = (TimedDestroyComponent)CreateComponent(index, typeof(TimedDestroyComponent));
        component.remainingTime = newRemainingTime;
        ReplaceComponent(index, component);
    }

    public void RemoveTimedDestroy() {
        RemoveComponent(GameComponentsLookup.TimedDestroy);
    }

    /// <summary>
    /// Data-free shared instance for the TimerComplete flag.
    /// </summary>
    static readonly TimerCompleteComponent timerCompleteComponent = new TimerCompleteComponent();

    /// <summary>
    /// Independent of the Timer component; setting this does not touch timer.remainingTime.
    /// </summary>
    public bool isTimerComplete {
        get { return HasComponent(GameComponentsLookup.TimerComplete); }
        set {
            if (value != isTimerComplete) {
                var index = GameComponentsLookup.TimerComplete;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : timerCompleteComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the timer: remainingTime plus an update bool.
    /// </summary>
    public TimerComponent timer { get { return (TimerComponent)GetComponent(GameComponentsLookup.Timer); } }
    public bool hasTimer { get { return HasComponent(GameComponentsLookup.Timer); } }

    /// <summary>
    /// Both fields are stored as given; a negative remainingTime is accepted.
    /// </summary>
    public void AddTimer(float newRemainingTime, bool newUpdate) {
        var index = GameComponentsLookup.Timer;
        var component = (TimerComponent)CreateComponent(index, typeof(TimerComponent));
        component.remainingTime = newRemainingTime;
        component.update = newUpdate;
        AddComponent(index, component);
    }

    /// <summary>
    /// Example: ReplaceTimer(timer.remainingTime - 0.1f, timer.update) turns 0.5 into 0.4 and keeps
    /// update unchanged.
    /// </summary>
    public void ReplaceTimer(float newRemainingTime, bool newUpdate) {
        var index = GameComponentsLookup.Timer;
        var component = (TimerComponent)CreateComponent(index, typeof(TimerComponent));
        component.remainingTime = newRemainingTime;
        component.update = newUpdate;
        ReplaceComponent(index, component);
    }

    public void RemoveTimer() {
        RemoveComponent(GameComponentsLookup.Timer);
    }

    /// <summary>
    /// Data-free shared instance for the ToBeActivated flag.
    /// </summary>
    static readonly ToBeActivatedComponent toBeActivatedComponent = new ToBeActivatedComponent();

    /// <summary>
    /// Setting true does not change isActive; the two flags sit in separate slots.
    /// </summary>
    public bool isToBeActivated {
        get { return HasComponent(GameComponentsLookup.ToBeActivated); }
        set {
            if (value != isToBeActivated) {
                var index = GameComponentsLookup.ToBeActivated;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : toBeActivatedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Data-free shared instance for the ToBeDeactivated flag.
    /// </summary>
    static readonly ToBeDeactivatedComponent toBeDeactivatedComponent = new ToBeDeactivatedComponent();

    /// <summary>
    /// Independent of isToBeActivated; nothing here prevents both from being set at once.
    /// </summary>
    public bool isToBeDeactivated {
        get { return HasComponent(GameComponentsLookup.ToBeDeactivated); }
        set {
            if (value != isToBeDeactivated) {
                var index = GameComponentsLookup.ToBeDeactivated;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : toBeDeactivatedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component wrapping a GameTrigger.
    /// </summary>
    public TriggerComponent trigger { get { return (TriggerComponent)GetComponent(GameComponentsLookup.Trigger); } }
    public bool hasTrigger { get { return HasComponent(GameComponentsLookup.Trigger); } }

    /// <summary>
    /// Stored as given, without a null check.
    /// </summary>
    public void AddTrigger(GameTrigger newValue) {
        var index = GameComponentsLookup.Trigger;
        var component = (TriggerComponent)CreateComponent(index, typeof(TriggerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTrigger(GameTrigger newValue) {
        var index = GameComponentsLookup.Trigger;
        var component = (TriggerComponent)CreateComponent(index, typeof(TriggerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTrigger() {
        RemoveComponent(GameComponentsLookup.Trigger);
    }

    /// <summary>
    /// Returns the unit component, whose field is data.
    /// </summary>
    public UnitComponent unit { get { return (UnitComponent)GetComponent(GameComponentsLookup.Unit); } }
    public bool hasUnit { get { return HasComponent(GameComponentsLookup.Unit); } }

    /// <summary>
    /// The UnitData reference is stored as given.
    /// </summary>
    public void AddUnit(UnitData newData) {
        var index = GameComponentsLookup.Unit;
        var component = (UnitComponent)CreateComponent(index, typeof(UnitComponent));
        component.data = newData;
        AddComponent(index, component);
    }

    public void ReplaceUnit(UnitData newData) {
        var index = GameComponentsLookup.Unit;
        var component = (UnitComponent)CreateComponent(index, typeof(UnitComponent));
        component.data = newData;
        ReplaceComponent(index, component);
    }

    public void RemoveUnit() {
        RemoveComponent(GameComponentsLookup.Unit);
    }

    /// <summary>
    /// Returns the component holding a UnitFlags value, separate from the flags carried inside
    /// SetUnitFlags.
    /// </summary>
    public UnitFlagsComponent unitFlags { get { return (UnitFlagsComponent)GetComponent(GameComponentsLookup.UnitFlags); } }
    public bool hasUnitFlags { get { return HasComponent(GameComponentsLookup.UnitFlags); } }

    public void AddUnitFlags(UnitFlags newValue) {
        var index = GameComponentsLookup.UnitFlags;
        var component = (UnitFlagsComponent)CreateComponent(index, typeof(UnitFlagsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// The value is written whole; derive it from unitFlags.value to keep the parts that should not
    /// change.
    /// </summary>
    public void ReplaceUnitFlags(UnitFlags newValue) {
        var index = GameComponentsLookup.UnitFlags;
        var component = (UnitFlagsComponent)CreateComponent(index, typeof(UnitFlagsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnitFlags() {
        RemoveComponent(GameComponentsLookup.UnitFlags);
    }

    /// <summary>
    /// Returns the unit level, a single int.
    /// </summary>
    public UnitLevelComponent unitLevel { get { return (UnitLevelComponent)GetComponent(GameComponentsLookup.UnitLevel); } }
    public bool hasUnitLevel { get { return HasComponent(GameComponentsLookup.UnitLevel); } }

    /// <summary>
    /// No range is enforced, so zero and negative levels are accepted.
    /// </summary>
    public void AddUnitLevel(int newValue) {
        var index = GameComponentsLookup.UnitLevel;
        var component = (UnitLevelComponent)CreateComponent(index, typeof(UnitLevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUnitLevel(int newValue) {
        var index = GameComponentsLookup.UnitLevel;
        var component = (UnitLevelComponent)CreateComponent(index, typeof(UnitLevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnitLevel() {
        RemoveComponent(GameComponentsLookup.UnitLevel);
    }

    /// <summary>
    /// Returns the unit size as a float, a slot separate from the Vector2 Size.
    /// </summary>
    public UnitSizeComponent unitSize { get { return (UnitSizeComponent)GetComponent(GameComponentsLookup.UnitSize); } }
    public bool hasUnitSize { get { return HasComponent(GameComponentsLookup.UnitSize); } }

    /// <summary>
    /// Stored without validation.
    /// </summary>
    public void AddUnitSize(float newValue) {
        var index = GameComponentsLookup.UnitSize;
        var component = (UnitSizeComponent)CreateComponent(index, typeof(UnitSizeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUnitSize(float newValue) {
        var index = GameComponentsLookup.UnitSize;
        var component = (UnitSizeComponent)CreateComponent(index, typeof(UnitSizeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnitSize() {
        RemoveComponent(GameComponentsLookup.UnitSize);
    }

    /// <summary>
    /// Returns the component holding a UnitTypes value.
    /// </summary>
    public UnitTypeFilterComponent unitTypeFilter { get { return (UnitTypeFilterComponent)GetComponent(GameComponentsLookup.UnitTypeFilter); } }
    public bool hasUnitTypeFilter { get { return HasComponent(GameComponentsLookup.UnitTypeFilter); } }

    /// <summary>
    /// Stored as given.
    /// </summary>
    public void AddUnitTypeFilter(UnitTypes newValue) {
        var index = GameComponentsLookup.UnitTypeFilter;
        var component = (UnitTypeFilterComponent)CreateComponent(index, typeof(UnitTypeFilterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUnitTypeFilter(UnitTypes newValue) {
        var index = GameComponentsLookup.UnitTypeFilter;
        var component = (UnitTypeFilterComponent)CreateComponent(index, typeof(UnitTypeFilterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnitTypeFilter() {
        RemoveComponent(GameComponentsLookup.UnitTypeFilter);
    }

    /// <summary>
    /// Returns the component wrapping a UnitViewController.
    /// </summary>
    public UnitViewControllerComponent unitViewController { get { return (UnitViewControllerComponent)GetComponent(GameComponentsLookup.UnitViewController); } }
    public bool hasUnitViewController { get { return HasComponent(GameComponentsLookup.UnitViewController); } }

    /// <summary>
    /// Stored as given, without a null check.
    /// </summary>
    public void AddUnitViewController(UnitViewController newValue) {
        var index = GameComponentsLookup.UnitViewController;
        var component = (UnitViewControllerComponent)CreateComponent(index, typeof(UnitViewControllerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUnitViewController(UnitViewController newValue) {
        var index = GameComponentsLookup.UnitViewController;
        var component = (UnitViewControllerComponent)CreateComponent(index, typeof(UnitViewControllerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnitViewController() {
        RemoveComponent(GameComponentsLookup.UnitViewController);
    }

    /// <summary>
    /// Returns the VFX component: a VFXData and a VFX view.
    /// </summary>
    public VFXComponent vFX { get { return (VFXComponent)GetComponent(GameComponentsLookup.VFX); } }
    public bool hasVFX { get { return HasComponent(GameComponentsLookup.VFX); } }

    /// <summary>
    /// Both references are stored as given; nothing checks that the view matches the data.
    /// </summary>
    public void AddVFX(VFXData newData, VFX newView) {
        var index = GameComponentsLookup.VFX;
        var component = (VFXComponent)CreateComponent(index, typeof(VFXComponent));
        component.data = newData;
        component.view = newView;
        AddComponent(index, component);
    }

    public void ReplaceVFX(VFXData newData, VFX newView) {
        var index = GameComponentsLookup.VFX;
        var component = (VFXComponent)CreateComponent(index, typeof(VFXComponent));
        component.data = newData;
        component.view = newView;
        ReplaceComponent(index, component);
    }

    public void RemoveVFX() {
        RemoveComponent(GameComponentsLookup.VFX);
    }

    /// <summary>
    /// Returns the view component: a GameObject and a Transform.
    /// </summary>
    public ViewComponent view { get { return (ViewComponent)GetComponent(GameComponentsLookup.View); } }
    public bool hasView { get { return HasComponent(GameComponentsLookup.View); } }

    /// <summary>
    /// The two references are stored independently; nothing here checks that newTransform belongs
    /// to newGameObject.
    /// </summary>
    public void AddView(GameObject newGameObject, Transform newTransform) {
        var index = GameComponentsLookup.View;
        var component = (ViewComponent)CreateComponent(index, typeof(ViewComponent));
        component.gameObject = newGameObject;
        component.transform = newTransform;
        AddComponent(index, component);
    }

    public void ReplaceView(GameObject newGameObject, Transform newTransform) {
        var index = GameComponentsLookup.View;
        var component = (ViewComponent)CreateComponent(index, typeof(ViewComponent));
        component.gameObject = newGameObject;
        component.transform = newTransform;
        ReplaceComponent(index, component);
    }

    public void RemoveView() {
        RemoveComponent(GameComponentsLookup.View);
    }

    /// <summary>
    /// Returns the component wrapping a StatModifier.
    /// </summary>
    public WaterWalkingStatModComponent waterWalkingStatMod { get { return (WaterWalkingStatModComponent)GetComponent(GameComponentsLookup.WaterWalkingStatMod); } }
    public bool hasWaterWalkingStatMod { get { return HasComponent(GameComponentsLookup.WaterWalkingStatMod); } }

    /// <summary>
    /// The modifier is stored as given; adding it does not apply it to the stats component.
    /// </summary>
    public void AddWaterWalkingStatMod(StatModifier newValue) {
        var index = GameComponentsLookup.WaterWalkingStatMod;
        var component = (WaterWalkingStatModComponent)CreateComponent(index, typeof(WaterWalkingStatModComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWaterWalkingStatMod(StatModifier newValue) {
        var index = GameComponentsLookup.WaterWalkingStatMod;
        var component = (WaterWalkingStatModComponent)CreateComponent(index, typeof(WaterWalkingStatModComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWaterWalkingStatMod() {
        RemoveComponent(GameComponentsLookup.WaterWalkingStatMod);
    }

    /// <summary>
    /// Returns the weapon component, which wraps WeaponItemData.
    /// </summary>
    public WeaponComponent weapon { get { return (WeaponComponent)GetComponent(GameComponentsLookup.Weapon); } }
    public bool hasWeapon { get { return HasComponent(GameComponentsLookup.Weapon); } }

    /// <summary>
    /// The item data reference is stored as given.
    /// </summary>
    public void AddWeapon(WeaponItemData newValue) {
        var index = GameComponentsLookup.Weapon;
        var component = (WeaponComponent)CreateComponent(index, typeof(WeaponComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWeapon(WeaponItemData newValue) {
        var index = GameComponentsLookup.Weapon;
        var component = (WeaponComponent)CreateComponent(index, typeof(WeaponComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if no weapon is attached; guard with hasWeapon.
    /// </summary>
    public void RemoveWeapon() {
        RemoveComponent(GameComponentsLookup.Weapon);
    }
}
