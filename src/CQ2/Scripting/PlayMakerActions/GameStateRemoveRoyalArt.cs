/*
 * Removes a royal art flag through a change that is always recorded in GameStateUndo before it is
 * applied, whichever FSM owns the action.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateRemoveRoyalArt : FsmStateAction
	{
		public RoyalArtsFlags flag;

		public override void OnEnter()
		{
			Remove();
			Finish();
		}

		private void Remove()
		{
			var change = new GameStateRemoveRoyalArtChange(flag);
			GameStateUndo.Record(change);
			change.Apply();
		}
	}
}
