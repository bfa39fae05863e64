/*
 * Reads one int stat into storeResult and finishes, throwing for any stat without a case. OnEnter
 * gets the value from GetStatValue and writes it through StoreResult, which skips a null target.
 */
using HutongGames.PlayMaker;
using Entitas;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    /// <summary>
    /// Reads one int stat into storeResult. Experience, level and gold come from the shared game
    /// state, not from the player.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class PlayerGetIntStat : FsmStateAction
    {
        public PlayerCharacter playerCharacter;
        public PlayerIntStatEnum stat;
        public FsmInt storeResult;

        public override void Reset()
        {
            storeResult = null;
        }

        public override void OnEnter()
        {
            var result = GetStatValue(playerCharacter, stat);
            StoreResult(storeResult, result);

            Finish();
        }

        int GetStatValue(PlayerCharacter playerCharacter, PlayerIntStatEnum stat)
        {
            // The player is looked up before the switch, even for the stats that come from game
            // state.
            var player = ScriptingUtils.GetPlayerEntity(playerCharacter);
            switch(stat)
            {
                case PlayerIntStatEnum.Experience: return Contexts.sharedInstance.gameState.experience.value;
                case PlayerIntStatEnum.Level: return Contexts.sharedInstance.gameState.level.value;
                case PlayerIntStatEnum.Gold: return Contexts.sharedInstance.gameState.gold.value;
                // The remaining stats read Value from the player's stats block. MagicalBuff maps
                // to the magicBuff field.
                case PlayerIntStatEnum.Health: return player.stats.health.Value;
                case PlayerIntStatEnum.Mana: return player.stats.mana.Value;
                case PlayerIntStatEnum.Attack: return player.stats.attack.Value;
                case PlayerIntStatEnum.Defence: return player.stats.defence.Value;
                case PlayerIntStatEnum.Magic: return player.stats.magic.Value;
                case PlayerIntStatEnum.PhysicalResistance: return player.stats.physicalResistance.Value;
                case PlayerIntStatEnum.PhysicalBuff: return player.stats.physicalBuff.Value;
                case PlayerIntStatEnum.MagicalBuff: return player.stats.magicBuff.Value;
            }

            // Thrown for any enum value not listed above, rather than returning zero.
            throw new UnityException("PlayerGetIntStat stat not found, could not get stat value");
        }

        void StoreResult(FsmInt fsmInt, int value)
        {
            // A null target, which is the state after Reset, leaves the value unstored.
            if (fsmInt != null)
            {
                fsmInt.Value = value;
            }
        }
    }
}
