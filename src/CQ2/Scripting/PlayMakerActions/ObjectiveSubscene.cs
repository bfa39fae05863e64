using HutongGames.PlayMaker;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
    /// <summary>
    /// Pushes a sub-scene for a sub-quest and, once that quest completes, pops back, teleports the
    /// players and clears.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class ObjectiveSubscene : FsmStateAction, IQuestCompletedListener, ITransitionExitEndedListener, ITransitionEnterEndedListener
    {
        [RequiredField]
        public SceneData sceneData;
        [RequiredField]
        public CameraTransitionData transitionData;
        // optional. Specify only if the components you use to signal the completion of the sub quest 
        // require a different exit transition. E.g. PortalComponent always use fade to black for transitions.
        public CameraTransitionData exitTransitionData;
        [RequiredField]
        public QuestID subQuestID;
        [RequiredField]
        public TeleportPoint completionSpawnPoint;
        public FsmEvent objectiveCleared;

        // need to wait for the exit transition since we cannot guarantee the state of the subquest
        // e.g. could be also another objective in the subquest. In that case, that second objective
        // would return us to the subquest.
        QuestEntity subQuestEntity;

        public override void OnEnter()
        {
            subQuestEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(subQuestID);
            // Flagged as a sub-quest for as long as this state is active; OnExit resets the flag
            // and the completed state so it can run again.
            subQuestEntity.isSubQuest = true;
            subQuestEntity.AddQuestCompletedListener(this);

            Contexts.sharedInstance.audio.StopBGM(0.5f);
            Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Push, sceneData, transitionData);
        }

        public override void OnExit()
        {
            subQuestEntity.isQuestCompleted = false;
            subQuestEntity.isSubQuest = false;
            subQuestEntity.RemoveQuestCompletedListener();
        }

        public void OnQuestCompleted(QuestEntity entity)
        {
            Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitEndedListener(this);
            // Half pause stays on through the pop transition and is only lifted in
            // OnTransitionEnterEnded.
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            var transitionData = this.transitionData;
            // exitTransitionData overrides the entry transition for the pop only when it is set.
            if (exitTransitionData != null)
                transitionData = exitTransitionData;
            Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Pop, null, transitionData);
        }

        public void OnTransitionExitEnded(FrameworkEntity entity)
        {
            // Swaps to the enter-ended listener so the pause from OnQuestCompleted is undone once
            // the return transition finishes.
            Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitEndedListener(this);
            Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);
            // this needs to wait for any waiting state changes on the sub scene side to be scheduled for execution first.
            ScriptingUtils.Teleport(ScriptingUtils.GetPlayerEntity(0), completionSpawnPoint.p1.position, completionSpawnPoint.p1facing);
            // Both players are teleported to fixed completion spots; each has its own position and
            // facing.
            ScriptingUtils.Teleport(ScriptingUtils.GetPlayerEntity(1), completionSpawnPoint.p2.position, completionSpawnPoint.p2facing);
            if (objectiveCleared != null)
                Fsm.Event(objectiveCleared);
            Finish();
        }

        public void OnTransitionEnterEnded(FrameworkEntity entity)
        {
            Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener(this);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
        }
    }
}
