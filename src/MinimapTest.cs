/*
 * Toggles, via an OnGUI button or the M key, between the normal follow camera and a zoomed-out,
 * tilted minimap view. Zooming out stops any running camera tweens and disables ProCamera2D so it
 * no longer drives the camera. It caches the field of view and rotation, then tweens position,
 * field of view and rotation. Zooming in tweens back to the cached values and re-enables
 * ProCamera2D once the move finishes. The Minimap input state is pushed on zoom-out and popped on
 * zoom-in. Two more buttons toggle the water object and the screen overlay effect.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class MinimapTest : MonoBehaviour
{
    /// <summary>
    /// The zoomed-out z and the zoomed-in z are absolute, while zoomedOutOffsetY is added to the
    /// targets' midpoint. Example: a midpoint of (10, 5, 0) becomes (10, -17, -34).
    /// </summary>
    public float zoomedOutPositionZ = -34.0f;
    public float zoomedOutRotationX = -33.0f;
    public float zoomedOutOffsetY = -22.0f;
    public float zoomedInPositionZ = -3.5f;
    public float zoomDuration = 0.75f;

    public Ease zoomOutEase = Ease.OutSine;
    public Ease zoomInEase = Ease.OutSine;
    public Ease zoomOutRotationEase = Ease.OutSine;
    public Ease zoomInRotationEase = Ease.OutSine;

    public GameObject waterMobile;
    public ScreenOverlay screenOverlay;

    /// <summary>
    /// The cached values below hold meaning only after a ZoomOut has run.
    /// </summary>
    private bool zoomedOut = false;
    private Vector3 cachedRotation;
    private float cachedFieldOfView;

    public void OnGUI()
    {
        GUILayout.BeginArea( GUIHelpers.AlignRect( 120.0f, Screen.height, GUIHelpers.Alignment.TOPRIGHT ) );
        GUILayout.BeginVertical();
        if ( GUILayout.Button( "Toggle Minimap", GUILayout.Width( 120.0f ), GUILayout.Height( 80.0f ) ) )
        {
            DoZoom();
        }

        // Toggle animated water in mobile water prefab
        if ( GUILayout.Button( "Toggle Water", GUILayout.Width( 120.0f ), GUILayout.Height( 80.0f ) ) )
        {
            DoToggleWater();
        }

        // Toggle color overlay image effect
        if ( GUILayout.Button( "Toggle Overlay", GUILayout.Width( 120.0f ), GUILayout.Height( 80.0f ) ) )
        {
            DoToggleOverlay();
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    private void Update()
    {
        if ( Input.GetKeyDown( KeyCode.M ) )
        {
            DoZoom();
        }
    }

    private void DoZoom()
    {
        if ( zoomedOut )
        {
            ZoomIn();
            zoomedOut = false;
            // Zoom-in and zoom-out strictly alternate, so each Pop matches the Push made on the
            // previous zoom-out.
            Contexts.sharedInstance.input.CreateInputStateCommand( InputStateCommand.Pop, InputState.Minimap );
        }
        else
        {
            ZoomOut();
            zoomedOut = true;
            Contexts.sharedInstance.input.CreateInputStateCommand( InputStateCommand.Push, InputState.Minimap );
        }
    }

    private void DoToggleWater()
    {
        if ( waterMobile != null )
        {
            waterMobile.gameObject.SetActive( !waterMobile.gameObject.activeInHierarchy );
        }
    }

    private void DoToggleOverlay()
    {
        if ( screenOverlay != null )
        {
            screenOverlay.enabled = !screenOverlay.enabled;
        }
    }

    private void ZoomOut()
    {
        var cameraTransform = ProCamera2D.Instance.GameCamera.transform;
        // Killing with complete set to true finishes running tweens at once, including a pending
        // zoom-in's OnComplete that re-enables ProCamera2D. That is why ProCamera2D is disabled
        // only after this.
        cameraTransform.DOKill( true );
        ProCamera2D.Instance.GameCamera.DOKill( true );
        ProCamera2D.Instance.enabled = false;

        var position = ProCamera2D.Instance.TargetsMidPoint;
        position.y += zoomedOutOffsetY;
        position.z = zoomedOutPositionZ;

        cameraTransform.DOLocalMove( position, zoomDuration ).SetEase( zoomOutEase );

        // The field of view is cached before the tween starts, so the pre-zoom value is what
        // ZoomIn restores.
        cachedFieldOfView = ProCamera2D.Instance.GameCamera.fieldOfView;
        ProCamera2D.Instance.GameCamera.DOFieldOfView( 30.0f, zoomDuration ).SetEase( zoomOutEase );

        cachedRotation = cameraTransform.rotation.eulerAngles;
        cameraTransform.DOLocalRotate( new Vector3( zoomedOutRotationX, 0.0f, 0.0f ), zoomDuration ).SetEase( zoomOutRotationEase );
    }

    private void ZoomIn()
    {  
        var cameraTransform = ProCamera2D.Instance.GameCamera.transform;

        var position = ProCamera2D.Instance.TargetsMidPoint;
        // Uses ProCamera2D's own OffsetY rather than zoomedOutOffsetY, returning to the follow
        // camera's usual framing.
        position.y += ProCamera2D.Instance.OffsetY;
        position.z = zoomedInPositionZ;

        // ProCamera2D is re-enabled only when the move finishes, so it does not fight the tween.
        cameraTransform.DOLocalMove( position, zoomDuration ).SetEase( zoomInEase ).OnComplete( () =>
        {
            ProCamera2D.Instance.enabled = true;
        } );

        ProCamera2D.Instance.GameCamera.DOFieldOfView( cachedFieldOfView, zoomDuration ).SetEase( zoomInEase );
        cameraTransform.DOLocalRotate( cachedRotation, zoomDuration ).SetEase( zoomInRotationEase );
    }
}
