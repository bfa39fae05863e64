/*
 * Branches on spell ownership: it asks the game-state context whether the player has the spell and
 * sends yesEvent or noEvent.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class GameStateHasSpell : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(SpellData))]
        public FsmObject spellDataObject;

        /// <summary>
        /// Unlike in GameStateHasKey, neither event is marked required in the inspector.
        /// </summary>
        public FsmEvent yesEvent;
        public FsmEvent noEvent;

        private SpellData spellData
        {
            get { return spellDataObject.RawValue as SpellData; }
        }

        public override void OnEnter()
        {
            if (Contexts.sharedInstance.gameState.HasSpell(spellData))
            {
                Fsm.Event(yesEvent);
            }
            else
            {
                Fsm.Event(noEvent);
            }
        }
    }
}
