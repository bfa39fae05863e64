using Com.LuisPedroFonseca.ProCamera2D;
using Rewired;
using Sigtrap.Relays;
using UnityEngine;

/// <summary>
/// Pans the zoomed-out map camera with player one's move axis while enabled, keeping its position
/// inside limits. onLimitsUpdated tells which edges (top, bottom, left, right) are reached, once
/// after each enable and again whenever that changes.
/// </summary>
public class CameraPanController : MonoBehaviour
{
    public Relay<bool, bool, bool, bool> onLimitsUpdated = new Relay<bool, bool, bool, bool>();

    /// <summary>
    /// Range of the camera's x and y position.
    /// </summary>
    [SerializeField] private Rect limits;
    /// <summary>
    /// World units per second at full stick.
    /// </summary>
    [SerializeField] private float speed = 20f;

    private bool hasDispatched;
    private bool topReached;
    private bool bottomReached;
    private bool leftReached;
    private bool rightReached;

    private void OnEnable()
    {
        hasDispatched = false;
    }

    private void Update()
    {
        Transform cameraTransform = ProCamera2D.Instance.GameCamera.transform;
        Vector3 position = cameraTransform.position;

        Vector2 axis = ReInput.players.GetPlayer(0).GetAxis2D((int)PlayerAction.MoveHorizontal, (int)PlayerAction.MoveVertical);
        // Only a moving stick clamps the camera, so a zoom tween running alongside is left alone.
        if (axis != Vector2.zero)
        {
            // Unscaled time, since the map is shown while the game is paused.
            position.x = Mathf.Clamp(position.x + axis.x * speed * Time.unscaledDeltaTime, limits.xMin, limits.xMax);
            position.y = Mathf.Clamp(position.y + axis.y * speed * Time.unscaledDeltaTime, limits.yMin, limits.yMax);
            cameraTransform.position = position;
        }

        bool top = position.y >= limits.yMax;
        bool bottom = position.y <= limits.yMin;
        bool left = position.x <= limits.xMin;
        bool right = position.x >= limits.xMax;
        if (hasDispatched && top == topReached && bottom == bottomReached && left == leftReached && right == rightReached)
        {
            return;
        }

        hasDispatched = true;
        topReached = top;
        bottomReached = bottom;
        leftReached = left;
        rightReached = right;
        onLimitsUpdated.Dispatch(top, bottom, left, right);
    }
}
