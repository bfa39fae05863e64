/*
 * Waits for the players to interact with an Interactable, then sends an optional event and
 * finishes. On entry it subscribes to the interactable's trigger-enter, trigger-exit and interact
 * events, copies the two-player flags onto it, and registers as a game-mode listener. A successful
 * interaction or OnExit undoes all three through TearDown. In two-player mode with
 * RequiresBothPlayers, entering or leaving the area shows a two-player instruction while only one
 * player is inside and hides it otherwise. Whether an interaction counts is decided when it
 * happens, from the game mode, the flags and the interactable's set of triggering entities.
 */
using System;
using CatQuest.Data;
using CQ2.Scripting;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class ObjectInteract : FsmStateAction, IGameModeListener {
        /// <summary>
        /// Resolved on every use through RawValue, and the as-cast gives null for anything that is
        /// not an Interactable.
        /// </summary>
        [RequiredField]
        [ObjectType (typeof(Interactable))]
        public FsmObject interactable;
        public FsmEvent OnInteractEvent;
        /// <summary>
        /// Copied onto the interactable in Initialize, so the interactable holds the same setting
        /// that CanInteract and CheckTriggerConditions read here.
        /// </summary>
        public TwoPlayerModeFlags twoPlayerModeFlags;
        GameEntity waitingPlayer;
        WorldUIEmojiViewController emojiViewController;

        Interactable GetInteractable () {
            return interactable.RawValue as Interactable;
        }

        /// <summary>
        /// With None, two-player mode accepts either player in the area, because
        /// RequiresBothPlayers is false and CanInteract falls to its OR branch.
        /// </summary>
        public override void Reset () {
            twoPlayerModeFlags = TwoPlayerModeFlags.None;
        }

        public override void OnEnter () {
            Initialize ();
        }

        public override void OnExit () {
            TearDown ();
        }

        void ActivateInteractable () {
            Interactable interactable = GetInteractable ();
            interactable.OnTriggerEnter.AddListener (OnTriggerEnter);
            interactable.OnTriggerExit.AddListener (OnTriggerExit);
            interactable.OnInteract.AddListener (OnInteract);
        }

        /// <summary>
        /// Removes the same method groups that ActivateInteractable added. OnGameMode calls this
        /// just before re-adding them.
        /// </summary>
        void DeactivateInteractable () {
            Interactable interactable = GetInteractable ();
            interactable.OnTriggerEnter.RemoveListener (OnTriggerEnter);
            interactable.OnTriggerExit.RemoveListener (OnTriggerExit);
            interactable.OnInteract.RemoveListener (OnInteract);
        }

        void OnTriggerEnter (GameEntity triggeringEntity) {
            CheckTriggerConditions ();
        }

        void OnTriggerExit (GameEntity triggeringEntity) {
            CheckTriggerConditions ();
        }

        /// <summary>
        /// Both enter and exit recheck the whole area instead of using the entity passed in, so the
        /// prompt follows who is inside now. For example, with player 0 inside and player 1 outside
        /// the instruction shows, and with both inside or neither it hides. Outside two-player
        /// mode, or without RequiresBothPlayers, the prompt is left as it is.
        /// </summary>
        void CheckTriggerConditions () {
            var interactable = GetInteractable ();
            if (IsTwoPlayerMode ()) {
                var kittyEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId (0);
                var mittyEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId (1);
                var kittyInArea = interactable.triggeringEntities.Contains (kittyEntity);
                var mittyInArea = interactable.triggeringEntities.Contains (mittyEntity);
                if (RequiresBothPlayers ()) {
                    var inRange = kittyInArea && mittyInArea;
                    if (!inRange) {
                        if (kittyInArea) {
                            ShowWaitingEmoji (kittyEntity);
                        } else if (mittyInArea) {
                            ShowWaitingEmoji (mittyEntity);
                        } else {
                            HideWaitingEmoji ();
                        }
                    } else {
                        HideWaitingEmoji ();
                    }
                }
            }
        }

        /// <summary>
        /// An interact event that fails CanInteract is ignored, and the action keeps waiting for
        /// the next one.
        /// </summary>
        void OnInteract () {
            if (CanInteract ()) {
                FinishAction ();
            }
        }

        /// <summary>
        /// The event is sent before Finish. TearDown then unsubscribes, so later interact events no
        /// longer reach this action.
        /// </summary>
        void FinishAction () {
            if (OnInteractEvent != null) {
                Fsm.Event (OnInteractEvent);
            }
            Finish ();
            TearDown ();
        }

        /// <summary>
        /// Subscribes, pushes the flags and registers for mode changes, then calls OnGameMode once
        /// with the current mode so the mode-change setup also runs at entry.
        /// </summary>
        void Initialize () {
            ActivateInteractable ();
            var interactable = GetInteractable ();
            interactable.twoPlayerModeFlags = twoPlayerModeFlags;
            Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener (this);
            OnGameMode (null, Contexts.sharedInstance.gameState.gameMode.value);
        }

        void TearDown () {
            DeactivateInteractable ();
            // Unregisters from mode changes, then hides the instruction so no prompt stays on
            // screen after the action ends.
            Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener (this, true);
            HideWaitingEmoji ();
        }

        bool RequiresBothPlayers () {
            return twoPlayerModeFlags == TwoPlayerModeFlags.RequiresBothPlayers;
        }

        bool IsTwoPlayerMode () {
            return Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer;
        }

        /// <summary>
        /// Single-player mode checks only player 0. In two-player mode both players are looked up
        /// and combined with AND when RequiresBothPlayers is set, and with OR otherwise. For
        /// example, with flags None and only player 1 inside, the result is true.
        /// </summary>
        bool CanInteract () {
            var interactable = GetInteractable ();
            var kittyEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId (0);
            if (IsTwoPlayerMode ()) {
                var mittyEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId (1);
                var kittyInArea = interactable.triggeringEntities.Contains (kittyEntity);
                var mittyInArea = interactable.triggeringEntities.Contains (mittyEntity);
                if (RequiresBothPlayers ()) {
                    return kittyInArea && mittyInArea;
                } else {
                    return kittyInArea || mittyInArea;
                }
            } else {
                return interactable.triggeringEntities.Contains (kittyEntity);
            }
        }

        void ShowWaitingEmoji (GameEntity waitingGameEntity) {
            // Shows the shared two-player instruction through the GUI context.
            Contexts.sharedInstance.gUI.gUIBase.value.ShowTwoPlayerInstruction ();
        }

        void ShowEmoji (AnimationClip clip) {
            if (emojiViewController == null) {
                emojiViewController = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIEmojiViewController> ();
                emojiViewController.PlayAnimationLoop (clip);
            }
        }

        void HideWaitingEmoji () {
            Contexts.sharedInstance.gUI.gUIBase.value.HideTwoPlayerInstruction ();
        }

        public override void OnUpdate () {
            if (emojiViewController != null) {
                emojiViewController.transform.position = waitingPlayer.position.value;
            }
        }

        // IGameModeListener

        public void OnGameMode (GameStateEntity entity, GameMode value) {
            // Initialize has already added the handlers once, so removing before re-adding keeps a
            // single registration of each. Switching to single player hides any two-player
            // instruction left on screen.
            DeactivateInteractable ();
            ActivateInteractable ();
            if (value == GameMode.SinglePlayer) {
                HideWaitingEmoji ();
            }
        }
    }
}
