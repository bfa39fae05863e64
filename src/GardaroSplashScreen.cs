/*
 * Fades a splash image in for one second and holds it for two seconds. It then fades it out for
 * one second and loads the Bootstrap scene in place of the current one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GardaroSplashScreen : MonoBehaviour
{
    [SerializeField] private Camera camera;
    [SerializeField] Image splashImage;

    void Start()
    {
        splashImage.SetAlpha(0);

        DOTween.Sequence()
            .Append(splashImage.DOFade(1, 1))
            .AppendInterval(2)
            .Append(splashImage.DOFade(0, 1))
            .OnComplete(OnSplashImageFadedOut)
            ;
    }

    void OnSplashImageFadedOut()
    {
        SceneManager.LoadScene("Bootstrap", LoadSceneMode.Single);
    }
}
