/*
 * Handles GameStateCommand.Reset by rolling the game back to the saved game. It ends and clears
 * every started quest and reverts the undo log, loads the save, then restores both players at the
 * checkpoint and restarts the environment, music and combat state. Input stays at None until
 * player 1's wake animation ends. Then input returns to the world and the current quest, if any,
 * starts again. However many Reset entities arrive in one batch, the reload runs once and every
 * one of them is destroyed.
 */
using Entitas;
using UnityEngine;
using System;
using System.Collections.Generic;
using CatQuest.Data;
using CQ2;

public class ResetGameStateSystem : ReactiveSystem<GameStateEntity>
{
    private GameStateContext gameStateContext;
    private GameContext gameContext;
    private QuestContext questContext;

    public ResetGameStateSystem(Contexts contexts) : base(contexts.gameState)
    {
        gameStateContext = contexts.gameState;
        gameContext = contexts.game;
        questContext = contexts.quest;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        // Order matters here. Quest state and undo records roll back before LoadGame, and
        // RestoreGameState then reads the checkpoint and current quest as they stand after
        // loading.
        if (entities.Count > 0)
        {                    
            this.ResetQuestStates();            

            gameStateContext.LoadGame();

            this.RestoreGameState();
        }

        foreach (var entity in entities)
        {
            entity.isDestroyed = true;
        }
    }

    protected override bool Filter(GameStateEntity entity)
    {
        // Only Reset commands reach Execute; other GameStateCommand values are neither handled nor
        // destroyed here.
        return entity.gameStateCommand.value == GameStateCommand.Reset;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.GameStateCommand);
    }

    private void RestoreGameState()
    {
        // Make sure we are in the right input state
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);

        ScriptingUtils.TriggersOn();
        ScriptingUtils.MonsterChestOn();

        // Players are looked up by player ID, so player 1 faces right and player 2 faces left at
        // their checkpoint positions, whichever character each one is.
        var p1 = gameContext.GetEntityWithPlayerId(0);
        var p2 = gameContext.GetEntityWithPlayerId(1);        

        // Restore Player 1        
        this.RestorePlayerEntity(p1);        

        // Restore Player 2        
        this.RestorePlayerEntity(p2);        

        // Position
        p1.AddTeleportCommand(gameStateContext.checkpoint.p1position);
        p1.facing.value = Vector3.right;
        p2.AddTeleportCommand(gameStateContext.checkpoint.p2position);
        p2.facing.value = Vector3.left;

        // Environment & Music
        var env = ScriptingUtils.GetEnvironment(
            gameStateContext.checkpoint.p1position,
            gameStateContext.checkpoint.p2position,
            SceneType.Overworld);

        // The environment is derived from both checkpoint positions, and replacing it also
        // re-fires the environment-based achievement check.
        gameStateContext.ReplaceEnvironment(env);

        // Play Overworld BGM
        Contexts.sharedInstance.audio.CreateBGM(
            Contexts.sharedInstance.config.gameConfig.value.sounds.environmentSpecificOverworld);
        
        // Load quest music
        this.LoadQuestMusic();

        // Wait for wake animation to finish
        p1.unitViewController.value.model.animationEventHandler.OnWakeAnimEnd.AddOnce(this.OnWakeAnimEnd);

        // Clear spawned projectiles
        Contexts.sharedInstance.game.ClearSpawnedProjectiles();

        // Restore spell animator state
        Contexts.sharedInstance.combat.SetSpellAnimationEventsActive(true);

        // Clear active spells
        Contexts.sharedInstance.combat.ClearActiveSpells();
    }

    private void RestorePlayerEntity(GameEntity e)
    {
        e.isKilled = false;
        // Health and mana are set back to the values held in the entity's stats.
        e.ReplaceHealth(e.stats.health.Value);
        e.ReplaceMana(e.stats.mana.Value);        
        e.unitFlags.value = UnitFlags.None;
        e.unitFlags.value = UnitFlags.CannotBeTargeted;
        // Replacing experience with its own value fires a replace event, so anything reacting to
        // experience runs again.
        gameStateContext.ReplaceExperience(gameStateContext.experience.value);

        var unitView = e.unitViewController.value;
        unitView.model.tinter.Reset();
        // Pending die, hit and wake triggers are cleared before the wake state is played directly,
        // so a trigger set before the reset cannot fire afterwards.
        unitView.model.animator.ResetTrigger(Constants.AnimatorHash.DieTrigger);
        unitView.model.animator.ResetTrigger(Constants.AnimatorHash.HitTrigger);
        unitView.model.animator.ResetTrigger(Constants.AnimatorHash.WakeTrigger);
        unitView.model.animator.Play(Constants.AnimatorHash.WakeState);
    }    

    private void ResetQuestStates()
    {
        var quests = Contexts.sharedInstance.quest.GetEntities(QuestMatcher.QuestStarted);
        foreach (var quest in quests)
        {
            if (quest.hasQuestController)
            {
                quest.questController.value.EndQuestController();
            }

            quest.isQuestStarted = false;
            quest.isQuestCompleted = false;
            quest.questState.current = null;            
            quest.questState.history.Clear();

            // The current quest is cleared here. Whatever LoadGame puts back then decides the
            // quest music and the quest restarted after waking.
            gameStateContext.ReplaceCurrentQuest(null);

            quest.isSubQuest = false;
        }

        // Clear all Quest state backups
        GameStateUndo.RevertAll();
        // Clearing after RevertAll leaves no records to be reverted again on a later reset.
        GameStateUndo.Clear();
    }

    private void LoadQuestMusic()
    {
        // Music is loaded only when the current quest has an ID.
        var questStarted = gameStateContext.currentQuest.questID != null;
        if (questStarted)
        {
            var questID = gameStateContext.currentQuest.questID;
            var entity = questContext.GetEntityWithQuestID(questID);
            entity.questController.value.LoadQuestMusic();            
        }
    }

    private void StartQuest()
    {
        // Clearing game over lets UpdateGameStateSystem trigger it again, since that system only
        // fires while the flag is false.
        gameStateContext.ReplaceGameOver(false);
        // Replacing the current quest with its own ID fires a replace event before the quest is
        // started.
        gameStateContext.ReplaceCurrentQuest(gameStateContext.currentQuest.questID);

        // Start any new Quest
        var questStarted = gameStateContext.currentQuest.questID != null;
        if (questStarted)
        {
            var questID = gameStateContext.currentQuest.questID;
            questContext.StartQuest(questID);
        }
    }

    /// <summary>
    /// Called when player 1's wake animation ends, as registered in RestoreGameState.
    /// </summary>
    private void OnWakeAnimEnd()
    {
        // Set input state to the world
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);

        this.StartQuest();
    }
}
