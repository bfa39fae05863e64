/*
 * PlayMaker action that removes the quest unit named by an FSM variable. A unit that still carries
 * a pending spawn command is despawned at once. Otherwise its model fades out, and a DOTween
 * sequence issues the despawn command after the fade duration and then finishes the action. In
 * both paths the unit's context entry is destroyed immediately, and the delayed callback keeps
 * using the entity captured before that.
 */
using DG.Tweening;
using HutongGames.PlayMaker;

using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory("CatQuest")]
    public class UnitDespawnUnit : CQFsmStateAction {

        [RequiredField]
        [ObjectType(typeof(GameEntityObjectWrapper))]
        [UIHint(UIHint.FsmObject)]
        public FsmObject unit;

        public FsmBool nowait;

        private Sequence sequence;

        public override void Reset() {
            unit = null;
        }

        public override void OnEnter() {
            var unitEntity = ScriptingUtils.GetUnitInContext(unit.Name).questUnit.entity;
            if (unitEntity.hasSpawnCommand) {
                DespawnUnit();
                ScriptingUtils.DestroyUnitInContext(unit.Name);
                Finish();
                return;
            }

            if (unitEntity.unitViewController.value.model != null) {
                unitEntity.unitViewController.value.model.FadeOut(Constants.Durations.UnitFadeOut, false);
            }
            
            sequence = DOTween.Sequence()
                .AppendInterval(Constants.Durations.UnitFadeOut)
                .AppendCallback(() => {
                    unitEntity.ReplaceDespawnCommand(0f);
                    Finish();
                });

            // With nowait the action finishes right away while the fade and the delayed despawn
            // still run; the callback calls Finish again when it fires.
            if (nowait.Value) {
                Finish();
            }

            ScriptingUtils.DestroyUnitInContext(unit.Name);
        }

        /// <summary>
        /// On load the unit is despawned directly, with no fade.
        /// </summary>
        public override void OnLoad() {
            DespawnUnit();
            ScriptingUtils.DestroyUnitInContext(unit.Name);
        }

        public override void OnEnd() {
        }

        /// <summary>
        /// Killing the sequence keeps the delayed despawn command from being issued after the state
        /// is cancelled.
        /// </summary>
        public override void OnCancel() {
            if (sequence != null) {
                sequence.Kill();
                sequence = null;
            }
        }

        private void DespawnUnit() {
            var ctx = ScriptingUtils.GetUnitInContext(unit.Name);
            if (ctx != null) {
                var unitEntity = ctx.questUnit.entity;
                unitEntity.ReplaceDespawnCommand(0f);
            }
        }
    }
}
