/*
 * Grants an equipment item at the given level, 1 by default, as a change object that is applied at
 * once and first recorded in GameStateUndo when the FSM belongs to a quest.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateAddItem : CQFsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(EquipmentItemData))]
		public FsmObject itemDataObject;
		public FsmInt level = 1;

		private EquipmentItemData itemData
		{
			get { return itemDataObject.RawValue as EquipmentItemData; }
		}

		public override void OnEnter()
		{
			Add();
			Finish();
		}

		private void Add()
		{
			var change = new GameStateAddEquipmentChange(itemData, level.Value);
			// Recorded before Apply and only for quest FSMs; grants from other FSMs are not
			// recorded in GameStateUndo.
			if (isQuest)
			{
				GameStateUndo.Record(change);
			}
			change.Apply();
		}
	}
}
