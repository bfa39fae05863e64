/*
 * Announces a spell given by a tablet as a modal message. OnEnter builds one line from a localized
 * format string filled with the spell's description colour as hex and its localized name. It then
 * pushes the UI input state, half-pauses, and shows the line with the spell's icon. OnComplete
 * runs when the message closes, pops the input state, unpauses and finishes.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GUIShowAncientTabletSpell : FsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(SpellData))]
		public FsmObject spellDataObject;

		/// <summary>
		/// One-slot buffer that each entry reuses by overwriting index 0.
		/// </summary>
		private string[] message = new string[1];

		private SpellData spellData
		{
			get { return spellDataObject.RawValue as SpellData; }
		}

		public override void OnEnter()
		{
			// ToHtmlStringRGB yields six hex digits with no '#'; for example, pure red gives
			// FF0000.
			string descriptionColor = ColorUtility.ToHtmlStringRGB(spellData.GetSpellDescriptionColor());
			string spellName = LocalizationHelper.GetSpellName(spellData);
			message[0] = string.Format(I2.Loc.ScriptLocalization.Script.ANCIENTTABLET_GIVESPELL_FORMAT, descriptionColor, spellName);

			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

			Contexts.sharedInstance.gUI.gUIBase.value.ShowMessage(message, OnComplete, spellData.icon);
		}

		private void OnComplete()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();
			Finish();
		}
	}
}
