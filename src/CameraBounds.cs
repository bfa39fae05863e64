/*
 * Each frame, unless the game is in flight, keeps the single-player companion near the player.
 * When the squared distance between the two views passes a threshold picked by the companion's
 * combat mode, the companion is teleported to the player's position and taken out of combat mode.
 * Start caches the game config that supplies those thresholds, so Start must run before Update.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;
using Com.LuisPedroFonseca.ProCamera2D;

public class CameraBounds : MonoBehaviour
{
    [SerializeField]
    private EdgeCollider2D edgeCollider;
    [SerializeField]
    public Rect viewportBounds;
    [SerializeField]
    public Rect colliderBounds;
    
    public ViewportOffset colliderViewportOffset;

    public bool useViewportToLockCameraBounds;
    public bool modifyInfluence;

    [ShowInInspector, ReadOnly]
    private bool lockCameraBounds;

    private Vector2[] corners = new Vector2[5];
    private Plane worldPlane;

    private GameConfigData gameData;

    [Serializable]
    public class ViewportOffset
    {
        public Vector3 topLeft;
        public Vector3 topRight;
        public Vector3 bottomLeft;
        public Vector3 bottomRight;
    }

    private void Start()
    {
        // The three points lie on the X axis, the Y axis and the origin, so the plane is the world
        // XY plane at z = 0.
        worldPlane = new Plane(Vector3.right, Vector3.up, Vector3.zero);
        transform.rotation = Quaternion.identity;

        gameData = Contexts.sharedInstance.config.gameConfig.value;
    }

    private void Update()
    {
        // While flying, the companion is never teleported.
        if (Contexts.sharedInstance.gameState.isFlying)
            return;

        var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(PlayerId.Player1);
        var companion = Contexts.sharedInstance.game.GetEntityWithPlayerId(PlayerId.Player2);

        if (Contexts.sharedInstance.gameState.hasGameMode && Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            if (player != null && player.hasView && companion != null && companion.hasView)
            {
                // This is a squared length, and the threshold is compared against it as stored. A
                // setting of 25 trips once the two are more than 5 units apart.
                var distanceScalar = (companion.view.transform.position - player.view.transform.position).sqrMagnitude;
                var teleportDistance = companion.isInCombatMode ? gameData.companionSettings.inCombatTeleportDistance : gameData.companionSettings.outOfCombatTeleportDistance;
                var isTooFarAway = distanceScalar > teleportDistance;

                if (isTooFarAway)
                {
                    // Companions flagged CannotTeleport stay where they are, and their combat mode
                    // is left unchanged.
                    if (!Utils.HasUnitFlag(companion.unitFlags.value, UnitFlags.CannotTeleport))
                    {
                        companion.unitViewController.value.Teleport(player.view.transform.position);
                        // Clearing combat mode means the next frame checks against the
                        // out-of-combat threshold.
                        companion.isInCombatMode = false;
                    }
                }
            }
        }
    }
}
