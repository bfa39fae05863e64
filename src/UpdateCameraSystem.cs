/*
 * Advances ProCamera2D manually each frame by unscaled delta time, but only while the camera
 * component is enabled.
 */
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class UpdateCameraSystem : IExecuteSystem {

	public UpdateCameraSystem(Contexts contexts) {

	}

	#region IExecuteSystem implementation

	public void Execute () {
        // Fix shakes on unscaled framerate.
        if (ProCamera2D.Instance.enabled) {
            ProCamera2D.Instance.Move(Time.unscaledDeltaTime);
        }
	}

	#endregion
}
