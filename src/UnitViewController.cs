/*
 * Binds one game entity to a pooled Unity object that holds its physics body, hit and click
 * colliders, combat and aggro sensors, and a separately pooled visual model. The lifecycle starts
 * with Initialize, which links the entity and sets sizes, layers and mass by unit role. Activate
 * then enables the colliders and attaches the model, and Execute is called each frame to keep the
 * model, sorting order and quest marker on the body. Deactivate disables everything and fades the
 * model out, and TearDown or a return to the pool undoes the links. Death, teleport and squash
 * effects run through the model's animator, tweens and animation events, and they report progress
 * by setting unitFlags on the entity.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Entitas;
using Entitas.Unity;
using Gardaro.Core;
using Sirenix.OdinInspector;
using System;
using System.Collections;
using UnityEngine;

using CatQuest.Data;

[Game]
public class UnitViewController : PoolableMonoBehaviour, IInCombatModeListener, IInCombatModeRemovedListener {
    #region Components

    [ShowInInspector]
    public Unit model { get; private set; }

    public GameEntity entity { get; private set; }

    public new Transform transform;
    public Rigidbody2D rb;
    public CircleCollider2D rbCollider;
    public CircleCollider2D hitbox;

    [SerializeField]
    private Transform clickboxContainer;
    /// <summary>
    /// This is a 3D collider, unlike the 2D ones around it, and SetClickboxSize rotates its
    /// container to match the main camera.
    /// </summary>
    public SphereCollider clickbox;
    public CircleCollider2D collectorBox;
    public CombatSensor combatSensor;
    [SerializeField]
    private AggroSensor aggroSensor;

    [SerializeField]
    private float shakeDuration;
    [SerializeField]
    private Vector3 shakeStrength;
    [SerializeField]
    private int shakeVibrato;
    [SerializeField]
    private float shakeRandomness;

    /// <summary>
    /// Set only at the end of Initialize and cleared by TearDown; Execute and OnReturnInstance both
    /// check it.
    /// </summary>
    public bool initialized;

    #endregion Components

    public void Initialize(GameEntity e) {
        entity = e;
        // Links the root, clickbox and hitbox objects, so each of the three can be traced back to
        // this entity. TearDown unlinks the same three.
        gameObject.Link(e);
        clickbox.gameObject.Link(e);
        hitbox.gameObject.Link(e);

        SetMoverSize(e.unit.data.moverSize);
        SetHitboxSize(e.unit.data.hitboxSize);
        combatSensor.Initialize(e);
        aggroSensor.Initialize(e);

        // The role blocks are separate ifs, so an entity with several role flags keeps the layers
        // and mass of the last block that matches.
        if (e.isNPC) {
            SetMoverLayer(Constants.Layer.NPCMover);
            SetHitboxLayer(Constants.Layer.Interactable);
            aggroSensor.Deactivate();
            // The large mass makes the NPC hard to push in dynamic collisions.
            rb.mass = 100000;
        }

        if (e.isMonster) {
            SetMoverLayer(Constants.Layer.Mover);
            SetHitboxLayer(Constants.Layer.MonsterHitbox);
            SetClickboxSize();
            // Only monsters register for combat-mode changes, which swap between the aggro sensor
            // and the combat sensor.
            e.AddInCombatModeListener(this);
            e.AddInCombatModeRemovedListener(this);
            rb.mass = 1f;
        }

        if (e.isPlayerControlled) {
            SetMoverLayer(Constants.Layer.PlayerMover);
            SetHitboxLayer(Constants.Layer.PlayerHitbox);
            SetClickboxEnabled(false);
            combatSensor.Activate();
            aggroSensor.Deactivate();
            if (!e.isAIPlayer) {
                SetCollectorboxEnabled(true);
            }

            // playerCollider exists only for player-controlled units, and SetPlayerColliderActive
            // depends on it. AI-controlled players get it in an inactive state.
            playerCollider = gameObject.AddComponent<PlayerCollider>();
            playerCollider.isActive = !e.isAIPlayer;
        }

        // Units with the CannotMove constraint get a kinematic body, which forces and collisions
        // do not move.
        bool cannotMove = Utils.HasUnitConstraint(e.unit.data.unitConstraints, UnitConstraints.CannotMove);
        if (cannotMove) {
            rb.bodyType = RigidbodyType2D.Kinematic;
        } else {
            rb.bodyType = RigidbodyType2D.Dynamic;
        }

        // TearDown removes this component again, so the add and remove must stay paired.
        e.AddRigidbody2D(rb);

        // Must be set before Activate, because its AttachModel reads this value. The spawner
        // reference is only read when the entity is active for a quest.
        isQuestObjective = entity.isActiveForQuest && !entity.spawnerRef.value.isOptional && !entity.spawnerRef.value.isHideMonsterTracker;
        initialized = true;
    }

    public void Execute() {
        if (!initialized) {
            return;
        }

        // The model is a separate pooled object, so its position is copied from the body every
        // frame. Its sorting order follows the y position and sits one above the base value.
        model.transform.position = transform.position;
        model.SetSortingOrder(Formula.GetSortingOrder(transform.position.y) + 1);

        //handle quest object position
        if (objectiveViewController != null) {
            objectiveViewController.transform.position = transform.position;
            objectiveViewController.sortingGroup.sortingOrder = Formula.GetSortingOrder(transform.position.y) + 1;
        }

        if (entity.isNPC) {
            GameEntity deejay = Contexts.sharedInstance.game.GetEntityWithPlayerId(PlayerId.Player1);
            GameEntity naomi = Contexts.sharedInstance.game.GetEntityWithPlayerId(PlayerId.Player2);
            // While the NPC moves it passes through both the Player1 and Player2 units, and
            // collisions resume once it stops. Both player entities must exist for this to work.
            Physics2D.IgnoreCollision(rbCollider, deejay.unitViewController.value.rbCollider, entity.isMoving);
            Physics2D.IgnoreCollision(rbCollider, naomi.unitViewController.value.rbCollider, entity.isMoving);
        }
    }

    public void TearDown() {
        gameObject.Unlink();
        clickbox.gameObject.Unlink();
        hitbox.gameObject.Unlink();
        combatSensor.TearDown();
        aggroSensor.TearDown();
        entity.RemoveRigidbody2D();
        entity = null;
        initialized = false;
    }

    #region Views

    #region Model

    private PlayerCollider playerCollider;
    private bool isQuestObjective;
    /// <summary>
    /// Quest marker that follows the unit; AttachModel creates it for quest objectives and
    /// DetachModel destroys it.
    /// </summary>
    private WorldUIQuestObjectiveViewController objectiveViewController;
    private bool hadSpellTint;

    private void AttachModel(UnitData data, float duration) {
        // A model that is still attached is detached at once, with zero fade, before a new one is
        // pulled from the pool.
        if (model != null) {
            Debug.LogWarningFormat("UnitViewController {0}- warning for model already attached", gameObject.name);
            DetachModel(0);
        }

        model = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<Unit>(data.prefab);
        model.Initialize(entity);
        model.SetScale(data.scale);
        model.SetSkin(entity.unit.data.skin);
        model.FadeIn(duration);
        SetAnimatorState(Constants.AnimatorHash.IdleState);

        if (isQuestObjective) {
            objectiveViewController = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIQuestObjectiveViewController>();
            // Places the marker arrow 0.1 above the unit's height, so a size.y of 1.2 puts it at
            // 1.3.
            objectiveViewController.arrowTransform.localPosition = new Vector3(0,entity.unit.data.size.y + 0.1f,0);
        }
    }

    private void DetachModel(float duration) {
        if (model != null) {
            // Disables the animator before fading out. The reference is cleared right away, so the
            // null checks elsewhere treat the unit as having no model while it fades.
            model.animator.enabled = false;
            model.FadeOut(duration, true);
            model = null;
        }

        if (objectiveViewController != null) {
            objectiveViewController.Destroy();
            objectiveViewController = null;
        }
    }

    #endregion Model

    #region Collider

    protected void SetName(string name) {
        gameObject.name = name;
    }

    protected void SetMoverSize(float radius) {
        rbCollider.radius = radius;
    }

    protected void SetMoverLayer(int layer) {
        gameObject.layer = layer;
    }

    protected void SetHitboxSize(float radius) {
        hitbox.radius = radius;
    }

    protected void SetHitboxLayer(int layer) {
        hitbox.gameObject.layer = layer;
    }

    protected void SetClickboxSize() {
        clickbox.radius = entity.unit.data.clickboxRadius;
        clickbox.center = new Vector3(0, entity.unit.data.clickboxOffset, 0);
        // Aligning the container with the camera makes the y offset of the clickbox center run
        // along the camera's up axis.
        clickboxContainer.rotation = Camera.main.transform.rotation;
    }

    protected void SetClickboxEnabled(bool enabled) {
        clickbox.enabled = enabled;
    }

    public void SetCollectorboxEnabled(bool enabled) {
        collectorBox.gameObject.SetActive(enabled);
    }

    public void SetPlayerColliderActive(bool active) {
        playerCollider.isActive = active;
    }

    public void SetHitBoxEnabled(bool enabled) {
        hitbox.enabled = enabled;
    }

    #endregion Collider

    #region Monobehavior Events

    public void Activate(float duration) {
        rb.simulated = true;
        rbCollider.enabled = true;
        hitbox.enabled = true;
        // Only monsters get an enabled clickbox here. Activate relies on Initialize having set
        // entity.
        clickbox.enabled = entity.isMonster;
        collectorBox.enabled = true;

        AttachModel(entity.unit.data, duration);
    }

    public void Deactivate(float duration, bool destroy) {
        // Removes this unit from the sensedBy sources of every target its combat sensor holds.
        // Each such target must have a combat entity with SensedBy.
        foreach (GameEntity targetSensedBy in combatSensor.targets) {
            CombatEntity sensedByEntity = Contexts.sharedInstance.combat.GetEntityWithSensedBy(targetSensedBy);
            sensedByEntity.sensedBy.sources.Remove(entity);
        }

        rb.simulated = false;
        rbCollider.enabled = false;
        hitbox.enabled = false;
        clickbox.enabled = false;
        collectorBox.enabled = false;

        DetachModel(duration);
        if (destroy) {
            Destroy();
        }
    }

    protected internal override void OnCreateInstance() {
    }

    protected internal override void OnGetInstance() {
    }

    protected internal override void OnReturnInstance() {
        // Returning to the pool cleans up even without a call to Deactivate. The model is dropped
        // at once, and the entity is torn down if it is still initialized.
        if (model != null) {
            DetachModel(0);
        }
        if (initialized) {
            TearDown();
        }
    }

    #endregion Monobehavior Events

    #region Monobehavior Effects

    public void Squash() {
        // Kills any running tween on the model and resets scale to 1, keeping the facing sign of
        // x. It then squashes and returns, since two Yoyo loops go out and back. Facing left with
        // xAmount 1.2 and yAmount 0.8, it tweens to (-1.2, 0.8, 1) and back to (-1, 1, 1).
        model.transform.DOKill();
        int directionX = model.transform.localScale.x > 0 ? 1 : -1;
        Vector3 localScale = Vector3.one;
        localScale.x *= directionX;
        model.transform.localScale = localScale;
        GameConfigData.UnitViewSquashSettings settings = Contexts.sharedInstance.config.gameConfig.value.unitViewSquashSettings;
        model.transform.DOScale(new Vector3(directionX * settings.xAmount, settings.yAmount, 1), settings.duration)
            .SetEase(settings.easeType)
            .SetLoops(2, LoopType.Yoyo);
    }

    public void SwapTeleport() {
        // Sets CanSwapTeleport when the teleport-out animation ends and clears it when teleport-in
        // ends. Each handler unsubscribes itself, so it fires once per call.
        model.animationEventHandler.OnTeleportOutEnd += AnimationEventHandler_OnSwapTeleportOutEnd;
        model.animationEventHandler.OnTeleportInEnd += AnimationEventHandler_OnSwapTeleportInEnd;
        model.SetAnimatorState(Constants.AnimatorHash.SwapState);
    }
    public void Teleport(Vector3 position) {
        targetPosition = position;
        model.animationEventHandler.OnTeleportOutEnd += AnimationEventHandler_OnTeleportOutEnd;
        model.animationEventHandler.OnTeleportInEnd += AnimationEventHandler_OnTeleportInEnd;
        model.SetAnimatorState(Constants.AnimatorHash.TeleportState);
        // CannotTeleport is set at once and cleared only when the teleport-in animation ends. The
        // move itself is issued as a TeleportCommand to targetPosition when teleport-out ends.
        entity.unitFlags.value |= UnitFlags.CannotTeleport;
    }

    /// <summary>
    /// Holds the destination between the call to Teleport and the end of the teleport-out
    /// animation.
    /// </summary>
    private Vector3 targetPosition;

    private void AnimationEventHandler_OnTeleportOutEnd() {
        entity.ReplaceTeleportCommand(targetPosition);
        model.animationEventHandler.OnTeleportOutEnd -= AnimationEventHandler_OnTeleportOutEnd;
    }

    private void AnimationEventHandler_OnTeleportInEnd() {
        entity.unitFlags.value &= ~UnitFlags.CannotTeleport;
        model.animationEventHandler.OnTeleportInEnd -= AnimationEventHandler_OnTeleportInEnd;
    }

    private void AnimationEventHandler_OnSwapTeleportOutEnd() {
        entity.unitFlags.value |= UnitFlags.CanSwapTeleport;
        model.animationEventHandler.OnTeleportOutEnd -= AnimationEventHandler_OnSwapTeleportOutEnd;
    }

    private void AnimationEventHandler_OnSwapTeleportInEnd() {
        entity.unitFlags.value &= ~UnitFlags.CanSwapTeleport;
        model.animationEventHandler.OnTeleportInEnd -= AnimationEventHandler_OnSwapTeleportInEnd;
    }

    #endregion Monobehaviour Effects

    #region Animator

    /// <summary>
    /// Sets the animation state directly on the model, if one is attached.
    /// </summary>
    /// <param name="stateNameHash"></param>
    public void SetAnimatorState(int stateNameHash) {
        if (model != null) {
            model.SetAnimatorState(stateNameHash);
        }
    }

    /// <summary>
    /// Unlike SetAnimatorState and SetAnimatorSpeed, these methods assume a model is attached.
    /// </summary>
    public void SetAnimatorTrigger(int paramHash) {
        model.animator.SetTrigger(paramHash);
    }

    public void SetAnimatorBool(int paramHash, bool value) {
        model.animator.SetBool(paramHash, value);
    }

    public void SetAnimatorFloat(int paramHash, float value) {
        model.animator.SetFloat(paramHash, value);
    }

    public void SetAnimatorSpeed(float speed) {
        if (model != null) {
            model.animator.speed = speed;
        }
    }

    public void SetSkin(UnitSkinData data) {
        model.SetSkin(data);
    }

    public Animator GetAnimator() {
        return model.animator;
    }

    /// <summary>
    /// This plays a death animation based on the kind of unit.
    /// </summary>
    public void PlayDeathAnimation() {
        // Hit and click colliders are switched off first, so the dying unit takes no more hits or
        // clicks through them.
        SetClickboxEnabled(false);
        SetHitBoxEnabled(false);

        bool isGiant = entity.unit.data.isGiant;
        bool isBoss = entity.unit.data.isBoss;

        if (isGiant) {
            // Giants set CannotPlayDeathSFX and CannotPlayDeathVFX, and they spawn their own
            // bursts below.
            entity.unitFlags.value = Utils.SetUnitFlag(entity.unitFlags.value, UnitFlags.CannotPlayDeathSFX | UnitFlags.CannotPlayDeathVFX);
            model.animator.SetTrigger(Constants.AnimatorHash.DieTrigger);
            GameConfigData gameConfig = Contexts.sharedInstance.config.gameConfig.value;

            float fadeTime = isBoss ? gameConfig.animations.giantBossDeathFadeTime: gameConfig.animations.giantDeathFadeTime;
            // Spawns about ten bursts per second of fade, so a fadeTime of 2.5 gives 25 bursts.
            // Each burst has a random delay up to fadeTime and lands within 0.75 left or right of
            // the unit, from 0.5 below to 1.5 above it.
            for (int i = 0; i < 10 * fadeTime; i++) {
                Vector3 spawnPosition = entity.position.value;
                spawnPosition.x += UnityEngine.Random.value * 1.5f - 0.75f;
                spawnPosition.y += UnityEngine.Random.value * 2.0f - 0.5f;
                StartCoroutine(PlayDeathVFX(spawnPosition, UnityEngine.Random.value * fadeTime));
            }

            if (isBoss) {
                // Bosses set CannotSpawnDrops and spawn their drops inside the camera transition
                // instead. The pause and input push made here are undone by the Pop and unpause in
                // the inner callback, which also sets DieAnimEnded only after both transitions
                // finish.
                entity.unitFlags.value = Utils.SetUnitFlag(entity.unitFlags.value, UnitFlags.CannotSpawnDrops);
                Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
                Contexts.sharedInstance.audio.StopBGM(3f);
                Contexts.sharedInstance.audio.CreateSFX(gameConfig.sounds.bossGrowl);
                Contexts.sharedInstance.framework.cameraService.value.TransitionExit(Contexts.sharedInstance.config.gameConfig.value.cameraTransitions.deathOfBossFadeIn, () => {
                    entity.unitViewController.value.model.FadeOut(0, false);
                    ScriptingUtils.SpawnDrops(entity.unit.data, entity.unitLevel.value, entity.position.value);

                    Contexts.sharedInstance.framework.cameraService.value.TransitionEnter(Contexts.sharedInstance.config.gameConfig.value.cameraTransitions.deathOfBossFadeOut, () => {
                        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                        Contexts.sharedInstance.gameState.CreateUnpauseCommand();
                        entity.unitFlags.value = Utils.SetUnitFlag(entity.unitFlags.value, UnitFlags.DieAnimEnded);
                    });
                }, false);
            } else {
                //Start dying animation
                model.FadeOut(fadeTime, false);
                StartCoroutine(SetDieAnimFlag(entity, fadeTime));
            }
        } else if (model.name.Contains("Humanoid")) {
            model.animator.ResetTrigger(Constants.AnimatorHash.HitTrigger);
            model.animator.SetBool(Constants.AnimatorHash.IsRollingParam, false);
            model.animator.SetTrigger(Constants.AnimatorHash.DieTrigger);
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.monsterDeath);
        } else {
            // Other units play no death animation here: the animator stops and both the start and
            // end flags are set at once.
            model.animator.enabled = false;
            entity.unitFlags.value = Utils.SetUnitFlag(entity.unitFlags.value, UnitFlags.DieAnimStarted);
            entity.unitFlags.value = Utils.SetUnitFlag(entity.unitFlags.value, UnitFlags.DieAnimEnded);
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.monsterDeath);
        }
    }

    private IEnumerator PlayDeathVFX(Vector3 position, float delay) {
        yield return new WaitForSeconds(delay);
        Contexts.sharedInstance.game.CreateVFX(Contexts.sharedInstance.config.gameConfig.value.deathVFXData, position);
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.monsterDeath);
    }


    /// <summary>
    /// Takes the entity as a parameter, so the flag lands on the entity captured at the start, even
    /// if the field changes during the delay.
    /// </summary>
    private IEnumerator SetDieAnimFlag(GameEntity e, float delay) {
        yield return new WaitForSeconds(delay);
        e.unitFlags.value = Utils.SetUnitFlag(e.unitFlags.value, UnitFlags.DieAnimEnded);
    }

    #endregion Views

    #endregion

    #region IInCombatModeListener

    /// <summary>
    /// Combat mode hands sensing from the aggro sensor to the combat sensor, and removing combat
    /// mode reverses the handoff.
    /// </summary>
    public void OnInCombatMode(GameEntity entity) {
        aggroSensor.Deactivate();
        combatSensor.Activate();
    }

    #endregion

    #region IInCombatModeRemovedListener

    public void OnInCombatModeRemoved(GameEntity entity) {
        combatSensor.Deactivate();
        aggroSensor.Activate();
    }

    #endregion IInCombatModeRemovedListener
}
