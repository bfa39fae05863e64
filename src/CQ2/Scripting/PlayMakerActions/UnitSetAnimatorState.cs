/*
 * PlayMaker action that switches a quest unit's animator to one of four humanoid states and
 * finishes after a fixed wait for that state. The unit is found by the FSM variable's name, the
 * enum is mapped to an animator hash, and a DOTween sequence calls Finish once the wait has
 * passed.
 */
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory("CatQuest")]
    public class UnitSetAnimatorState : FsmStateAction {

        [RequiredField]
        [ObjectType(typeof(GameEntityObjectWrapper))]
        [UIHint(UIHint.FsmObject)]
        public FsmObject unit;

        public HumanoidAnimatorStateEnum state;
      
        public override void Reset() {
            state = HumanoidAnimatorStateEnum.Idle;
        }
        public override void OnEnter() {
            var unitEntity = Contexts.sharedInstance.quest.GetEntityWithQuestUnitFsmVariableName(unit.Name).questUnit.entity;
            var stateHash = GetStateHash(state);
            unitEntity.unitViewController.value.SetAnimatorState(stateHash);
            
            DOTween.Sequence()
                .AppendInterval(GetWaitTime())
                .AppendCallback(Finish);
        }

        /// <summary>
        /// Maps the enum to a stored animator hash; Idle and any value not listed fall back to the
        /// idle hash.
        /// </summary>
        private int GetStateHash(HumanoidAnimatorStateEnum state) {
            switch (state) {
                case HumanoidAnimatorStateEnum.Hit:
                    return Constants.AnimatorHash.HitState;
                case HumanoidAnimatorStateEnum.Die:
                    return Constants.AnimatorHash.DieState;
                case HumanoidAnimatorStateEnum.Wake:
                    return Constants.AnimatorHash.WakeState;
                case HumanoidAnimatorStateEnum.Idle:
                default:
                    return Constants.AnimatorHash.IdleState;
            }
        }

        /// <summary>
        /// Seconds to wait before finishing: Hit 0.2, Die and Wake 0.5, Idle and anything else 0,
        /// so Idle finishes without a delay once the sequence runs.
        /// </summary>
        private float GetWaitTime() {
            switch (state) {
                case HumanoidAnimatorStateEnum.Hit:
                    return 0.2f;
                case HumanoidAnimatorStateEnum.Die:
                    return 0.5f;
                case HumanoidAnimatorStateEnum.Wake:
                    return 0.5f;
                case HumanoidAnimatorStateEnum.Idle:
                default:
                    return 0f;
            }
        }
    }
}
