/*
 * In two-player mode, each frame weights each player's camera influence by their height on screen.
 * Rays from the bottom-centre and top-centre of the viewport are cast onto the world plane to find
 * the visible y range, and each player's y is mapped into that range.
 */
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class TwoPlayerModeCameraInfluenceSystem : IExecuteSystem {

    GameStateContext gameStateContext;
    /// <summary>
    /// The points (1,0,0), (0,1,0) and the origin define the z = 0 plane.
    /// </summary>
    Plane worldPlane = new Plane(Vector3.right, Vector3.up, Vector3.zero);

    public TwoPlayerModeCameraInfluenceSystem(Contexts contexts) {
        this.gameStateContext = contexts.gameState;
    }

    public void Execute() {
        if (gameStateContext.IsTwoPlayerMode()) {
            var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            var companion = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

            Ray ray = ProCamera2D.Instance.GameCamera.ViewportPointToRay(new Vector3(0.5f, 0f));
            float hit;
            worldPlane.Raycast(ray, out hit);
            var yMin = ray.GetPoint(hit).y;

            ray = ProCamera2D.Instance.GameCamera.ViewportPointToRay(new Vector3(0.5f, 1f));
            worldPlane.Raycast(ray, out hit);
            var yMax = ray.GetPoint(hit).y;

            // InverseLerp clamps to 0 at the bottom edge and 1 at the top; influence is 1 minus
            // that, floored at 0.4. For example, halfway up gives 0.5 and the top edge gives 0.4.
            var playerInfluence = Mathf.Max(0.4f, 1f - Mathf.InverseLerp(yMin, yMax, player.position.value.y));
            var companionInfluence = Mathf.Max(0.4f, 1f - Mathf.InverseLerp(yMin, yMax, companion.position.value.y));

            var playerCameraTarget = ProCamera2D.Instance.GetCameraTarget(player.view.transform);
            ProCamera2D.Instance.AdjustCameraTargetInfluence(playerCameraTarget, playerInfluence, playerInfluence, 0f);

            var companionCameraTarget = ProCamera2D.Instance.GetCameraTarget(companion.view.transform);
            ProCamera2D.Instance.AdjustCameraTargetInfluence(companionCameraTarget, companionInfluence, companionInfluence, 0f);
        }
    }
}
