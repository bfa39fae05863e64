using System;
using System.Collections.Generic;
using System.Linq;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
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
    /// A machine's graph as PlayMaker's editor makes it: its states (see State), the first one to
    /// start in.
    /// </summary>
    public static PlayMakerFSM Graph(PlayMakerFSM machine, params (string name, FsmStateAction[] actions, string[] transitions)[] states)
    {
        var list = BootFixture.Get<List<FsmState>>(machine.Fsm, "states");
        list.Clear();
        foreach (var (name, actions, transitions) in states)
            list.Add(new FsmState(machine.Fsm, name, actions)
            {
                Transitions = transitions.Select(t => t.Split('>')).Select(t => new FsmTransition { FsmEvent = FsmEvent.GetFsmEvent(t[0]), ToState = t[1] }).ToArray()
            });
        machine.Fsm.StartState = states[0].name;
        return machine;
    }

    /// <summary>A state of a graph with its actions; each "EVENT>State" is a transition out of it.</summary>
    public static (string, FsmStateAction[], string[]) State(string name, FsmStateAction[] actions, params string[] transitions)
    {
        return (name, actions, transitions);
    }

    /// <summary>A scene object with a trigger of type T on a circle collider, at the position (built with the overworld, or under root).</summary>
    public T Trigger<T>(string name, Vector3 position, GameObject root = null) where T : GameTrigger
    {
        var go = BootFixture.Child(root ?? Scene, name);
        go.transform.position = position;
        go.AddComponent<CircleCollider2D>();
        var trigger = go.AddComponent<T>();
        return trigger;
    }

    /// <summary>
    /// A quest giver in the scene's givers container, at the position: its interactable, and its
    /// machine that starts the quest once a hero talks to it.
    /// </summary>
    public QuestGiver Giver(QuestID quest, Vector3 position)
    {
        var interactable = Trigger<Interactable>(quest.name + "Giver", position, BootFixture.Get<GameObject>(SceneController, "questGiversContainer"));
        var giver = interactable.gameObject.AddComponent<QuestGiver>();
        giver.questID = quest;
        BootFixture.Set(giver, "interactable", interactable);
        var machine = giver.GetComponent<PlayMakerFSM>();
        BootFixture.Set(giver, "fsm", machine);
        Graph(machine,
            State("Wait", new FsmStateAction[] { new ObjectInteract { interactable = new FsmObject { Value = interactable }, OnInteractEvent = FsmEvent.GetFsmEvent("TALKED") } }, "TALKED>Start"),
            State("Start", new FsmStateAction[] { new QuestStartQuest { questID = new FsmObject { Value = quest } } }));
        return giver;
    }

    /// <summary>The unit's body enters the trigger: the engine's message to it.</summary>
    public static void Touch(Component trigger, GameEntity unit)
    {
        EngineLoop.Send(trigger.gameObject, "OnTriggerEnter2D", unit.unitViewController.value.rbCollider);
    }

    /// <summary>The rows of parts that the panels' prefabs list (the editor fills these lists).</summary>
    static void PanelParts(MasterPanelViewController panels)
    {
        Parts<IconText>(panels.item, "iconTexts", 5);
    }

    /// <summary>
    /// The rows of parts that the inventory and upgrade prefabs list: a tab per tab type, a cell per
    /// grid place, a sort button per sort type; the upgrade panel's page indicator's image.
    /// </summary>
    static void InventoryParts(GameObject inventory, GameObject upgradePanel)
    {
        foreach (PagerViewController pager in upgradePanel.GetComponentsInChildren<PagerViewController>(true))
            BootFixture.Get<GameObject>(pager, "pageIndicatorPrefab").AddComponent<UnityEngine.UI.Image>();
        Parts<GridCellViewController>(upgradePanel.GetComponentInChildren<UpgradeGridViewController>(true), "gridCellViewControllers", 12);
        Parts<SortButton>(upgradePanel.GetComponentInChildren<SortTabViewController>(true), "sortButtons", 4);
        Parts<InventoryTab>(inventory.GetComponentInChildren<TabsViewControllerV2>(true), "tabs", 4);
        Parts<GridCellViewController>(inventory.GetComponentInChildren<GridViewController>(true), "gridCellViewControllers", 12);
        Parts<SortButton>(inventory.GetComponentInChildren<SortTabViewController>(true), "sortButtons", 4);
    }

    /// <summary>The component's list or array field given count wired children of type T.</summary>
    static void Parts<T>(Component owner, string field, int count) where T : Component
    {
        var parts = Enumerable.Range(0, count).Select(i => BootFixture.Wired(BootFixture.Child(owner.gameObject, field + i).AddComponent<T>())).ToList();
        var info = owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        info.SetValue(owner, info.FieldType.IsArray ? (object)parts.ToArray() : parts);
    }

    /// <summary>
    /// A dungeon scene as the editor saves it, built as the engine loads it by name: its
    /// SceneController with containers and spawn points, and the content.
    /// </summary>
    public SceneData Dungeon(string name, Action<GameObject> content)
    {
        SceneData data = BootFixture.Scene(name);
        Boot.SceneContent[name] = () =>
        {
            GameObject root = BootFixture.Child(null, name);
            root.SetActive(false);
            var controller = BootFixture.Wired(root.AddComponent<SceneController>());
            BootFixture.Set(controller, "sceneData", data);
            // Only the overworld marks its portals on the map.
            BootFixture.Set(controller, "metaIcons", null);
            content(root);
            root.SetActive(true);
        };
        return data;
    }

    /// <summary>A portal (in the overworld, or under root), with the spawn points that its arrivals take below it.</summary>
    public PortalTrigger Portal(string name, Vector3 position, PortalID id, GameObject root = null)
    {
        var portal = Trigger<PortalTrigger>(name, position, root);
        portal.portalID = id;
        portal.p1SpawnPoint = BootFixture.Child(portal.gameObject, "P1").transform;
        portal.p1SpawnPoint.position = position + Vector3.down;
        portal.p2SpawnPoint = BootFixture.Child(portal.gameObject, "P2").transform;
        portal.p2SpawnPoint.position = position + new Vector3(-1f, -1f, 0f);
        return portal;
    }
}
