/*
 * Shows a splash image chosen by the screen's aspect ratio and hides and locks the mouse cursor.
 * The image fades in over one second, holds for two seconds and fades out over one second. The
 * Bootstrap scene then loads in place of the current scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AppleArcadeSplashScreen : MonoBehaviour
{
    [SerializeField] Camera camera;
    [SerializeField] Image splashImage;
    [SerializeField] Sprite sprite_16_9;
    [SerializeField] Sprite sprite_16_10;
    [SerializeField] Sprite sprite_4_3;
    [SerializeField] Sprite sprite_43_3;
    [SerializeField] Sprite sprite_195_9;

    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        
        splashImage.SetAlpha(0);
        splashImage.sprite = GetSprite();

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

    Sprite GetSprite()
    {
        float aspect = (float)camera.pixelWidth / (float)camera.pixelHeight;

        // The thresholds are checked from widest down, and the first match wins. For example, a
        // 1920x1080 camera gives 1.777, which fails 2.1 but passes 1.7, so it gets sprite_16_9.
        // Any ratio below 1.3 returns null.
        if (aspect >= 2.1f) return sprite_195_9;
        if (aspect >= 1.7f) return sprite_16_9;
        if (aspect >= 1.6f) return sprite_16_10;
        if (aspect >= 1.4f) return sprite_43_3;
        if (aspect >= 1.3f) return sprite_4_3;

        return null;
    }


}
