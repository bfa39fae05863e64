/*
 * Drives two hero swaps through the game fixture, using the Action press and the swap clips'
 * animation events. It checks that the heroes trade places, facings, player slot and AI state only
 * once both clips have sent teleport-out end. The first swap hands the stick and the camera to the
 * dog. The second swap returns the cat to slot 0.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class SwapPlayerTests
{
    [Fact]
    public void ActionSwapsTheHeroesOnceBothHaveTeleportedOutAndTheStickThenMovesTheDog()
    {
        using var game = new GameFixture();
        game.Start();
        GameEntity cat = GameFixture.Cat, dog = GameFixture.Dog;
        GameStateContext gameState = Contexts.sharedInstance.gameState;

        // Two rounds run the swap both ways: after the first, isPlayer1Cat is false, and after the
        // second it is true again.
        for (int swap = 1; swap <= 2; swap++)
        {
            // Slot 0 holds the hero the player drives, and the roles are read again each round
            // because the swap exchanges them.
            GameEntity played = Player(0), companion = Player(1);
            GameFixture.Press(PlayerAction.Action);
            GameFixture.Enter<UnitSwapAnimatorStateBehaviour>(played, "Swap");
            GameFixture.Enter<UnitSwapAnimatorStateBehaviour>(companion, "Swap");
            // Positions and facings are captured after both clips start but before any teleport
            // event, so they can be compared once the heroes are swapped.
            Vector3 playedAt = played.view.transform.position, companionAt = companion.view.transform.position;
            Vector2 playedFacing = played.facing.value, companionFacing = companion.facing.value;

            // Nothing moves until both swap clips have reached their teleport-out end.
            GameFixture.AnimationEvent(played, "AnimationEvent_OnTeleportOutEnd");
            BootFixture.Frame();
            Assert.Same(played, Player(0));
            GameFixture.AnimationEvent(companion, "AnimationEvent_OnTeleportOutEnd");
            BootFixture.Frame();

            // The two change places, facings and roles; the companion tree goes to the one left behind.
            Assert.Same(companion, Player(0));
            Assert.Equal(playedAt, companion.view.transform.position);
            Assert.Equal(companionAt, played.view.transform.position);
            Assert.Equal((playedFacing, companionFacing), (companion.facing.value, played.facing.value));
            Assert.True(played.isAIPlayer);
            Assert.False(companion.isAIPlayer);
            Assert.Same(game.Config.companionBehaviour, played.aIBehavior.externalBehavior);
            Assert.False(companion.hasAIBehavior);
            Assert.Equal(swap == 2, gameState.isPlayer1Cat);
            // Both clips play out and send teleport-in, so the next round's press begins from
            // heroes that are no longer mid-swap.
            GameFixture.PlayToEnd<UnitSwapAnimatorStateBehaviour>(played);
            GameFixture.PlayToEnd<UnitSwapAnimatorStateBehaviour>(companion);
            GameFixture.AnimationEvent(played, "AnimationEvent_OnTeleportInEnd");
            GameFixture.AnimationEvent(companion, "AnimationEvent_OnTeleportInEnd");

            if (swap == 1)
            {
                // The player now walks the dog, and the camera follows it; the cat stays where it was put.
                Vector3 catAt = cat.view.transform.position;
                GameFixture.Move(Vector2.up, 30);
                Assert.True(dog.view.transform.position.y > game.CatSpawn.y + 0.4f);
                Assert.Equal(dog.view.transform.position, ProCamera2D.Instance.TargetsMidPoint);
                Assert.Equal(catAt, cat.view.transform.position);
            }
        }
        Assert.Empty(BootFixture.Exceptions);
    }

    /// <summary>
    /// Finds the game entity that holds the given player id, where 0 is the hero under the player's
    /// control.
    /// </summary>
    static GameEntity Player(int id)
    {
        return Contexts.sharedInstance.game.GetEntityWithPlayerId(id);
    }
}
