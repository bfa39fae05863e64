/*
 * PlayMaker action that applies a UnitSkinData asset, through its view controller, to the quest
 * unit named by an FSM variable. OnEnter applies it and finishes at once; OnLoad applies it again
 * so the skin comes back when state is loaded.
 */
using HutongGames.PlayMaker;

using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory("CatQuest")]
    public class UnitSetSkin : CQFsmStateAction {

        [RequiredField]
        [UIHint(UIHint.FsmObject)]
        public FsmObject unit;

        [RequiredField]
        [ObjectType(typeof(CatQuest.Data.UnitSkinData))]
        public FsmObject skinData;

        public override void Reset() {
            unit = null;
            skinData = null;
        }
        public override void OnEnter() {
            SetSkin();
            Finish();
        }

        public override void OnLoad() {
            SetSkin();
        }

        private void SetSkin() {
            var unitEntity = Contexts.sharedInstance.quest.GetEntityWithQuestUnitFsmVariableName(unit.Name).questUnit.entity;

            var data = skinData.RawValue as CatQuest.Data.UnitSkinData;

            unitEntity.unitViewController.value.SetSkin(data);
        }
    }
}
