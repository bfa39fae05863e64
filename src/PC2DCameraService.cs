/*
 * Drives the game camera through ProCamera2D and DOTween. It applies presets and shakes, runs
 * full-screen colour fades with an optional pulsing loading icon, and sets the background and
 * foreground images. It also switches between the normal view and a zoomed-out overview. ZoomOut
 * saves the current camera rotation, turns off shake and ProCamera2D following, pulls the camera
 * back, and fades in a water mask while fading out sunrays and minimap effects. ZoomIn reverses
 * those steps from the saved state. Because ZoomIn reads the rotation that ZoomOut saved, the two
 * calls are meant to be made in pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using System.Linq;
using Sirenix.OdinInspector;

public class PC2DCameraService : MonoBehaviour, ICameraService
{
    public Image backgroundImage;
    public Image foregroundImage;

    /// <summary>
    /// Cached from the ProCamera2D singletons in Awake; several methods still read
    /// ProCamera2D.Instance directly instead.
    /// </summary>
    private ProCamera2D instance;
    private ProCamera2DShake shakeInstance;

    public CanvasGroup transitionCanvas;
    public Image transitionImage;
    public Image loadingIcon;
    /// <summary>
    /// Invoked at most once by OnTransitionEnded, which then clears it.
    /// </summary>
    private Action callback;
    [SerializeField] private Image waterMask;
    /// <summary>
    /// Camera euler angles saved by ZoomOut or Test_ZoomOut and restored by ZoomIn; it stays
    /// Vector3.zero until one of them has run.
    /// </summary>
    private Vector3 cachedRotation;
    private float cachedFieldOfView;

    /// <summary>
    /// When set, zooming only moves the camera and never rotates it, and the zoomed-out height is
    /// scaled from the camera's Y offset instead of using zoomedOutOffsetY.
    /// </summary>
    [SerializeField] private bool useCQ1Zoom;
    [SerializeField] private CameraPanController cameraPanController;
    private bool isLoadingAnimationEnabled;

    /// <summary>
    /// These four flags pick which scene effects Test_ZoomOut hides; ZoomOut itself ignores them.
    /// </summary>
    public bool haxHideWater;
    public bool haxHideSunrays;
    public bool haxHideShadows;
    public bool haxStopClouds;

    /// <summary>
    /// Toggle state for the Test_ZoomOut button, so a second press zooms back in.
    /// </summary>
    private bool haxZoomed;

    [BoxGroup("Zoom Settings")] public float zoomedOutPositionZ = -34;
    [BoxGroup("Zoom Settings")] public float zoomedOutRotationX = -50;
    [BoxGroup("Zoom Settings")] public float zoomedOutOffsetY = -12.0f;
    /// <summary>
    /// Also used as the reference distance when the Y offset is scaled for the zoomed-out view.
    /// </summary>
    [BoxGroup("Zoom Settings")] public float zoomedInPositionZ = -3.5f;
    [BoxGroup("Zoom Settings")] public float zoomDuration = 0.75f;
    [BoxGroup("Zoom Settings")] public Ease zoomOutEase = Ease.OutSine;
    [BoxGroup("Zoom Settings")] public Ease zoomInEase = Ease.OutSine;
    [BoxGroup("Zoom Settings")] public Ease zoomOutRotationEase = Ease.OutSine;
    [BoxGroup("Zoom Settings")] public Ease zoomInRotationEase = Ease.OutSine;

    [Header("[ HAX ZoomOut ]")]
    public float haxZoomDuration = 10.0f;
    public float haxZoomOutDistance = -10;
    public Ease haxEase = Ease.Linear;

    /// <summary>
    /// Plane through the points (1,0,0), (0,1,0) and the origin, which is the world XY plane at z =
    /// 0.
    /// </summary>
    private Plane worldPlane = new Plane(Vector3.right, Vector3.up, Vector3.zero);

    private void Awake()
    {
        // The transition canvas starts hidden, and the water mask starts fully transparent and
        // disabled, so the first ZoomOut fades the mask in from 0.
        instance = ProCamera2D.Instance;
        shakeInstance = ProCamera2DShake.Instance;
        transitionCanvas.gameObject.SetActive(false);
        waterMask.SetAlpha(0);
        waterMask.enabled = false;
    }

    public void SetCameraEnabled(bool enabled)
    {
        ProCamera2D.Instance.GameCamera.enabled = enabled;
    }

    public void SetPreset(CameraPreset preset)
    {
        // IsRelativeOffset is turned off so ProCamera2D reads the preset offsets as absolute
        // values.
        instance.GameCamera.transform.localEulerAngles = preset.rotation;
        instance.GameCamera.fieldOfView = preset.fieldOfView;
        instance.IsRelativeOffset = false;
        instance.OffsetX = preset.offset.x;
        instance.OffsetY = preset.offset.y;
    }

    public void Shake(ShakePreset preset)
    {
        shakeInstance.Shake(preset);
    }

    public void ConstantShake(ConstantShakePreset preset)
    {
        shakeInstance.ConstantShake(preset);
    }

    public void StopConstantShake(float duration)
    {
        shakeInstance.StopConstantShaking(duration);
    }

    public void TransitionExit(CameraTransitionData data, System.Action done, bool withLoadingAnimation = false)
    {
        // Stops every coroutine on this component, including a running _AnimateLoad loop, before a
        // new transition starts.
        StopAllCoroutines();

        transitionCanvas.gameObject.SetActive(true);

        // The flag has to be set before ShowLoadingAnimation, which reads it. HideLoadingAnimation
        // checks the same flag when the fade to 0 ends, so an icon started here keeps pulsing
        // through a later TransitionEnter.
        isLoadingAnimationEnabled = withLoadingAnimation;

        ShowLoadingAnimation(data.color);

        // Fades from transparent to opaque; the canvas stays active afterwards because the target
        // alpha is above 0.
        DoFade(data.color, 0, 1, data.duration, done);
    }

    public void TransitionEnter(CameraTransitionData data, System.Action done)
    {
        StopAllCoroutines();

        transitionCanvas.gameObject.SetActive(true);

        // Fades from opaque to transparent; DoFade then hides the canvas once alpha reaches 0.
        DoFade(data.color, 1, 0, data.duration, done);
    }

    /// <summary>
    /// Hand-driven pulse of the loading icon that runs for as long as the transition canvas is
    /// active. The first expansion duration grows the icon from scale 1 toward loadingIconUpScale,
    /// the second shrinks it back, and then elapsed time resets to 0 to start the next cycle.
    /// </summary>
    IEnumerator _AnimateLoad()
    {
        PanelSystemData data = Contexts.sharedInstance.config.gameConfig.value.panelSystemData;

        loadingIcon.transform.localScale = Vector3.one;
        var iconElapsed = 0.0f;

        while (transitionCanvas.gameObject.activeSelf)
        {
            if (iconElapsed < data.loadingIconExpansionDuration)
            {
                loadingIcon.transform.localScale = Vector3.one * Mathf.Lerp(1, data.loadingIconUpScale, iconElapsed / data.loadingIconExpansionDuration);
            }
            else if (iconElapsed < data.loadingIconExpansionDuration * 2)
            {
                loadingIcon.transform.localScale = Vector3.one * Mathf.Lerp(data.loadingIconUpScale, 1, iconElapsed / (data.loadingIconExpansionDuration * 2));
            }
            else
            {
                iconElapsed = 0;
            }

            iconElapsed += Time.deltaTime;

            yield return null;
        }
    }

    void OnTransitionEnded()
    {
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }


    public void SetBackgroundImage(Sprite sprite)
    {
        backgroundImage.sprite = sprite;
        // A null sprite disables the image rather than drawing an empty one.
        backgroundImage.enabled = sprite != null;
    }


    public void SetForegroundImage(Sprite sprite)
    {
        foregroundImage.sprite = sprite;
        foregroundImage.enabled = sprite != null;
    }

    public void SetBackgroundColor(Color color)
    {
        ProCamera2D.Instance.GameCamera.backgroundColor = color;
    }

    /// <summary>
    /// Moves this component's own transform, not the game camera. Y shifts by distance × OffsetY /
    /// 3.5; for example, distance 20 and OffsetY -7 give -20 × -7 / -3.5 = -40, and z becomes -20.
    /// </summary>
    public void Zoom(float distance = 20, float duration = 0.75f)
    {
        var endPosition = transform.position;
        endPosition.y += (-distance * instance.OffsetY / -3.5f);
        endPosition.z = -distance;
        transform.DOLocalMove(endPosition, duration).SetEase(Ease.InOutCubic);
    }

    public void MoveCameraInstantlyToPosition(Vector3 position)
    {
        // ProCamera2D's Y offset is added first, so the given position is treated as the point to
        // frame rather than the raw camera position.
        position.y += instance.OffsetY;
        instance.MoveCameraInstantlyToPosition(position);
    }

    public void ShowLetterbox(float amount, float duration) { }
    public void HideLetterbox(float duration) { }

    /// <summary>
    /// Undoes ZoomOut: it turns shake back on, returns the camera to the targets' midpoint at
    /// zoomedInPositionZ, restores the saved rotation, brings the water back, and fades sunrays and
    /// minimap effects back in.
    /// </summary>
    public void ZoomIn()
    {
        EnableShake();

        // The duration is zero, so the move, rotation and mask fade jump to their end values
        // instead of animating; the zoomIn eases then have no visible effect.
        var duration = 0;

        var cameraTransform = ProCamera2D.Instance.GameCamera.transform;

        ProCamera2D.Instance.RecalculateTargetsMidPoint();
        var zoomedInPos = ProCamera2D.Instance.TargetsMidPoint;
        zoomedInPos.y += ProCamera2D.Instance.OffsetY;
        zoomedInPos.z = zoomedInPositionZ;

        // Kills any running zoom tween on the camera so the zoom-out move cannot keep pulling
        // against this one.
        cameraTransform.DOKill();
        cameraTransform.DOLocalMove(zoomedInPos, duration).SetEase(this.zoomInEase).SetUpdate(isIndependentUpdate: true).OnComplete(() =>
        {
            // ---- make sure we didn't mess up any calculation at the camera level ----
            ProCamera2D.Instance.ResetMovement();
            // The camera is moved while ProCamera2D is disabled, so its internal movement is reset
            // and resynced to the final position before following is re-enabled.
            ProCamera2D.Instance.MoveCameraInstantlyToPosition(zoomedInPos);
            ProCamera2D.Instance.enabled = true;
            // ------------------------------------------------------------------------
        });

        if (!useCQ1Zoom)
        {
            var targetRotation = cachedRotation;
            cameraTransform.DOLocalRotate(targetRotation, duration).SetEase(this.zoomInRotationEase).SetUpdate(isIndependentUpdate: true);
        }

        // DOKill(true) completes a running mask fade first, so its OnComplete (such as turning the
        // water off) runs before the new fade begins.
        waterMask.DOKill(true);

        var water = FindObjectOfType<Water>();

        if (water != null)
        {
            // The water is switched on at once, under the still-opaque mask, so it is visible by
            // the time the mask has faded.
            water.SetActive(true);
        }

        waterMask.DOFade(0, duration).SetUpdate(isIndependentUpdate: true).OnComplete(() =>
        {
            waterMask.enabled = false;
        });

        var sunray = FindObjectOfType<SunrayFader>();
        if (sunray != null)
        {
            sunray.FadeIn(zoomInEase, duration);
        }

        var minimap = FindObjectOfType<MinimapFaderManager>();
        if (minimap != null)
        {
            minimap.FadeIn(zoomInEase, duration);
        }

        var clouds = FindObjectOfType<CloudFaderManager>();
        if (clouds != null)
        {
            clouds.DisableMinimapMode();
        }

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.zoomSFX);
    }

    public void ZoomOut()
    {
        var cameraTransform = ProCamera2D.Instance.GameCamera.transform;
        // The rotation is saved before any rotate tween starts, so ZoomIn can return to the view
        // the player had.
        cachedRotation = cameraTransform.rotation.eulerAngles;

        DisableShake();
        ProCamera2DShake.Instance.StopShaking();

        ProCamera2D.Instance.RecalculateTargetsMidPoint();
        var zoomedOutPos = ProCamera2D.Instance.TargetsMidPoint;


        if (useCQ1Zoom)
        {
            // Scales the Y offset with distance; with the defaults, -34 × OffsetY / -3.5 ≈ 9.71 ×
            // OffsetY, so an OffsetY of 2 lifts the target by about 19.4.
            zoomedOutPos.y += zoomedOutPositionZ * ProCamera2D.Instance.OffsetY / zoomedInPositionZ;
        }
        else
        {
            zoomedOutPos.y += zoomedOutOffsetY;
        }

        zoomedOutPos.z = zoomedOutPositionZ;

        // ProCamera2D is disabled so it stops moving the camera while the tween drives it; ZoomIn
        // re-enables it.
        ProCamera2D.Instance.enabled = false;

        cameraTransform.DOKill();
        // Independent update makes the zoom tweens ignore Time.timeScale, so they still run while
        // the game is paused.
        cameraTransform.DOLocalMove(zoomedOutPos, zoomDuration).SetEase(this.zoomOutEase).SetUpdate(isIndependentUpdate: true);

        if (!useCQ1Zoom)
        {
            var targetRotation = new Vector3(zoomedOutRotationX, 0, 0);
            cameraTransform.DOLocalRotate(targetRotation, zoomDuration).SetEase(this.zoomOutRotationEase).SetUpdate(isIndependentUpdate: true);
        }
        
        waterMask.DOKill(true);
        waterMask.enabled = true;

        // The water object is turned off only after the mask is fully opaque, so it disappears
        // without a visible pop.
        waterMask.DOFade(1, zoomDuration).SetUpdate(isIndependentUpdate: true).OnComplete(() =>
        {
            Water water = FindObjectOfType<Water>();
            if (water != null)
            {
                water.SetActive(false);
            }
        });

        var sunray = FindObjectOfType<SunrayFader>();
        if (sunray != null)
        {
            sunray.FadeOut(zoomOutEase, zoomDuration);
        }

        var minimap = FindObjectOfType<MinimapFaderManager>();
        if (minimap != null)
        {
            minimap.FadeOut(zoomOutEase, zoomDuration);
        }

        var clouds = FindObjectOfType<CloudFaderManager>();

        if (clouds != null)
        {
            clouds.EnableMinimapMode();
        }

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.zoomSFX);
    }

    public void EnablePan()
    {
        cameraPanController.enabled = true;
    }

    public void DisablePan()
    {
        cameraPanController.enabled = false;
    }

    void DisableShake()
    {
        ProCamera2DShake.Instance.isShakeAllowed = false;
    }

    void EnableShake()
    {
        ProCamera2DShake.Instance.isShakeAllowed = true;
    }

    /// <summary>
    /// The four flags come from the pan controller's onLimitsUpdated event and are passed through
    /// to the callback unchanged.
    /// </summary>
    public void AddPanBoundaryListener(Action<bool, bool, bool, bool> callback)
    {
        cameraPanController.onLimitsUpdated.AddListener(callback);
    }

    public void RemovePanBoundaryListener(Action<bool, bool, bool, bool> callback)
    {
        cameraPanController.onLimitsUpdated.RemoveListener(callback);
    }

    public void ShowLoadingAnimation(Color bgColor)
    {
        // With the animation disabled, the icon is hidden and no tween starts.
        if (!isLoadingAnimationEnabled)
        {
            loadingIcon.gameObject.SetActive(false);
            return;
        }

        loadingIcon.gameObject.SetActive(true);

        // Kills an earlier pulse so repeated calls do not stack scale tweens.
        loadingIcon.transform.DOKill();

        PanelSystemData data = Contexts.sharedInstance.config.gameConfig.value.panelSystemData;

        // Loops forever (-1) as a yoyo between the current scale and loadingIconUpScale, ignoring
        // timeScale; only a DOKill, such as the one in HideLoadingAnimation, stops it.
        loadingIcon.transform.DOScale(data.loadingIconUpScale, data.loadingIconExpansionDuration).SetLoops(-1, LoopType.Yoyo).SetEase(data.loadingIconEaseType).SetUpdate(true);
    }

    public void HideLoadingAnimation()
    {
        if (!isLoadingAnimationEnabled)
        {
            return;
        }

        // Stops the pulse and puts the icon back to scale 1 but leaves it active.
        loadingIcon.transform.DOKill();

        loadingIcon.transform.localScale = Vector3.one;
    }

    public void DoFade(Color color, float from, float to, float duration, Action done)
    {
        // Kills any fade in progress so two fades never fight over alpha; the old fade's done
        // callback is then dropped.
        transitionCanvas.DOKill();

        transitionCanvas.alpha = from;

        transitionImage.color = color;

        // Unlike the zoom tweens, this fade is not set to independent update, so it follows
        // Time.timeScale.
        transitionCanvas.DOFade(to, duration).OnComplete(() =>
        {
            if (done != null)
            {
                done();
            }

            // Only a fade that ends at alpha 0 or below hides the canvas and stops the loading
            // icon; the done callback runs before that.
            if (to <= 0)
            {
                transitionCanvas.gameObject.SetActive(false);
                HideLoadingAnimation();
            }
        });
    }


    /// <summary>
    /// Inspector button that previews a zoom-out with the hax settings and hides only the effects
    /// whose flags are set. It does not turn off shake or play the zoom sound, and pressing it
    /// again calls Test_ZoomIn.
    /// </summary>
    [Button]
    public void Test_ZoomOut()
    {
        if (haxZoomed)
        {
            Test_ZoomIn();
            return;
        }

        haxZoomed = true;

        var cameraTransform = ProCamera2D.Instance.GameCamera.transform;
        cachedRotation = cameraTransform.rotation.eulerAngles;

        ProCamera2D.Instance.RecalculateTargetsMidPoint();
        var zoomedOutPos = ProCamera2D.Instance.TargetsMidPoint;

        // The same distance scaling as the CQ1 branch of ZoomOut, using haxZoomOutDistance as both
        // the scale factor and the final z.
        zoomedOutPos.y += haxZoomOutDistance * ProCamera2D.Instance.OffsetY / zoomedInPositionZ;
        zoomedOutPos.z = haxZoomOutDistance;

        ProCamera2D.Instance.enabled = false;

        cameraTransform.DOKill();
        cameraTransform.DOLocalMove(zoomedOutPos, haxZoomDuration).SetEase(this.haxEase).SetUpdate(isIndependentUpdate: true);

        if(haxHideWater)
        {
            waterMask.DOKill(true);
            waterMask.enabled = true;

            waterMask.DOFade(1, haxZoomDuration).SetUpdate(isIndependentUpdate: true).OnComplete(() =>
            {
                Water water = FindObjectOfType<Water>();
                if (water != null)
                {
                    water.SetActive(false);
                }
            });
        }

        if(haxHideSunrays)
        {
            var sunray = FindObjectOfType<SunrayFader>();
            if (sunray != null)
            {
                sunray.FadeOut(haxEase, haxZoomDuration);
            }
        }

        if(haxHideShadows)
        {
            var minimap = FindObjectOfType<MinimapFaderManager>();
            if (minimap != null)
            {
                minimap.FadeOut(haxEase, haxZoomDuration);
            }
        }

        if(haxStopClouds)
        {
            var clouds = FindObjectOfType<CloudFaderManager>();

            if (clouds != null)
            {
                clouds.EnableMinimapMode();
            }
        }
    }

    /// <summary>
    /// Clears the toggle so the next Test_ZoomOut press zooms out again, then runs the normal
    /// ZoomIn.
    /// </summary>
    [Button]
    void Test_ZoomIn()
    {
        haxZoomed = false;
        ZoomIn();
    }
}
