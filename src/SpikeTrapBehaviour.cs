using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Gardaro.Core;
#if UNITY_EDITOR
using CatQuest.Editor;
using UnityEditor;
#endif

public class SpikeBehaviour : PoolableMonoBehaviour
{
    public Animator animator;
    public SpriteRenderer sprite;

    static int onHash = Animator.StringToHash("cave_trap_spike_on");
    static int offHash = Animator.StringToHash("cave_trap_spike_off");

    public void OnSpike()
    {
        animator.Play(onHash);
    }

    public void OffSpike()
    {
        animator.Play(offHash);
    }

    protected internal override void OnCreateInstance()
    {
        animator.enabled = false;
    }

    // called when taken from pool
    protected internal override void OnGetInstance()
    {
        animator.enabled = true;
    }

    // called when released, before return in pool
    protected internal override void OnReturnInstance()
    {
        animator.enabled = false;
    }
}

public class SpikeTrapBehaviour : PoolableMonoBehaviour, IKilledListener
{
    [HideInInspector]
    public bool isLive;
    [HideIf("alwaysLive", true)]
    public bool activateOnTouch;
    [ShowIf("activateOnTouch", true)]
    public float hideDelay;
    [Tooltip("Set if trap is always live and active")]
    [HideIf("activateOnTouch", true)]
    public bool alwaysLive;

    [HideIf("alwaysLive", true)]
    [HideIf("activateOnTouch", true)]
    public bool startLive;
    public float damageInterval;
    [HideInInspector] public GameEntity source;
    public int touchActivators;

    [HideIf("alwaysLive", true)]
    [HideIf("activateOnTouch", true)]
    public List<float> durations = new List<float>();

    float timeElapsed;
    int durationIndex;
    float targetDuration;
    bool liveDesired;
    bool activated;
    Vector3 cachedScale;

    public List<GameEntity> triggeringEntities = new List<GameEntity>();

    [Required]
    [SerializeField] Collider2D collider;
    [SerializeField] RendererVisibility rendererVisibility;
    [SerializeField] Animation animation;
    [SerializeField] SpriteRenderer trap;
    [SerializeField] SpriteRenderer[] spikes;
    [SerializeField] AnimationClip spikesAppearClip;
    [SerializeField] AnimationClip spikesDisappearClip;
    [SerializeField] AnimationClip trapWarningClip;
    [SerializeField] Transform[] spikePositions;

    bool p1Activated;
    bool p2Activated;

    public void Setup()
    {
        collider.enabled = true;
        timeElapsed = 0;

        if (alwaysLive)
        {
            isLive = true;
            ShowSpikes();
        }
        else
        {
            isLive = startLive;
            if (startLive)
            {
                ShowSpikes();
            }
            else
            {
                HideSpikes();
            }

            durationIndex = 0;
            if (durations.Count > 0)
            {
                targetDuration = durations[durationIndex];
            }
            else
            {
                enabled = false;
            }
        }
    }

    public void DoUpdate()
    {
        if (isLive)
        {
            foreach (var e in triggeringEntities)
            {
                if (Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotBeSpiked))
                    continue;

                DoDamageToTarget(e);

                Contexts.sharedInstance.game.CreateTimedSetUnitFlagCommand(e, UnitFlags.CannotBeSpiked, damageInterval);
            }
        }

        if (alwaysLive)
            return;

        // if the trap is activate-on-touch, then make it active for
        // a number of seconds before hiding
        if (activateOnTouch)
        {
            if (isLive && !activated)
            {
                if (hideDelay == 0)
                {
                    alwaysLive = true;
                    return;
                }

                timeElapsed += Time.deltaTime;
                if (timeElapsed >= hideDelay)
                {
                    HideSpikes();
                    timeElapsed = 0;
                }
            }

            return;
        }

        timeElapsed += Time.deltaTime;

