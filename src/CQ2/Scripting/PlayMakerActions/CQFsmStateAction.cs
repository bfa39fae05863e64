/*
 * Lifecycle hooks beyond PlayMaker's own. Load and End wrap OnLoad and OnEnd and set or clear
 * Entered. Pause and Resume forward only while Entered is true, and subclasses read isQuest to
 * decide whether to record undo.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class CQFsmStateAction : FsmStateAction
	{
		public virtual void OnLoad()
		{
		}

		public virtual void OnEnd()
		{
		}

		public virtual void OnPause()
		{
		}

		public virtual void OnResume()
		{
		}

		public virtual void OnCancel()
		{
		}

		public void Load()
		{
			OnLoad();
			// Set after OnLoad runs, so inside OnLoad Entered still holds its earlier value.
			Entered = true;
		}

		public void End()
		{
			OnEnd();
			Entered = false;
		}

		public void Cancel() => OnCancel();


		public void Pause()
		{
			// Skipped before Load or after End, so an action that is not loaded never gets OnPause
			// or OnResume.
			if (Entered)
			{
				OnPause();
			}
		}

		public void Resume()
		{
			if (Entered)
			{
				OnResume();
			}
		}

		protected bool isQuest
		{
			get { return Fsm.GameObject.GetComponent<QuestController>() != null; }
		}
	}
}
