/*
 * Shows a cave title and finishes at once. The title comes from a SceneData asset or from a term
 * with fallback text, as useSceneData chooses. IsUseSceneData and IsNotUseSceneData hide the
 * fields that the other mode needs.
 */
using HutongGames.PlayMaker;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GUIShowCaveTitle : FsmStateAction
	{
		public FsmBool useSceneData;

		[HideIf("IsNotUseSceneData")]
		public SceneData sceneData;

		[HideIf("IsUseSceneData")]
		public FsmString text;

		[HideIf("IsUseSceneData")]
		public FsmString term;

		public override void OnEnter()
		{
			string title;
			if (useSceneData.Value)
			{
				title = LocalizationHelper.GetSceneTitle(sceneData);
			}
			else
			{
				title = LocalizationHelper.TranslateOrDefault(term.Value, text.Value);
			}
			Contexts.sharedInstance.gUI.gUIBase.value.ShowCaveTitle(title);
			Finish();
		}

		public bool IsUseSceneData()
		{
			return useSceneData.Value;
		}

		public bool IsNotUseSceneData()
		{
			return !IsUseSceneData();
		}
	}
}
