/*
 * Wraps one pooled Behavior Designer tree. Load sets the external behavior once when the instance
 * is created, SetGameEntity binds it to an entity, EnableBehavior starts it, and Tick advances it
 * through the BehaviorManager. Destroy returns it to the pool by clearing isInUse and unlinking
 * it.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;
using Sirenix.OdinInspector;
using Entitas.Unity;

[RequireComponent(typeof(BehaviorTree))]
public class BehaviorTreeController : MonoBehaviour
{
    [ShowInInspector]
    [ReadOnly]
    [SerializeField]
    BehaviorTree bt;

    /// <summary>
    /// BehaviorTreeControllerPool sets and reads this to tell free instances from ones that are
    /// handed out.
    /// </summary>
    public bool isInUse;

    public void SetGameEntity(GameEntity entity)
    {
        gameObject.Link(entity);
        bt.SetVariableValue(Constants.Strings.GameEntity, entity);
        gameObject.name = entity.unit.data.name;
    }

    public void Tick()
    {
        BehaviorManager.instance.Tick(bt);
    }

    public void Load(ExternalBehavior externalBehavior)
    {
        bt.ExternalBehavior = externalBehavior;
        bt.EnableBehavior();
        bt.DisableBehavior();
        gameObject.name = externalBehavior.name;
    }

    [Button]
    public void EnableBehavior()
    {
        // Restarting on completion keeps the tree looping for as long as an entity owns it.
        bt.RestartWhenComplete = true;
        bt.EnableBehavior();
    }

    [Button]
    public void DisableBehavior()
    {
        bt.DisableBehavior();
    }

    public void Destroy()
    {
        DisableBehavior();
        isInUse = false;
        gameObject.Unlink();
        gameObject.name = "BehaviorTreeController";
    }
}
