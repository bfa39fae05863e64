/*
 * Turns an Interactable into a quest objective that clears when the required players interact with
 * it. On entry it tracks the object, hooks its trigger and interact events, copies the two-player
 * flags onto it and subscribes to game-mode changes. OnExit, OnEnd and a successful interaction
 * all run the same teardown. In two-player mode the objective can require both players inside the
 * trigger, and a HUD instruction is shown while only one of them is waiting.
 */
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class ObjectiveInteract : ObjectiveActionBase, IGameModeListener
    {
        [RequiredField]
        [ObjectType(typeof(Interactable))]
        public FsmObject objective;
        public FsmEvent objectiveCleared;
        /// <summary>
        /// None after Reset. RequiresBothPlayers is the only value the code tests.
        /// </summary>
        public TwoPlayerModeFlags twoPlayerModeFlags;

        Interactable interactable { get { return objective.RawValue as Interactable; } }

        public override void Reset()
        {
            twoPlayerModeFlags = TwoPlayerModeFlags.None;
        }

        /// <summary>
        /// Runs before the state is entered, so the interactable stays inactive and has no
        /// listeners until Initialize runs.
        /// </summary>
        public override void Awake()
        {
            DeactivateInteractable();
        }

        public override void OnEnter()
        {
            base.OnEnter();
            Initialize();
        }

        public override void OnExit()
        {
            Cleanup();
        }

        public override void OnEnd()
        {
            Cleanup();
        }

        void Cleanup()
        {
            TearDown();
        }

        /// <summary>
        /// Interact events are ignored unless CanInteract finds the required players inside the
        /// trigger.
        /// </summary>
        void OnInteract()
        {
            if (CanInteract())
                ObjectiveCleared();
        }

        void ObjectiveCleared()
        {
            // Teardown runs before the event is sent, so the listeners and the tracker are already
            // gone when the FSM moves to the next state.
            Cleanup();

            if (objectiveCleared != null)
                Fsm.Event(objectiveCleared);

            Finish();
        }

        void ActivateInteractable()
        {
            interactable.Activate();
            interactable.OnTriggerEnter.AddListener(OnTriggerEnter);
            interactable.OnTriggerExit.AddListener(OnTriggerExit);
            interactable.OnInteract.AddListener(OnInteract);
        }

        void DeactivateInteractable()
        {
            interactable.Deactivate();
            interactable.OnTriggerEnter.RemoveListener(OnTriggerEnter);
            interactable.OnTriggerExit.RemoveListener(OnTriggerExit);
            interactable.OnInteract.RemoveListener(OnInteract);
        }

        /// <summary>
        /// Entry and exit both recheck, because the instruction depends on which players are inside
        /// right now.
        /// </summary>
        void OnTriggerEnter(GameEntity triggeringEntity)
        {
            CheckTriggerConditions();

        }

        void OnTriggerExit(GameEntity triggeringEntity)
        {
            CheckTriggerConditions();
        }

        // check if there are warnings that should be shown
        void CheckTriggerConditions()
        {
            var interactable = this.interactable;

            // Outside two-player mode, or when both players are not required, this method neither
            // shows nor hides anything.
            if(IsTwoPlayerMode())
            {
                var p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
                var p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
                var p1Trig = interactable.triggeringEntities.Contains(p1);
                var p2Trig = interactable.triggeringEntities.Contains(p2);

                if (RequiresBothPlayers())
                {
                    var bothInTrigger = p1Trig && p2Trig;

                    // Example: with only player 2 inside, the instruction is shown; with both
                    // players inside, or neither, it is hidden.
                    if (!bothInTrigger)
                    {
                        if (p1Trig)
                            ShowWaitingEmoji(p1);
                        else if (p2Trig)
                            ShowWaitingEmoji(p2);
                        else
                            HideWaitingEmoji();
                    }
                    else
                        HideWaitingEmoji();
                }
            }

        }

        void Initialize()
        {
            TrackObjective(interactable.transform);

            ActivateInteractable();

            // Copies the flags onto the interactable so that it holds the same two-player
            // requirement as this action.
            interactable.twoPlayerModeFlags = this.twoPlayerModeFlags;

            Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);
            // Calls the handler once with the current mode. This rebinds the listeners that were
            // just added, and in single-player it hides the instruction.
            OnGameMode(null, Contexts.sharedInstance.gameState.gameMode.value);
        }

        void TearDown()
        {
            UntrackObjective(interactable.transform);

            DeactivateInteractable();

            Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener(this, false);

            // Hiding here clears the instruction even if a player was still waiting when the state
            // ended.
            HideWaitingEmoji();
        }

        bool RequiresBothPlayers()
        {
            return twoPlayerModeFlags == TwoPlayerModeFlags.RequiresBothPlayers;
        }

        bool IsTwoPlayerMode() { return Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer; }

        /// <summary>
        /// In single-player only player 0 counts. In two-player mode either player is enough,
        /// unless both are required.
        /// </summary>
        bool CanInteract()
        {
            var p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

            if (IsTwoPlayerMode())
            {
                var p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
                var p1Trig = interactable.triggeringEntities.Contains(p1);
                var p2Trig = interactable.triggeringEntities.Contains(p2);

                if (RequiresBothPlayers())
                {
                    return p1Trig && p2Trig;
                }

                return p1Trig || p2Trig;
            }

            return interactable.triggeringEntities.Contains(p1);

        }

        // only applicable to two player mode
        void ShowWaitingEmoji(GameEntity waitingGameEntity)
        {
            var hudbase = Contexts.sharedInstance.gUI.gUIBase.value;
            hudbase.ShowTwoPlayerInstruction();
        }

        void HideWaitingEmoji()
        {
            var hudbase = Contexts.sharedInstance.gUI.gUIBase.value;
            hudbase.HideTwoPlayerInstruction();
        }

        /// <summary>
        /// Deactivating and then activating removes each listener before adding it back, and
        /// reactivates the interactable for the new mode.
        /// </summary>
        public void OnGameMode(GameStateEntity entity, GameMode value)
        {
            DeactivateInteractable();
            ActivateInteractable();
            
            if (value == GameMode.SinglePlayer)
                HideWaitingEmoji();
        }
    }
}
