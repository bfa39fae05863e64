/*
 * PlayMaker actions in the "CatQuest" category that drive the camera from FSMs. They lock the
 * camera onto a transform or hand it back to ProCamera2D following, tween it toward a target, pan
 * it in z, set presets, backgrounds and foregrounds, start and stop shakes, and run camera
 * transitions. The actions that move the camera over time pause the game at half and take input
 * away, then end the pause in the tween or transition callback that calls Finish. The file also
 * declares an empty Object subclass and a MonoBehaviour with empty Start and Update methods.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest.Data;
using DG.Tweening;
using Entitas;
using Random = UnityEngine.Random;
using UnityEngine;
using HutongGames.PlayMaker;
using Sigtrap.Relays;

using Gardaro.Core;

public class GameEntityObjectWrapper : UnityEngine.Object {}

public class KingsmarkerController : MonoBehaviour {
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class CameraLockOff : FsmStateAction
	{
		/// <summary>
		/// Hands the camera back to ProCamera2D: re-enables following and shake, applies the config
		/// camera preset, and snaps to the players' midpoint.
		/// </summary>
		public override void OnEnter()
		{
            Debug.Log("CAMERA LOCK OFF!");
            ProCamera2D.Instance.enabled = true;
            ProCamera2DShake.Instance.enabled = true;

            CameraPreset preset = Contexts.sharedInstance.config.cameraPreset.value;
            Contexts.sharedInstance.framework.cameraService.value.SetPreset(preset);
            if (preset.autoFOV)
            {
                Utils.AutoFOV(preset);
            }

            ProCamera2D.Instance.RecalculateTargetsMidPoint();

            // Uses the same placement rule as the lock actions: the target plus OffsetY, with z
            // fixed at -3.5.
            Vector3 position = ProCamera2D.Instance.TargetsMidPoint;
            position.y += ProCamera2D.Instance.OffsetY;
            position.z = -3.5f;
            ProCamera2D.Instance.GameCamera.transform.position = position;
            ProCamera2D.Instance.MoveCameraInstantlyToPosition(position);

            // Clears the active world-grid position that CameraLockOn and CameraLookAt set.
            if (Contexts.sharedInstance.worldGrid.hasWorldGridActivePosition)
            {
                Contexts.sharedInstance.worldGrid.RemoveWorldGridActivePosition();
            }
        }
	}

	[ActionCategory("CatQuest")]
	public class CameraLockOn : FsmStateAction
	{
        [RequiredField][ObjectType(typeof(Transform))]
        public FsmObject targetTransform;

        public CameraPreset cameraPreset;

		public override void OnEnter()
		{
            // With ProCamera2D and its shake disabled, they cannot move the camera off the locked
            // position until CameraLockOff re-enables them.
            ProCamera2D.Instance.enabled = false;
            ProCamera2DShake.Instance.enabled = false;

            // A null preset keeps whatever preset is current.
            if (cameraPreset != null)
            {
                Contexts.sharedInstance.framework.cameraService.value.SetPreset(cameraPreset);
                if (cameraPreset.autoFOV)
                {
                    Utils.AutoFOV(cameraPreset);
                }
            }

            Vector3 position = (targetTransform.Value as Transform).position;
            position.y += ProCamera2D.Instance.OffsetY;
            position.z = -3.5f;
            ProCamera2D.Instance.GameCamera.transform.position = position;
            ProCamera2D.Instance.MoveCameraInstantlyToPosition(position);

            // Records the locked position as the world grid's active position; CameraLockOff
            // removes it.
            Contexts.sharedInstance.worldGrid.ReplaceWorldGridActivePosition(position);
        }
	}

	[ActionCategory("CatQuest")]
	public class CameraLookAt : FsmStateAction
	{
		public FsmBool lookAtPlayers;

        /// <summary>
        /// HideIf names IsLookAtPlayers, so this field is hidden in the inspector while
        /// lookAtPlayers is true.
        /// </summary>
        [RequiredField]
        [ObjectType(typeof(Transform))]
        [HideIf("IsLookAtPlayers")]
        public FsmObject targetTransform;

        public FsmFloat moveToDuration;

		public Ease overrideEasing;

        /// <summary>
        /// By default the action looks at a target rather than the players, moves over 3 seconds
        /// and uses OutSine easing.
        /// </summary>
        public override void Reset()
		{
			lookAtPlayers = false;
            moveToDuration = 3f;
            overrideEasing = Ease.OutSine;
		}

		public override void OnEnter()
		{
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);

            Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(false);

            // ProCamera2D is disabled so that its following does not fight the tween.
            ProCamera2D.Instance.enabled = false;
            Vector3 position;
			if (IsLookAtPlayers())
			{
                ProCamera2D.Instance.RecalculateTargetsMidPoint();
                position = ProCamera2D.Instance.TargetsMidPoint;
            }
			else
			{
                position = (targetTransform.Value as Transform).position;
            }
            position.y += ProCamera2D.Instance.OffsetY;
            position.z = -3.5f;
            // SetUpdate(Late, true) runs the tween in late update, independent of time scale, so
            // it keeps moving while the game is half paused.
            ProCamera2D.Instance.GameCamera.transform.DOMove(position, moveToDuration.Value)
                .SetEase(overrideEasing)
                .SetUpdate(UpdateType.Late, true)
                .OnComplete(OnComplete);

            Contexts.sharedInstance.worldGrid.ReplaceWorldGridActivePosition(position);
        }

        /// <summary>
        /// The pause always ends here. Trackers, ProCamera2D following and World input come back
        /// only when looking at the players; with a fixed target, ProCamera2D stays off and input
        /// stays None for later FSM actions to change.
        /// </summary>
        void OnComplete()
        {
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            if (IsLookAtPlayers())
			{
                Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(true);
                ProCamera2D.Instance.enabled = true;
                // Gives ProCamera2D the position where the tween left the camera as following
                // resumes.
                ProCamera2D.Instance.MoveCameraInstantlyToPosition(ProCamera2D.Instance.GameCamera.transform.position);
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);
                if (Contexts.sharedInstance.worldGrid.hasWorldGridActivePosition)
                {
                    Contexts.sharedInstance.worldGrid.RemoveWorldGridActivePosition();
                }
            }

            Finish();
        }

        public bool IsLookAtPlayers()
		{
			return lookAtPlayers.Value;
		}
	}

    [ActionCategory("CatQuest")]
	public class CameraPanDown : FsmStateAction
	{
		public FsmFloat cameraStartZ;
		public FsmFloat cameraPanDuration;
		public FsmFloat panStartDelay;
		/// <summary>
		/// The pan always ends at z -3.5, the depth at which the other camera actions place the
		/// camera.
		/// </summary>
		private float cameraEndZ = -3.5f;

		public override void Reset()
		{
			cameraStartZ = -6f;
			cameraPanDuration = 3f;
			panStartDelay = 0.5f;
		}

		public override void OnEnter()
		{
			Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(false);

			// The camera jumps to the start z at once, and the tween moves it to -3.5 after
			// panStartDelay. With the defaults, it starts at -6, waits 0.5 seconds and moves over
			// 3 seconds.
			ProCamera2D.Instance.GameCamera.transform.SetLocalZ(cameraStartZ.Value);
			
			ProCamera2D.Instance.GameCamera.transform
				.DOLocalMoveZ(cameraEndZ, cameraPanDuration.Value)
				.SetDelay(panStartDelay.Value)
				.OnStart(OnPanDownStart)
				.OnComplete(OnPanDownComplete);
		}

		public override void OnExit() { }

		/// <summary>
		/// The pause and input lock begin only when the tween starts, so the game keeps running
		/// during the delay.
		/// </summary>
		void OnPanDownStart()
		{
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
		}

		void OnPanDownComplete()
		{
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
			Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(true);
			Finish();
		}
	}

	/// <summary>
	/// Sets the camera service's background sprite and finishes at once; CameraSetForeground below
	/// does the same for the foreground.
	/// </summary>
	[ActionCategory("CatQuest")]
	public class CameraSetBackground : FsmStateAction
	{
		public Sprite sprite;

		public override void OnEnter()
		{
			Contexts.sharedInstance.framework.cameraService.value.SetBackgroundImage(sprite);
			Finish();
		}

		public override void Reset()
		{
			sprite = null;
		}
	}

	[ActionCategory("CatQuest")]
	public class CameraSetCameraPreset : FsmStateAction
	{
		[ObjectType(typeof(CameraPreset))]
		public FsmObject preset;

		public override void Reset()
		{
			preset = null;
		}

		/// <summary>
		/// Unlike the lock actions, applying this preset runs no auto FOV.
		/// </summary>
		public override void OnEnter()
		{
            ICameraService cameraService = Contexts.sharedInstance.framework.cameraService.value;
            cameraService.SetPreset(preset.Value as CameraPreset);
            Finish();
		}
	}

	[ActionCategory("CatQuest")]
	public class CameraSetForeground : FsmStateAction
	{
		public Sprite sprite;

		public override void OnEnter()
		{
			Contexts.sharedInstance.framework.cameraService.value.SetForegroundImage(sprite);
			Finish();
		}

		public override void Reset()
		{
			sprite = null;
		}
	}

    [ActionCategory("CatQuest")]
    public class CameraShake : FsmStateAction
    {
        public ShakePreset preset;

        public override void Reset()
        {
            preset = null;
        }

        /// <summary>
        /// Fires a one-off ProCamera2D shake and finishes without waiting for it to end.
        /// </summary>
        public override void OnEnter()
        {
            ProCamera2DShake.Instance.Shake(preset);
            Finish();
        }
    }

    [ActionCategory("CatQuest")]
    public class CameraStartConstantShake : FsmStateAction
    {
        public ConstantShakePreset preset;

        public override void Reset()
        {
            preset = null;
        }

        public override void OnEnter()
        {
            // Constant shakes go through a framework command entity rather than ProCamera2DShake
            // directly; CameraStopConstantShake issues the matching stop command.
            Contexts.sharedInstance.framework.CreateCameraConstantShakeCommand(preset);
            Finish();
        }
    }

    [ActionCategory("CatQuest")]
    public class CameraStopConstantShake : FsmStateAction
    {
        public override void OnEnter()
        {
            Contexts.sharedInstance.framework.CreateCameraStopConstantShakeCommand(0.5f);
            Finish();
        }
    }

    [ActionCategory("CatQuest")]
	public class CameraTransitionEnter : FsmStateAction
	{
		public CameraTransitionData transition;

		public override void Reset()
		{
			transition = null;
		}

		public override void OnEnter()
		{
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            // Push here and Pop in OnTransitionComplete restore whatever input state was active
            // before, unlike the Set calls in the other actions.
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);

            Contexts.sharedInstance.framework.cameraService.value.TransitionEnter(transition, OnTransitionComplete);
        }

		void OnTransitionComplete()
		{
			Finish();

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
		}
	}

	/// <summary>
	/// Mirrors CameraTransitionEnter, but calls TransitionExit with the same pause and input
	/// push/pop.
	/// </summary>
	[ActionCategory("CatQuest")]
	public class CameraTransitionExit : FsmStateAction
	{
		public CameraTransitionData transition;

		public override void Reset()
		{
			transition = null;
		}

		public override void OnEnter()
		{
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
            
			Contexts.sharedInstance.framework.cameraService.value.TransitionExit(transition, OnTransitionComplete);
        }

		void OnTransitionComplete()
		{
			Finish();

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
        }
	}
}
