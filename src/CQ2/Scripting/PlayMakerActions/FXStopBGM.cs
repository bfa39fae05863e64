/*
 * Stops the background music with the configured fade, which Reset sets to 0.5 seconds, and
 * finishes right after issuing the stop.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class FXStopBGM : FsmStateAction
	{
		public float fadeDuration;

		public override void Reset()
		{
			fadeDuration = 0.5f;
		}

        public override void OnEnter()
        {
            Contexts.sharedInstance.audio.StopBGM(fadeDuration);
			Finish();
		}
	}
}
