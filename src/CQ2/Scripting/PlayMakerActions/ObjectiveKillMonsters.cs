/*
 * Counts monster kills reported by a UnitSpawner and clears the objective when the tally reaches
 * count. OnEnter zeroes counted, listens to the spawner and tracks it through the QuestController
 * on the same GameObject. OnExit undoes both steps.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class ObjectiveKillMonsters : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(UnitSpawner))]
        public FsmObject unitSpawner;
        public FsmInt count;
        public FsmInt counted;
        public FsmEvent objectiveCleared;

        UnitSpawner spawner { get { return unitSpawner.RawValue as UnitSpawner; } }

        QuestController controller;

        public override void Reset()
        {
            unitSpawner = null;
            count = 0;
            counted = 0;
        }

        public override void OnEnter()
        {
            // The controller is looked up on each entry, and OnExit uses that same reference.
            controller = Fsm.GameObject.GetComponent<QuestController>();
            counted.Value = 0;

            spawner.OnMonsterKilled.AddListener(Spawner_OnMonsterKilled);
            controller.TrackObjective(spawner.transform, true);
        }
            
        public override void OnExit()
        {
            spawner.OnMonsterKilled.RemoveListener(Spawner_OnMonsterKilled);
            controller.UntrackObjective(spawner.transform);
        }

        void Spawner_OnMonsterKilled(UnitSpawner spawner)
        {
            counted.Value++;

            // The check is for equality after each kill. With count set to 3, the third kill sends
            // objectiveCleared and finishes the action.
            if (counted.Value == count.Value)
            {
                if (objectiveCleared != null)
                    Fsm.Event(objectiveCleared);

                Finish();
            }
        }
        
    }
}
