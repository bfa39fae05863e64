/*
 * Starts the assigned background music through the shared audio context, passing 10 as its second
 * argument, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class FXPlayBGM : FsmStateAction
	{
		[RequiredField]
		public SoundData bgm;

        public override void OnEnter()
		{
            Contexts.sharedInstance.audio.CreateBGM(bgm, 10);
			Finish();
		}
	}
}
