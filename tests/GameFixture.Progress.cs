using System.Collections.Generic;
using System.Linq;
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>The editor content that the progress jobs need besides the overworld's: orbs, machines, triggers.</summary>
internal sealed partial class GameFixture
{
    /// <summary>
    /// A gold or exp orb as its prefab holds it: its clip's events go to the handler beside its
    /// legacy animation; the config's skins for it in every environment.
    /// </summary>
    GameObject CollectiblePrefab(string name, Collectible.CollectibleType type)
    {
        GameObject prefab = Prefab<Collectible>(name, typeof(CircleCollider2D));
        var collectible = prefab.GetComponent<Collectible>();
        collectible.type = type;
        var animation = BootFixture.Get<Animation>(collectible, "animation");
        animation.gameObject.AddComponent<CollectibleAnimationEventHandler>().collectible = collectible;
        var skins = Config.skins;
        if (type == Collectible.CollectibleType.GOLD)
            skins.grasslandGold = skins.desertGold = skins.dungeonGold = ScriptableObject.CreateInstance<SkinData_CollectibleGold>();
        else
            skins.grasslandExp = skins.desertExp = skins.dungeonExp = ScriptableObject.CreateInstance<SkinData_CollectibleExp>();
        return prefab;
    }

    /// <summary>
    /// A machine's graph as PlayMaker's editor makes it: the named states with their actions, the
    /// first one to start in; a state's "EVENT>State" entries are its transitions.
    /// </summary>
    public static PlayMakerFSM Graph(PlayMakerFSM machine, params (string name, FsmStateAction[] actions, string[] transitions)[] states)
    {
        Fsm fsm = machine.Fsm;
        var list = BootFixture.Get<List<FsmState>>(fsm, "states");
        list.Clear();
        foreach (var (name, actions, transitions) in states)
            list.Add(new FsmState(fsm, name, actions)
            {
                Transitions = transitions.Select(t => t.Split('>')).Select(t => new FsmTransition { FsmEvent = FsmEvent.GetFsmEvent(t[0]), ToState = t[1] }).ToArray()
            });
        fsm.StartState = states[0].name;
        return machine;
    }

    /// <summary>A scene object with a trigger of type T on a circle collider, at the position (built with the scene).</summary>
    public T Trigger<T>(string name, Vector3 position) where T : GameTrigger
    {
        var go = BootFixture.Child(Scene, name);
        go.transform.position = position;
        go.AddComponent<CircleCollider2D>();
        var trigger = go.AddComponent<T>();
        return trigger;
    }

    /// <summary>The unit's body enters the trigger: the engine's message to it.</summary>
    public static void Touch(Component trigger, GameEntity unit)
    {
        EngineLoop.Send(trigger.gameObject, "OnTriggerEnter2D", unit.unitViewController.value.rbCollider);
    }
}
