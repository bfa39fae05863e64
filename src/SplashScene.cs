/*
 * Fades the splash image in over one second, then activates the bootstrap object and fades the
 * image out. The fade-out waits so that about two seconds pass after the fade-in, counting the
 * time the activation took. After the fade-out it requests the language-select scene when there
 * are no saved settings or no saved language, and the usual next scene otherwise.
 */
using System.Diagnostics;
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SplashScene : MonoBehaviour
{
    [SerializeField] GameObject bootstrapGameObject;
    [SerializeField] SceneData sceneData;
    [SerializeField] CameraTransitionData transitionData;
    [SerializeField] SceneData languageSelectSceneData;
    [SerializeField] Image splashImage;
    bool isLoading;

    private Stopwatch _stopwatch = new Stopwatch();

    public void LoadSceneData()
    {
        // isLoading turns later calls into no-ops, so only one scene change is ever requested.
        if (!isLoading)
        {
            // Bootstrapの処理時間が長い場合、シーンライフサイクルとの兼ね合いでエラーが起きるので、
            // LoadSceneを使わずにCreateSceneCommandを使う。
            isLoading = true;

            var f = Contexts.sharedInstance.framework;
            var languageSettingNotDone = !f.hasSavedSettings || string.IsNullOrEmpty(f.savedSettings.value.language);

            if (languageSettingNotDone)
            {
                // セーブ情報がない（初プレイ、もしくは言語設定直後）の場合は、言語設定シーンへ。
                Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, languageSelectSceneData, transitionData);
            }
            else
            {
                // セーブ情報がある場合は通常どおり、次のシーンへ。
                Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, sceneData, transitionData);
            }
        }
    }

    void Awake()
    {
        splashImage.SetAlpha(0);
    }

    void Start()
    {
        splashImage.DOFade(1, 1).OnComplete(() =>
        {
            _stopwatch.Start();
            bootstrapGameObject.SetActive(true);
            _stopwatch.Stop();

            // For example, if activation took 500 ms, wait is max(0, min(2 - 0.5, 2)) = 1.5
            // seconds. If it took 3 seconds, 2 - 3 is negative, so wait is 0.
            float wait = Mathf.Max(0, Mathf.Min(2F - _stopwatch.ElapsedMilliseconds / 1000F, 2));

            splashImage.DOFade(0, 1).SetDelay(wait).OnComplete(OnSplashImageFadedOut);
        });
    }

    private void OnSplashImageFadedOut()
    {
        LoadSceneData();
    }
}
