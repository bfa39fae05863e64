/*
 * Grants a spell at a level and can also equip it for a chosen character. Each step is its own
 * change, recorded for undo on quest FSMs and then applied.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateAddSpell : CQFsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(SpellData))]
		public FsmObject spellDataObject;
		public FsmBool autoEquip;

		/// <summary>
		/// Shown in the inspector only while autoEquip is on.
		/// </summary>
		[HideIf("IsNotAutoEquip")]
		public Owner character;
		public FsmInt level = 1;

		private SpellData spellData
		{
			get { return spellDataObject.RawValue as SpellData; }
		}

		public override void OnEnter()
		{
			Add();
			Finish();
		}

		private void Add()
		{
			var spellChange = new GameStateAddSpellChange(spellData, level.Value);
			if (isQuest)
			{
				GameStateUndo.Record(spellChange);
			}
			spellChange.Apply();

			// Runs only after the add has been applied; on quest FSMs it records a second,
			// separate undo entry.
			if (autoEquip.Value)
			{
				var equipChange = new GameStateEquipSpellChange(spellData, character, 0);
				if (isQuest)
				{
					GameStateUndo.Record(equipChange);
				}
				equipChange.Apply();
			}
		}

		public bool IsNotAutoEquip()
		{
			return !autoEquip.Value;
		}
	}
}
