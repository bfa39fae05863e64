/*
 * Reads one float stat of a chosen player into storeResult and finishes. GetStatValue looks the
 * player up through ScriptingUtils and picks the value by stat. Attack range and charge range come
 * from entity components, while attack speed and move speed come from the stats block.
 */
using HutongGames.PlayMaker;
using Entitas;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class PlayerGetFloatStat : FsmStateAction
    {
        public PlayerCharacter playerId;
        public PlayerFloatStatEnum stat;
        public FsmFloat storeResult;

        public override void Reset()
        {
            storeResult = null;
        }

        public override void OnEnter()
        {
            var result = GetStatValue(playerId, stat);
            StoreResult(storeResult, result);

            Finish();
        }

        float GetStatValue(PlayerCharacter playerCharacter, PlayerFloatStatEnum stat)
        {
            var player = ScriptingUtils.GetPlayerEntity(playerCharacter);
            switch (stat)
            {
                case PlayerFloatStatEnum.AttackRange:
                    return player.attackRange.value;
                case PlayerFloatStatEnum.AttackSpeed:
                    return player.stats.attackSpeed.Value;
                case PlayerFloatStatEnum.ChargeRange:
                    return player.chargeRange.value;
                case PlayerFloatStatEnum.MoveSpeed:
                    return player.stats.moveSpeed.Value;
            }

            // Reached only for an enum value without a case. The action then stops with an
            // exception instead of storing a default.
            throw new UnityException("PlayerGetFloatStat stat not found, cannot get stat value.");
        }

        void StoreResult(FsmFloat fsmFloat, float value)
        {
            // If storeResult is null, as Reset leaves it, the value is read and then dropped.
            if (fsmFloat != null)
            {
                fsmFloat.Value = value;
            }
        }
    }
}
