using System;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

/// <summary>
/// The game camera: presets, shakes, zoom, panning, backgrounds and scene transitions.
/// </summary>
public interface ICameraService
{
    void SetCameraEnabled(bool enabled);
    void SetPreset(CameraPreset preset);
    void Shake(ShakePreset preset);
    void ConstantShake(ConstantShakePreset preset);
    void StopConstantShake(float duration);

    /// <summary>
    /// Fades the screen out; done runs once it is covered.
    /// </summary>
    void TransitionExit(CameraTransitionData data, Action done, bool withLoadingAnimation = false);

    /// <summary>
    /// Fades the screen back in; done runs once it is clear.
    /// </summary>
    void TransitionEnter(CameraTransitionData data, Action done);

    void SetBackgroundImage(Sprite sprite);
    void SetForegroundImage(Sprite sprite);
    void SetBackgroundColor(Color color);
    void MoveCameraInstantlyToPosition(Vector3 position);
    void ZoomIn();
    void ZoomOut();
    void EnablePan();
    void DisablePan();
    void AddPanBoundaryListener(Action<bool, bool, bool, bool> callback);
    void RemovePanBoundaryListener(Action<bool, bool, bool, bool> callback);
}
