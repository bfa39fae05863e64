/*
 * Gives the player a key through a GameStateAddKeyChange. The change is first recorded in
 * GameStateUndo when the owning FSM has a QuestController, then applied, and the action finishes.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateAddKey : CQFsmStateAction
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
			Add();
			Finish();
		}

		private void Add()
		{
			var change = new GameStateAddKeyChange(key);
			if (isQuest)
			{
				GameStateUndo.Record(change);
			}
			change.Apply();
		}
	}
}
