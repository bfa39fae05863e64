/*
 * Turns the spawners of one trial wave into an objective. OnEnter takes every UnitSpawner under
 * the wave object chosen by currentWave, resets each spawner entity's count, marks it active for
 * the quest and tracks it. Each cleared spawner is untracked. When all of them have cleared, the
 * action cleans up, sends objectiveCleared and finishes. An optional wave finishes the action at
 * once, while its spawners stay marked for the quest.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class TrialClearWave : ObjectiveActionBase
    {
        public FsmInt currentWave;

        /// <summary>
        /// HideIf calls IsOptional, so this event is hidden in the inspector whenever optional is
        /// set.
        /// </summary>
        [HideIf("IsOptional")]
        public FsmEvent objectiveCleared;
        public FsmBool optional;

        UnitSpawner[] spawners;
        /// <summary>
        /// Counts the spawners that have reported clearing, checked against the length of the
        /// spawners array.
        /// </summary>
        int spawnersCleared;

        public override void Reset()
        {
            objectiveCleared = null;
            optional = false;
        }

        public override void OnEnter()
        {
            base.OnEnter();

            var trialController = Fsm.GameObject.GetComponent<TrialController>();

            spawners = trialController.GetWaveObject(currentWave.Value).GetComponentsInChildren<UnitSpawner>();
    
            foreach (var spawner in spawners)
            {
                spawner.OnSpawnerCleared.AddListener(Spawner_OnSpawnerCleared);

                var spawnerEntity = Contexts.sharedInstance.game.GetEntityWithSpawner(spawner);
                spawnerEntity.spawner.currentCount = spawner.count;
                spawnerEntity.isActiveForQuest = true;
                spawnerEntity.isOptional = optional.Value;
                spawnerEntity.isHideMonsterTracker = hideMonsterTrackers;

                TrackObjective(spawner.transform, true);
            }

            spawnersCleared = 0;

            if (optional.Value)
                Finish();
        }

        public override void OnEnd()
        {
            // cleanup
            Cleanup();
        }

        void Spawner_OnSpawnerCleared(UnitSpawner spawner)
        {
            // Each spawner stops listening after its first clear, so it is counted only once.
            spawner.OnSpawnerCleared.RemoveListener(Spawner_OnSpawnerCleared);
            UntrackObjective(spawner.transform);

            spawnersCleared++;

            // Example: in a wave with three spawners, the third clear event reaches
            // AllSpawnersCleared.
            if (spawnersCleared == spawners.Length)
            {
                AllSpawnersCleared();
            }
        }

        void AllSpawnersCleared()
        {
            // cleanup
            Cleanup();

            // proceed
            if (objectiveCleared != null)
                Fsm.Event(objectiveCleared);

            Finish();
        }

        void Cleanup()
        {
            foreach (var spawner in spawners)
            {
                spawner.OnSpawnerCleared.RemoveListener(Spawner_OnSpawnerCleared);

                var spawnerEntity = Contexts.sharedInstance.game.GetEntityWithSpawner(spawner);
                // Cleanup only removes the quest flag. isOptional and the count set on entry are
                // left as they are.
                spawnerEntity.isActiveForQuest = false;

                UntrackObjective(spawner.transform);
            }
        }

        public bool IsOptional()
        {
            return optional.Value;
        }
    }
}
