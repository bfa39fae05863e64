/*
 * Turns a GameTrigger into an objective that clears when a monster with a given UnitData enters or
 * leaves it. Awake keeps the trigger inactive. On entry the trigger is filtered to monsters,
 * activated and tracked, and a listener is added to the one event chosen by activationType. A
 * matching monster runs Cleanup, sends objectiveCleared and finishes the action. OnExit and OnEnd
 * run the same Cleanup.
 */
using HutongGames.PlayMaker;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class ObjectiveMonsterTrigger : ObjectiveActionBase
    {
        public FsmEvent objectiveCleared;
        [RequiredField]
        public GameTrigger trigger;
        public TriggerActivationEnum activationType;
        public UnitData unitData;

        public override void Reset()
        {
            objectiveCleared = null;
            trigger = null;
            activationType = TriggerActivationEnum.Enter;
        }

        public override void Awake()
        {
            trigger.Deactivate();
        }

        public override void OnEnter()
        {
            base.OnEnter();

            trigger.filterType = TriggerFilterEnum.Monster;
            trigger.Activate();
            // Only Enter and Exit add a listener. Cleanup uses the same switch, so the listener it
            // removes matches the one added here.
            switch(activationType)
            {
                case TriggerActivationEnum.Enter:
                    trigger.OnTriggerEnter.AddListener(OnTrigger);
                    break;
                case TriggerActivationEnum.Exit:
                    trigger.OnTriggerExit.AddListener(OnTrigger);
                    break;
            }
            
            TrackObjective(trigger.transform);
        }

        public override void OnExit()
        {
            Cleanup();
        }

        public override void OnEnd()
        {
            Cleanup();
        }

        void OnTrigger(GameEntity triggeringEntity)
        {
            // A monster matches only if its unit data equals unitData. Any other monster in the
            // trigger is ignored.
            if (triggeringEntity.unit.data == unitData)
                ObjectiveCleared();
        }

        void ObjectiveCleared()
        {
            Cleanup();

            if (objectiveCleared != null)
                Fsm.Event(objectiveCleared);

            Finish();
        }

        void Cleanup()
        {
            trigger.Deactivate();
            switch (activationType)
            {
                case TriggerActivationEnum.Enter:
                    trigger.OnTriggerEnter.RemoveListener(OnTrigger);
                    break;
                case TriggerActivationEnum.Exit:
                    trigger.OnTriggerExit.RemoveListener(OnTrigger);
                    break;
            }

            UntrackObjective(trigger.transform);
        }
    }
}
