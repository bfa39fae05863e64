/*
 * Quest objective actions for PlayMaker. ObjectiveActionBase forwards objective tracking to a
 * QuestController on the FSM's GameObject. Each objective subscribes to spawners, a sub-quest or a
 * trigger in OnEnter, and a private Cleanup reverses this. Cleanup runs both when the objective
 * completes and from OnEnd, and for spawners and trigger also from OnExit, so a state left early
 * does not keep listeners. On completion Cleanup runs first, then objectiveCleared is sent if
 * assigned, then Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
    /// <summary>
    /// Calls CheckDungeonComplete on an AncientTabletController on the FSM's GameObject, which must
    /// be present, and finishes at once.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class AncientTabletCheckDungeonComplete : ObjectiveActionBase
    {
        public override void OnEnter()
        {
            AncientTabletController controller = Fsm.GameObject.GetComponent<AncientTabletController>();
            controller.CheckDungeonComplete();

            Finish();
        }
    }

	public class ObjectiveActionBase : CQFsmStateAction
	{
		/// <summary>
		/// Suppresses TrackObjective only. Untracking still happens so that cleanup works either
		/// way.
		/// </summary>
		public bool hideTrackers;
		/// <summary>
		/// Not read by the base class. ObjectiveClearSpawners copies it onto each spawner entity.
		/// </summary>
		public bool hideMonsterTrackers;

		protected void TrackObjective(Transform transform, bool hideInView = false)
		{
            QuestController controller = Fsm.GameObject.GetComponent<QuestController>();
            // Skips quietly when the GameObject has no QuestController or when trackers are
            // hidden.
            if (controller != null && hideTrackers == false)
			{
				controller.TrackObjective(transform, hideInView);
			}
		}

		protected void UntrackObjective(Transform transform)
		{
            QuestController controller = Fsm.GameObject.GetComponent<QuestController>();
            if (controller != null)
			{
				controller.UntrackObjective(transform);
			}
		}
	}

	[ActionCategory("CatQuest")]
    public class ObjectiveClearSpawners : ObjectiveActionBase
    {
        /// <summary>
        /// Each element is cast to UnitSpawner and used without a null check, so every slot must
        /// hold a spawner.
        /// </summary>
        [ArrayEditor(typeof(UnitSpawner), "", 0, 1, 65536)]
        public FsmArray spawners;
        [HideIf("IsOptional")]
        public FsmEvent objectiveCleared;
        // use this to display the quest, but make it optional
        public FsmBool optional;

        /// <summary>
        /// Counts cleared spawners against spawners.Length. It is reset in OnEnter after all
        /// listeners are added.
        /// </summary>
        int spawnersCleared;

        public override void Reset()
        {
            spawners = null;
            objectiveCleared = null;
            optional = false;
        }

        public override void OnEnter()
        {
            base.OnEnter();

            for (int index = 0; index < spawners.objectReferences.Length; index++)
            {
                UnitSpawner spawner = spawners.objectReferences[index] as UnitSpawner;
                spawner.OnSpawnerCleared.AddListener(Spawner_OnSpawnerCleared);
                GameEntity spawnerEntity = Contexts.sharedInstance.game.GetEntityWithSpawner(spawner);
                // Resets the spawner entity's remaining count to the spawner's configured count
                // each time the objective starts.
                spawnerEntity.spawner.currentCount = spawner.count;
                spawnerEntity.isActiveForQuest = true;
                spawnerEntity.isOptional = optional.Value;
                spawnerEntity.isHideMonsterTracker = hideMonsterTrackers;
                // Passes hideInView as true for spawner markers.
                TrackObjective(spawner.transform, true);
            }

            spawnersCleared = 0;

            // An optional objective finishes immediately, letting the state move on while its
            // spawners stay tracked. Listeners remain until the state exits or ends.
            if (optional.Value)
            {
                Finish();
            }
        }

        public override void OnExit()
        {
            Cleanup();
        }

        public override void OnEnd()
        {
            Cleanup();
        }

        /// <summary>
        /// May run more than once, for example after completion and again on OnExit. Removing a
        /// listener that is already gone leaves the UnityEvent unchanged.
        /// </summary>
        private void Cleanup()
        {
            for (int index = 0; index < spawners.objectReferences.Length; index++)
            {
                UnitSpawner spawner = spawners.objectReferences[index] as UnitSpawner;
                spawner.OnSpawnerCleared.RemoveListener(Spawner_OnSpawnerCleared);
                GameEntity spawnerEntity = Contexts.sharedInstance.game.GetEntityWithSpawner(spawner);
                spawnerEntity.isActiveForQuest = false;
                UntrackObjective(spawner.transform);
            }
        }

        private void Spawner_OnSpawnerCleared(UnitSpawner spawner)
        {
            // Unsubscribes first so that a spawner raising the event again cannot be counted
            // twice.
            spawner.OnSpawnerCleared.RemoveListener(Spawner_OnSpawnerCleared);
            UntrackObjective(spawner.transform);

            spawnersCleared++;

            // Example: with 3 spawners, the third distinct clear makes the count 3, which equals
            // spawners.Length, so the objective completes.
            if (spawnersCleared == spawners.Length)
            {
                AllSpawnersCleared();
            }
        }

        private void AllSpawnersCleared()
        {
            Cleanup();

            if (objectiveCleared != null)
            {
                Fsm.Event(objectiveCleared);
            }

            Finish();
        }

        public bool IsOptional()
        {
            return optional.Value;
        }
    }

    /// <summary>
    /// Attaches a dungeon sub-quest to this FSM's quest and tracks its portal. Completion arrives
    /// through OnQuestCompleted, and the sub-quest links are then removed.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class ObjectiveDungeon : ObjectiveActionBase, IQuestCompletedListener
    {
        [RequiredField]
        public PortalTrigger portal;
        [RequiredField]
        public QuestID subQuestID;

        public FsmEvent objectiveCleared;

        QuestEntity subQuestEntity;

		public PortalID DoNotTouch_PortalID;

        public override void OnEnter()
        {
            base.OnEnter();

            QuestController controller = Fsm.GameObject.GetComponent<QuestController>();

            // Needs both a QuestController on the GameObject and an existing quest entity for
            // subQuestID.
            subQuestEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(subQuestID);
            subQuestEntity.isSubQuest = true;
            subQuestEntity.AddQuestParent(controller.questID);
            // Registers this action as the sub-quest's completion listener. Cleanup removes it
            // again.
            subQuestEntity.AddQuestCompletedListener(this);

            TrackObjective(portal.transform);
        }

        public override void OnEnd()
        {
            Cleanup();
        }

        public void OnQuestCompleted(QuestEntity entity)
        {
            Cleanup();

            if (objectiveCleared != null)
            {
                Fsm.Event(objectiveCleared);
            }

            Finish();
        }

        private void Cleanup()
        {
            // Setting the field to null makes Cleanup safe to repeat. After completion a later
            // OnEnd only untracks the portal.
            if (subQuestEntity != null)
            {
                // Clears the completed flag along with the sub-quest and parent links set in
                // OnEnter.
                subQuestEntity.isQuestCompleted = false;
                subQuestEntity.isSubQuest = false;
                subQuestEntity.RemoveQuestParent();
                subQuestEntity.RemoveQuestCompletedListener();
                subQuestEntity = null;
            }

            UntrackObjective(portal.transform);
        }
    }

    /// <summary>
    /// Completes when players reach a GameTrigger. In single player, player 0 must enter. In
    /// two-player mode either player is enough, or both must be inside when RequiresBothPlayers is
    /// set.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class ObjectiveGoTo : ObjectiveActionBase, IGameModeListener
    {
        public FsmEvent objectiveCleared;
        [RequiredField]
        public GameTrigger trigger;
        public TriggerActivationEnum activationType;
        public TwoPlayerModeFlags twoPlayerModeFlags;

        public override void Reset()
        {
            objectiveCleared = null;
            trigger = null;
            activationType = TriggerActivationEnum.Enter;
            twoPlayerModeFlags = TwoPlayerModeFlags.None;
        }

        /// <summary>
        /// Keeps the trigger off until the state is entered.
        /// </summary>
        public override void Awake()
        {
            trigger.Deactivate();
        }

        public override void OnEnter()
        {
            base.OnEnter();

            trigger.filterType = TriggerFilterEnum.Player;
            trigger.Activate();
            trigger.OnTriggerEnter.AddListener(OnTriggerEnter);
            trigger.OnTriggerExit.AddListener(OnTriggerExit);

            TrackObjective(trigger.transform);

            // Subscribes to game mode changes, then applies the current mode once with a null
            // entity, because no change event has fired yet.
            Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);
            this.OnGameMode(null, Contexts.sharedInstance.gameState.gameMode.value);
        }

        public override void OnExit()
        {
            Cleanup();
        }

        public override void OnEnd()
        {
            Cleanup();
        }

        private void OnTriggerEnter(GameEntity triggeringEntity)
        {
            GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

            // In single player only the entering entity is compared, so any non-player entity
            // passing the Player filter is ignored unless it is player 0.
            if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
            {
                bool playerEntered = triggeringEntity == playerEntity;

                if (playerEntered)
                {
                    ObjectiveCleared();
                }
            }

            if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer)
            {
                GameEntity secondaryPlayerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

                // Checks who is inside the trigger, not just the entity that entered. Example:
                // player 0 enters and the waiting instruction shows; player 1 enters, both are
                // present, and the objective clears.
                bool primaryPlayerEntered = trigger.triggeringEntities.Contains(playerEntity);
                bool secondaryPlayerEntered = trigger.triggeringEntities.Contains(secondaryPlayerEntity);
                bool twoPlayerModeObjectiveCleared = false;

                if (RequiresBothPlayers())
                {
                    twoPlayerModeObjectiveCleared = primaryPlayerEntered && secondaryPlayerEntered;

                    if (!twoPlayerModeObjectiveCleared)
                    {
                        ShowWaitingEmoji();
                    }
                }
                else
                {
                    twoPlayerModeObjectiveCleared = primaryPlayerEntered || secondaryPlayerEntered;
                }

                if (twoPlayerModeObjectiveCleared)
                {
                    ObjectiveCleared();
                }
            }
        }

        private void OnTriggerExit(GameEntity triggeringEntity)
        {
            // Any exit hides the waiting instruction, and a later entry shows it again if still
            // needed.
            HideWaitingEmoji();
        }

        private void ObjectiveCleared()
        {
            // Cleanup runs before the event so the trigger is off and its listeners removed before
            // the next state starts.
            Cleanup();

            if (objectiveCleared != null)
            {
                Fsm.Event(objectiveCleared);
            }

            Finish();
        }

        private void Cleanup()
        {
            trigger.Deactivate();
            trigger.OnTriggerEnter.RemoveListener(OnTriggerEnter);
            trigger.OnTriggerExit.RemoveListener(OnTriggerExit);

            UntrackObjective(trigger.transform);

            // Without removing this listener, OnGameMode would keep changing the trigger's layer
            // and collider after the objective ends.
            Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener(this);

            HideWaitingEmoji();
        }

        public void OnGameMode(GameStateEntity entity, GameMode value)
        {
            // When both players are required in two-player mode, the collider is made solid on the
            // LandBoundary layer. Otherwise it is a plain trigger on the Trigger layer.
            if (RequiresBothPlayers() && IsTwoPlayerMode())
            {
                trigger.gameObject.layer = Constants.Layer.LandBoundary;
                trigger.collider.isTrigger = false;
            }
            else
            {
                trigger.gameObject.layer = Constants.Layer.Trigger;
                trigger.collider.isTrigger = true;
            }
        }

        private bool RequiresBothPlayers()
        {
            return twoPlayerModeFlags == TwoPlayerModeFlags.RequiresBothPlayers;
        }

        private bool IsTwoPlayerMode()
        {
            return Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer;
        }

        private void ShowWaitingEmoji()
        {
            Contexts.sharedInstance.gUI.gUIBase.value.ShowTwoPlayerInstruction();
        }

        private void HideWaitingEmoji()
        {
            Contexts.sharedInstance.gUI.gUIBase.value.HideTwoPlayerInstruction();
        }
    }
}
