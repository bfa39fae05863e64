/*
 * Swaps the two player entities (ids 0 and 1) in two phases spread over frames. In single-player
 * mode, a swap starts when player 0 has a swap command and neither player is killed or flagged
 * CannotSwap. Starting a swap consumes the command, kills the tweens on both rigidbodies, plays
 * SwapTeleport on both view controllers and sets swapStarted. On a later frame, once both players
 * carry CanSwapTeleport, DoSwap exchanges their ids, positions, facing and, when needed, the AI
 * role and camera weighting. It also toggles isPlayer1Cat.
 */
using DG.Tweening;
using Entitas;

public class SwapPlayerSystem : IExecuteSystem
{
    private readonly FrameworkContext frameworkContext;
    private readonly GameContext gameContext;
    private readonly GameStateContext gameStateContext;

    /// <summary>
    /// StartSwap sets this and DoSwap clears it, so the CanSwapTeleport flags alone cannot trigger
    /// a swap.
    /// </summary>
    private bool swapStarted;

    public SwapPlayerSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        gameContext = contexts.game;
        gameStateContext = contexts.gameState;
    }

    public void Execute()
    {
        // Players are looked up by id on every frame, so after DoSwap the entity returned for id 0
        // is the other one.
        var player1 = gameContext.GetEntityWithPlayerId(0);
        var player2 = gameContext.GetEntityWithPlayerId(1);

        // The finish check runs before new commands are handled, so a swap started this frame
        // finishes on a later frame at the earliest.
        if (swapStarted && Utils.HasUnitFlag(player1.unitFlags.value, UnitFlags.CanSwapTeleport) &&
            Utils.HasUnitFlag(player2.unitFlags.value, UnitFlags.CanSwapTeleport))
        {
            DoSwap(player1, player2);
        }

        if (gameStateContext.gameMode.value == GameMode.SinglePlayer)
        {
            ExecuteSinglePlayer(player1, player2);
        }
    }

    private void ExecuteSinglePlayer(GameEntity p1, GameEntity p2)
    {
        //handle swapping
        var canSwap = !p1.isKilled && p1.hasSwapPlayerCommand && !p2.isKilled &&
                      !(Utils.HasUnitFlag(p1.unitFlags.value, UnitFlags.CannotSwap) ||
                        Utils.HasUnitFlag(p2.unitFlags.value, UnitFlags.CannotSwap));

        // In single-player mode only player 0's command is needed, and it is removed as soon as
        // the swap starts.
        if (canSwap)
        {
            p1.RemoveSwapPlayerCommand();
            StartSwap(p1, p2);
        }

        // reset command
        if (p1.hasSwapPlayerCommand && frameworkContext.timeService.value.time > p1.swapPlayerCommand.lifetime)
        {
            // The command is only still here if it was not used; it is dropped once the time
            // service's time passes its lifetime, which is treated as an absolute time.
            p1.RemoveSwapPlayerCommand();
        }
    }

    /// <summary>
    /// Both players must issue a swap command here, and both commands are consumed together.
    /// </summary>
    private void ExecuteTwoPlayer(GameEntity p1, GameEntity p2)
    {
        //handle swapping
        var canSwap = !p1.isKilled && p1.hasSwapPlayerCommand && !p2.isKilled && p2.hasSwapPlayerCommand &&
                      !(Utils.HasUnitFlag(p1.unitFlags.value, UnitFlags.CannotSwap) ||
                        Utils.HasUnitFlag(p2.unitFlags.value, UnitFlags.CannotSwap));

        if (canSwap)
        {
            p1.RemoveSwapPlayerCommand();
            p2.RemoveSwapPlayerCommand();
            StartSwap(p1, p2);
        }
    }

    private void StartSwap(GameEntity p1, GameEntity p2)
    {
        swapStarted = true;

        p1.rigidbody2D.value.DOKill();
        p2.rigidbody2D.value.DOKill();

        p1.unitViewController.value.SwapTeleport();
        p2.unitViewController.value.SwapTeleport();
    }

    private void DoSwap(GameEntity p1, GameEntity p2)
    {
        swapStarted = false;

        // The ids are removed before they are re-added because Entitas does not allow adding a
        // component that already exists; afterwards the former player 0 holds id 1.
        p1.RemovePlayerId();
        p2.RemovePlayerId();

        p1.AddPlayerId(1);
        p2.AddPlayerId(0);

        // When the entity moving to id 0 was the AI, the roles swap with it: that entity gets full
        // camera influence (1) and the other gets none (0).
        if (p2.isAIPlayer)
        {
            p2.isAIPlayer = false;
            p1.isAIPlayer = true;

            var p1ParallaxLayer = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GetCameraTarget(p1.view.transform);
            var p2ParallaxLayer = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GetCameraTarget(p2.view.transform);

            Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AdjustCameraTargetInfluence(p1ParallaxLayer, 0f, 0f, 0f);
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AdjustCameraTargetInfluence(p2ParallaxLayer, 1f, 1f, 0f);
        }

        // Both the transform and the rigidbody are moved so that the view and the physics body
        // agree on the new spots.
        var p1Position = p1.view.transform.position;
        var p2Position = p2.view.transform.position;

        p1.view.transform.position = p2Position;
        p2.view.transform.position = p1Position;
        p1.rigidbody2D.value.position = p2Position;
        p2.rigidbody2D.value.position = p1Position;

        // Facing and wasFacingRight are swapped through temporaries so each player keeps a
        // consistent orientation.
        var tmpFacing = p1.facing.value;
        var tmpFlipX = p1.wasFacingRight;

        p1.facing.value = p2.facing.value;
        p2.facing.value = tmpFacing;
        p1.wasFacingRight = p2.wasFacingRight;
        p2.wasFacingRight = tmpFlipX;

        // The shared isPlayer1Cat flag flips on every completed swap.
        Contexts.sharedInstance.gameState.isPlayer1Cat = !Contexts.sharedInstance.gameState.isPlayer1Cat;
    }
}
