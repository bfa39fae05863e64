/*
 * PlayMaker action that makes a quest unit walk to a path object using a behavior tree. OnEnter
 * sets the unit's base move speed, adds the configured NPC mover behaviour, and waits for the
 * behavior tree controller to appear. That callback aims the tree at the path object's transform
 * and subscribes to its end. When the tree ends, the AI behavior is removed, player control is
 * restored if it was taken, and the action finishes. Ending or cancelling the state despawns the
 * unit and removes it from the quest context.
 */
using BehaviorDesigner.Runtime;
using HutongGames.PlayMaker;
using System;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory("CatQuest")]
    public class UnitMoveAlongPath : CQFsmStateAction, IBehaviorTreeControllerListener {

        [RequiredField]
        [ObjectType(typeof(GameEntityObjectWrapper))]
        [UIHint(UIHint.FsmObject)]
        public FsmObject unit;

        [RequiredField]
        public FsmGameObject pathObject;

        [RequiredField]
        public FsmFloat moveSpeed;

        public FsmBool nowait;

        [HideIf("IsNoWait")]
        public FsmBool removePlayerControl;

        private bool isDespawning;

        private int pathIndex;

        private GameEntity entity;

        public override void Reset() {
            unit = null;
            moveSpeed = 2f;
        }

        public override void OnEnter() {
            var context = ScriptingUtils.GetUnitInContext(unit.Name);
            entity = context.questUnit.entity;

            entity.stats.moveSpeed.baseValue = moveSpeed.Value;
            entity.AddAIBehavior(Contexts.sharedInstance.config.gameConfig.value.npcMoverBehaviour);
            entity.AddBehaviorTreeControllerListener(this);

            // With nowait the action finishes at once and player control is never taken;
            // OnBehaviorEnd checks the same two flags before it gives control back.
            if (nowait.Value) {
                Finish();
            } else if (removePlayerControl.Value) {

                // Pushes an input state of None and half-pauses the game; OnBehaviorEnd pops the
                // input state and unpauses.
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
                Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            }
        }

        private void OnBehaviorEnd(Behavior behavior) {
            var tree = entity.behaviorTreeController.value.GetComponent<BehaviorTree>();
            // The handler unsubscribes first so it does not run again if this tree ends another
            // time.
            tree.OnBehaviorEnd -= OnBehaviorEnd;

            if (entity.hasAIBehavior) {
                entity.RemoveAIBehavior();
            }

            if (!nowait.Value && removePlayerControl.Value) {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            }

            Finish();
        }

        public override void OnLoad() {
            var context = ScriptingUtils.GetUnitInContext(unit.Name);
            // On load with a pending spawn, the unit is placed at the path object, so it appears
            // at its destination instead of walking there.
            if (context.questUnit.entity.hasSpawnCommand) {
                context.questUnit.entity.spawnCommand.position = pathObject.Value.transform.position;
            }
        }

        public override void OnEnd() {
            DespawnUnit();
        }

        public override void OnCancel() {
            DespawnUnit();
        }

        private void DespawnUnit() {
            var ctx = ScriptingUtils.GetUnitInContext(unit.Name);
            if (ctx != null) {
                entity = ctx.questUnit.entity;
                entity.ReplaceDespawnCommand(0f);
                ScriptingUtils.DestroyUnitInContext(unit.Name);
            }
        }

        public void OnBehaviorTreeController(GameEntity entity, BehaviorTreeController value) {
            // The listener removes itself so the setup below runs for the first controller it
            // receives.
            entity.RemoveBehaviorTreeControllerListener(this, true);

            var tree = value.GetComponent<BehaviorTree>();
            // With RestartWhenComplete off, the tree stops after reaching the target, and that
            // stop is what raises OnBehaviorEnd.
            tree.RestartWhenComplete = false;
            tree.OnBehaviorEnd += OnBehaviorEnd;
            tree.SetVariableValue(Constants.Strings.TargetTransform, pathObject.Value.transform);
        }

        public bool IsNoWait() {
            return nowait.Value;
        }
    }
}
