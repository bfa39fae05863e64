/*
 * Issues a framework command to play the chosen particle system preset and finishes at once. The
 * preset is cast with as, so a non-preset object arrives as null.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ParticlesChangePreset : FsmStateAction
	{
		[RequiredField, ObjectType(typeof(CatQuest.Data.ParticleSystemPreset))]
		public FsmObject preset;

		public override void Reset()
		{
			preset = null;
		}

		public override void OnEnter()
		{
            Contexts.sharedInstance.framework.CreatePlayParticleSystemPresetCommand(
            preset.RawValue as CatQuest.Data.ParticleSystemPreset);
			Finish();
		}
	}
}