        if (timeElapsed >= targetDuration)
        {
            // remove the overshot amount so we don't drift
            timeElapsed -= targetDuration;

            durationIndex++;
            if (durationIndex >= durations.Count)
            {
                durationIndex = 0;
                liveDesired = startLive;
            }
            else
            {
                liveDesired = !isLive;
            }

            targetDuration = durations[durationIndex];

            if (liveDesired == isLive)
                return;

            if (liveDesired)
            {
                ShowWarning();
            }
            else
            {
                HideSpikes();
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        var obj = other.gameObject;
        var target = UnboxTarget(obj);
        if (target == null) return;
        ProcessEntityEntry(target);
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        var target = UnboxTarget(other.gameObject);
        if (target != null) 
            ProcessEntityExit(target);
    }

    GameEntity UnboxTarget(GameObject target)
    {
        var controller = target.GetComponentInParent<UnitViewController>();
        return controller != null ? controller.entity : null;
    }

    public void ShowWarning()
    {
        PlayAnimationClip(trapWarningClip);
    }

    public void ShowSpikes()
    {
        isLive = true;
        PlayAnimationClip(spikesAppearClip);

        if (rendererVisibility.isVisible)
        {
            var config = Contexts.sharedInstance.config.gameConfig.value;
            Contexts.sharedInstance.audio.CreateSFX(config.sounds.spikeTrapActivate);
        }
    }

    public void HideSpikes()
    {
        isLive = false;
        PlayAnimationClip(spikesDisappearClip);
    }

    void DoDamageToTarget(GameEntity target)
    {
        if (target.isAIPlayer)
            return;

        if (target.isKilled || Utils.HasUnitFlag(target.unitFlags.value, UnitFlags.CannotTakeDamage))
            return;

        // Anyone who can't be spiked deserves to live
        if (Utils.HasUnitConstraint(target.unit.data.unitConstraints, UnitConstraints.CannotBeSpiked))
            return;

        // Ignore if the player is in a menu
        if (target.isPlayerControlled && Contexts.sharedInstance.input.inputState.value != InputState.World)
            return;

        var globals = Contexts.sharedInstance.config.gameConfig.value.globalSpikeTrapSettings;

        float percentageDamage = target.isPlayerControlled ? globals.percentageDamageToPlayer : globals.percentageDamageToEnemy;
        int health = target.stats.health.Value;
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer && target.isMonster)
        {
            health = Mathf.CeilToInt(health * Contexts.sharedInstance.config.gameConfig.value.coopHealthModifier);
        }
        int damage = Mathf.Max(Mathf.CeilToInt(health * percentageDamage), 1);
        Contexts.sharedInstance.combat.CreateDamage(source, target, damage, DamageType.Neutral);

        var config = Contexts.sharedInstance.config.gameConfig.value;
        Contexts.sharedInstance.audio.CreateSFX(config.monsterHit);
    }

    public void InitializeSpikes()
    {
        trap.transform.localPosition = new Vector3(0, 0, -0.07f);
        trap.color = new Color(0, 0, 0, 1);

        for (int i = 0; i < spikes.Length; ++i)
        {
            var pos = spikePositions[i];
            pos.transform.rotation = Quaternion.Euler(Vector3.zero);
            var spike = spikes[i];
            spike.transform.localRotation = Quaternion.Euler(Camera.main.transform.localEulerAngles);
            spike.sortingOrder = Formula.GetSortingOrder(spike.transform.position.y);

        }
    }

    protected internal override void OnCreateInstance()
    {
        cachedScale = transform.localScale;
    }

    // called when taken from pool
    protected internal override void OnGetInstance()
    {
    }

    // called when released, before return in pool
    protected internal override void OnReturnInstance()
    {
        isLive = false;
        collider.enabled = false;
        transform.localScale = cachedScale;
    }

    bool IsActivationEntity(GameEntity target)
    {
        return !target.isMonster && !target.isAIPlayer;
    }

    bool WasActivationEntity(GameEntity target)
    {
        if (!target.hasPlayerId)
            return false;

        if (target.playerId.value == 0)
            return p1Activated;

        return p2Activated;
    }

    void IKilledListener.OnKilled(GameEntity entity)
    {
        ProcessEntityExit(entity);
    }

    void ProcessEntityExit(GameEntity entity)
    {
        if (activateOnTouch)
        {
            if (IsActivationEntity(entity) || WasActivationEntity(entity))
            {
                if (entity.hasKilledListener && entity.killedListener.value.Contains(this))
                {
                    touchActivators--;

                    entity.RemoveKilledListener(this, true);

                    UpdateActivatingEntites(entity, false);
                }
            }

            if (touchActivators == 0)
                activated = false;
        }

        triggeringEntities.Remove(entity);
    }

    void ProcessEntityEntry(GameEntity entity)
    {
        if (activateOnTouch)
        {
            bool isActivator = IsActivationEntity(entity);

            if (!activated && isActivator)
            {
                if (!isLive)
                {
                    ShowWarning();
                }

                UpdateActivatingEntites(entity, true);
            }

            if (isActivator)
            {
                touchActivators++;

                entity.AddKilledListener(this);
            }
        }

        triggeringEntities.Add(entity);
    }

    void PlayAnimationClip(AnimationClip clip)
    {
        animation.clip = clip;
        animation.Play(PlayMode.StopAll);
    }

    void UpdateActivatingEntites(GameEntity entity, bool activate)
    {
        if (!entity.hasPlayerId)
            return;

        if (entity.playerId.value == 0)
        {
            p1Activated = activate;
        }
        else
        {
            p2Activated = activate;
        }

        activated = p1Activated || p2Activated;
    }
}
