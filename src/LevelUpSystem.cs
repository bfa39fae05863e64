/*
 * Levels the party up when experience changes, by watching the game-state group that holds
 * Experience and running Execute from its added event rather than each frame. Execute turns
 * surplus experience into levels, recomputes base health, attack and magic from player one's unit
 * data, and writes the same values to both player entities. Living players are refilled, rumbled,
 * flashed and shown a level-up effect; killed players only get the new base stats. Initialize must
 * run before experience changes for the handler to fire, and TearDown removes the handler.
 */
using Entitas;
using UnityEngine;

public sealed class LevelUpSystem : IInitializeSystem, ITearDownSystem
{
    private GameStateContext gameStateContext;
    private GameContext gameContext;
    private GameConfigData configData;
    private IGroup<GameStateEntity> entities;

    public LevelUpSystem(Contexts contexts)
    {
        gameStateContext = contexts.gameState;
        gameContext = contexts.game;
        configData = contexts.config.gameConfig.value;

        entities = gameStateContext.GetGroup(GameStateMatcher.Experience);
    }

    public void Initialize()
    {
        entities.OnEntityAdded += Entities_OnEntityAdded;
    }

    public void TearDown()
    {
        entities.OnEntityAdded -= Entities_OnEntityAdded;
    }

    private void Entities_OnEntityAdded(IGroup<GameStateEntity> group, GameStateEntity entity, int index, IComponent component)
    {
        Execute();
    }

    public void Execute()
    {
        var level = gameStateContext.level.value;
        var expRequired = Formula.GetExpToNextLevel(level);

        var exp = gameStateContext.experience.value;

        var fireShow = false;
        // Strictly greater: experience equal to the requirement does not level up. Example: a
        // requirement of 100 and exp of 150 gives one level and 50 left over, which is then tested
        // against the next level's requirement.
        while (exp > expRequired)
        {
            fireShow = true;
            level++;
            exp -= expRequired;

            expRequired = Formula.GetExpToNextLevel(level);
        }

        if (fireShow)
        {
            var player1 = gameContext.GetEntityWithPlayerId(0);
            var player2 = gameContext.GetEntityWithPlayerId(1);

            // stats comes from player one, so both players are refilled to player one's mana value
            // below.
            var stats = player1.stats;
            var unitData = player1.unit.data;

            var hp = Formula.GetStatValue(unitData.health, configData.playerHealthGrowthMultiplier, level);
            var atk = Formula.GetStatValue(unitData.attack, configData.playerAttackGrowthMultiplier, level);
            var magic = Formula.GetStatValue(unitData.magic, configData.playerMagicGrowthMultiplier, level);

            player1.stats.health.baseValue = hp;
            player1.stats.attack.baseValue = atk;
            player1.stats.magic.baseValue = magic;

            player2.stats.health.baseValue = hp;
            player2.stats.attack.baseValue = atk;
            player2.stats.magic.baseValue = magic;

            // Killed players keep the new base stats but get no refill, rumble or effect.
            if (!player1.isKilled)
            {
                VibrationController.Instance.MediumRumble(0);
                player1.ReplaceHealth(hp);
                player1.ReplaceMana(stats.mana.Value);
                gameContext.CreateVFX(Contexts.sharedInstance.config.gameConfig.value.levelUpVFXData, player1.position.value);
                player1.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.colors.levelUpFlash.color, 0.15f);
            }

            if (!player2.isKilled)
            {
                VibrationController.Instance.MediumRumble(1);
                player2.ReplaceHealth(hp);
                player2.ReplaceMana(stats.mana.Value);
                gameContext.CreateVFX(Contexts.sharedInstance.config.gameConfig.value.levelUpVFXData, player2.position.value);
                player2.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.colors.levelUpFlash.color, 0.15f);
            }

            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.levelUp);

            // Level is replaced before experience, so anything that reacts to the experience
            // change, including this system's own handler, reads the new level together with the
            // leftover exp.
            gameStateContext.ReplaceLevel(level);
            gameStateContext.ReplaceExperience(exp);
            gameStateContext.SavePlayerProgress();
            AchievementSystem.checkAchievement.Invoke(AchievementID.Kinghood);
        }
    }
}
