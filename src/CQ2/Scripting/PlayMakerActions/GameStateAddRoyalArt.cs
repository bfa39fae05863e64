/*
 * Adds a royal art flag through a change object, recorded for undo only on quest FSMs and then
 * applied; the action finishes in the same frame.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateAddRoyalArt : CQFsmStateAction
	{
		public RoyalArtsFlags flag;

		public override void OnEnter()
		{
			Add();
			Finish();
		}

		private void Add()
		{
			var change = new GameStateAddRoyalArtChange(flag);
			if (isQuest)
			{
				GameStateUndo.Record(change);
			}
			change.Apply();
		}
	}
}
