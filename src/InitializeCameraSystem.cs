/*
 * Applies a CameraPreset to the ProCamera2D game camera at startup and again whenever a
 * CameraPreset component is added. Applying sets rotation, field of view, an absolute offset and
 * the shake rotation, then optionally auto-fits the field of view.
 */
using System.Collections.Generic;
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest.Data;
using UnityEngine;

public sealed class InitializeCameraSystem : ReactiveSystem<ConfigEntity>, IInitializeSystem {
	ConfigContext configContext;

	public InitializeCameraSystem(Contexts contexts) : base(contexts.config) {
		configContext = contexts.config;
	}

	public void Initialize () {
		// Requires the unique CameraPreset to be set on the config context before systems
		// initialize.
		ApplyCameraPreset(configContext.cameraPreset.value);
	}

	protected override void Execute (List<ConfigEntity> entities) {
		foreach (var entity in entities) {
			ApplyCameraPreset(entity.cameraPreset.value);
		}

	}

	protected override bool Filter (ConfigEntity entity) {
		return true;
	}

	protected override ICollector<ConfigEntity> GetTrigger (IContext<ConfigEntity> context) {
		return context.CreateCollector(ConfigMatcher.CameraPreset);
	}

	void ApplyCameraPreset (CameraPreset preset) {
		// Set rotation.
		ProCamera2D.Instance.GameCamera.transform.localEulerAngles = preset.rotation;
		ProCamera2D.Instance.GameCamera.fieldOfView = preset.fieldOfView;

		// Set up the offset.
		ProCamera2D.Instance.IsRelativeOffset = false;
		ProCamera2D.Instance.OffsetX = preset.offset.x;
		ProCamera2D.Instance.OffsetY = preset.offset.y;

        // Keeps the shake component's rotation matching the camera rotation just set.
        ProCamera2DShake.Instance.SetRotation(preset.rotation);

        if (preset.autoFOV) {
		    Utils.AutoFOV(preset);
        }
	}

    
}
