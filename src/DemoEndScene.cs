/*
 * Plays a cutscene animation on start. When the handler reports the cutscene's end, it asks the
 * framework to change to the configured scene with the configured camera transition.
 */
using UnityEngine;
using CatQuest.Data;

public class DemoEndScene : MonoBehaviour
{
    [SerializeField] SceneData sceneData;
    [SerializeField] CameraTransitionData transitionData;
    [SerializeField] SoundData bgm;
    [SerializeField] Animation animation;
    [SerializeField] CutsceneAnimationEventHandler animationEventHandler;

    void Start()
    {
        animationEventHandler.OnCutsceneEnd += OnCutsceneEnd;
        animation.Play();
    }

    void OnCutsceneEnd()
    {
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, sceneData, transitionData);
    }
}
