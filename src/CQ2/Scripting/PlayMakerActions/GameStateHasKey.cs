/*
 * Branches on whether a key has been obtained. It looks up the key's entity in the game-state
 * context, sends yesEvent if the entity is marked obtained and noEvent otherwise, then finishes.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateHasKey : FsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(KeyID))]
		public FsmObject keyIDObject;

		/// <summary>
		/// Both events are required fields, so exactly one of them is sent on each entry.
		/// </summary>
		[RequiredField]
		public FsmEvent yesEvent;

		[RequiredField]
		public FsmEvent noEvent;

		private KeyID key
		{
			get { return keyIDObject.RawValue as KeyID; }
		}

		public override void OnEnter()
		{
			var keyEntity = Contexts.sharedInstance.gameState.GetEntityWithKeyID(key);
			bool isObtained = keyEntity.isObtained;
			
			if (isObtained)
			{
				Fsm.Event(yesEvent);
			}
			else
			{
				Fsm.Event(noEvent);
			}
			Finish();
		}
	}
}
