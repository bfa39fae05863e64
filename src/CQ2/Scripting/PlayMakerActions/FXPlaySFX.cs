/*
 * Plays the assigned sound effect through the shared audio context and finishes at once; Reset
 * clears the sound.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class FXPlaySFX : FsmStateAction
	{
		[RequiredField]
		public SoundData sfx;

		public override void Reset()
		{
			sfx = null;
		}

        public override void OnEnter()
		{
			Contexts.sharedInstance.audio.CreateSFX(sfx);
			Finish();
		}
	}
}
