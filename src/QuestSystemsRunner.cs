/*
 * Builds and initializes the quest systems and attaches each child QuestController to its quest
 * entity. It spawns the child NPCs instantly and then runs the systems every frame.
 */
using CatQuest.Data;
using UnityEngine;

public class QuestSystemsRunner : MonoBehaviour {
    public QuestSystems systems;

    #region Monobehaviour

    private void Start() {
        Debug.Log("QuestSystemsRunner::Start");

        systems = new QuestSystems(Contexts.sharedInstance);
        systems.Initialize();

        // Runs after Initialize, because the quest entities these controllers attach to are
        // created there.
        var controllers = GetComponentsInChildren<QuestController>();
        foreach (var controller in controllers) {
            var e = Contexts.sharedInstance.quest.GetEntityWithQuestID(controller.questID);
            e.AddQuestController(controller);
        }

        var spawners = GetComponentsInChildren<NPCSpawner>();
        foreach (var spawner in spawners) {
            spawner.Spawn(0);
        }
    }

    private void Update() {
        systems.Execute();
    }

    #endregion
}
