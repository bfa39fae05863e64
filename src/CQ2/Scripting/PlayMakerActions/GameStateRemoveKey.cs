/*
 * Removes a key from the player through a GameStateRemoveKeyChange. The change is first recorded
 * in GameStateUndo only when the owning FSM has a QuestController, then applied, and the action
 * finishes.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateRemoveKey : CQFsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(KeyID))]
		public FsmObject keyIDObject;

		private KeyID key
		{
			get { return keyIDObject.RawValue as KeyID; }
		}

		public override void OnEnter()
		{
			Remove();
			Finish();
		}

		private void Remove()
		{
			var change = new GameStateRemoveKeyChange(key);
			if (isQuest)
			{
				GameStateUndo.Record(change);
			}
			change.Apply();
		}
	}
}
