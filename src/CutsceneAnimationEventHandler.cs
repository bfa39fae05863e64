/*
 * Passes two animation events on as C# events, so that scene scripts can react when a cutscene
 * ends or its music should stop.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// Cutsceneで最後のアニメーションが終了したことを捉えるためのAnimationEventHandler。
/// シーンの遷移に関わるので、普通のシーンのAnimationEventHandlerを使ってはいけない。
/// </summary>
public class CutsceneAnimationEventHandler : BaseAnimationEventHandler
{
    /// <summary>
    /// Nothing happens when this is raised with no listeners attached.
    /// </summary>
    public event Action OnCutsceneEnd;
    public event Action OnStopBGM;

    void AnimationEvent_OnCutsceneEnd()
    {
        OnCutsceneEnd?.Invoke();
    }

    void AnimationEvent_StopBGM()
    {
        OnStopBGM?.Invoke();
    }
}
