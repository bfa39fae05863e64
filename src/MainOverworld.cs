/*
 * Runs the overworld scene's opening sequence. Awake starts game systems and loads the save, and
 * Start builds and spawns the two player entities under a raised camera; once both report spawned,
 * a DOTween camera pan runs. The pan's start callback restores music, full health and mana while
 * freezing both players on the wake pose, and its end callback releases the animation. When the
 * cat's wake animation ends, the player gets control and a quest starts. OnDestroy stops the
 * systems started in Awake.
 */
using UnityEngine;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using Gardaro.Core;
using CatQuest.Data;
using Rewired;

public class MainOverworld : MonoBehaviour, ISpawnedListener
{
    public Transform p1SpawnPoint;
    public Transform p2SpawnPoint;
    public UnitData p1UnitData;
    public UnitData p2UnitData;
    public QuestID firstMainQuest;

    private GameStateContext gameStateContext;
	private AudioContext audioContext;

    public float cameraStartZ = -6f;
    public float cameraEndZ = -3.5f;
    public float cameraPanDuration = 3f;

    private int spawnedPlayerCount;

    // * Unity Implementation

    void Awake()
    {
		Contexts.sharedInstance.framework.gameObjectPoolService.value.InitializePools();
        gameStateContext = Contexts.sharedInstance.gameState;
        audioContext = Contexts.sharedInstance.audio;

        Debug.Log("MAINOVERWORLD AWAKE");
    
        // Start Game Systems
        Bootstrap.StartGameSystems();

        if (gameStateContext.hasSavedGame)
        {
            gameStateContext.LoadGame();

            // Load as new game if no player play time
            bool isNewGame = gameStateContext.savedGame.value.metadata.playTime == System.TimeSpan.Zero;

            // A save with zero play time counts as new, so the checkpoint is reset to this scene's
            // spawn points and only player progress is saved.
            if (isNewGame)
            {
                // Save checkpoint locations
                gameStateContext.ReplaceCheckpoint(p1SpawnPoint.position, p2SpawnPoint.position, true);
                SavedGameHelper.SavePlayerProgressOnly(gameStateContext);
            }
        }
        // BGM stays suppressed until OnPanDownStart clears this flag.
        audioContext.isSuppressBGM = true;
    }

    void Start()
    {
        // Stop camera

        ProCamera2D.Instance.enabled = false;

		// The camera starts at cameraStartZ (-6 by default) and the pan moves it to cameraEndZ
		// (-3.5) over cameraPanDuration seconds; camera following stays off until OnWakeAnimEnd.
		ProCamera2D.Instance.GameCamera.transform.SetLocalZ(cameraStartZ);

		// Player ids 0 and 1 are the cat and the dog; both entities must already exist here.
		GameEntity cat = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		GameEntity dog = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

		cat.AddUnit(p1UnitData);
		cat.AddPlayerCharacter(PlayerCharacter.Cat);
        cat.isMovable = true;

        dog.AddUnit(p2UnitData);
		dog.AddPlayerCharacter(PlayerCharacter.Dog);
        dog.isMovable = true;

		// Spawn Players
		cat.AddSpawnCommand(gameStateContext.level.value, gameStateContext.checkpoint.p1position, Vector2.right, 0);
		// Both spawn at the checkpoint positions, the cat facing right and the dog facing left.
		dog.AddSpawnCommand(gameStateContext.level.value, gameStateContext.checkpoint.p2position, Vector2.left, 0);

		// Each player fires OnSpawned; the pan tween starts once both players have spawned.
		cat.AddSpawnedListener(this);
		dog.AddSpawnedListener(this);
        Contexts.sharedInstance.gameState.ReplaceEnvironment(ScriptingUtils.GetEnvironment(gameStateContext.checkpoint.p1position, gameStateContext.checkpoint.p2position, SceneType.Overworld));
    }

    void ISpawnedListener.OnSpawned(GameEntity entity)
	{
		// Show game
		entity.RemoveSpawnedListener();

		// The first spawn only counts; the pan begins when the count reaches 2.
		spawnedPlayerCount++;
		if (spawnedPlayerCount < 2)
		{
			return;
		}

		// Camera pan down
		ProCamera2D.Instance.GameCamera.transform.DOLocalMoveZ(cameraEndZ, cameraPanDuration, false).OnStart(OnPanDownStart).OnComplete(OnPanDownComplete);
	}

	void OnPanDownStart()
    {
        // Pan downward

		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);

		// For example, checkpoints (2,0,0) and (4,2,0) give (3,1,0), which stays the active
		// world-grid position until OnWakeAnimEnd removes it.
		Vector3 averageP1P2pos = (gameStateContext.checkpoint.p1position + gameStateContext.checkpoint.p2position) / 2.0f;
		Contexts.sharedInstance.worldGrid.ReplaceWorldGridActivePosition(averageP1P2pos);
        Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(false);

        gameStateContext.EquipItems();

        audioContext.isSuppressBGM = false;

        SoundData bgm = Contexts.sharedInstance.config.gameConfig.value.sounds.environmentSpecificOverworld;
        SoundData ambience = Contexts.sharedInstance.config.gameConfig.value.sounds.overworldAmbience;

        // Quest music for a current quest is loaded before the default overworld BGM and ambience
        // are requested.
        if (gameStateContext.currentQuest.questID != null)
        {
            QuestEntity questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(gameStateContext.currentQuest.questID);
            questEntity.questController.value.LoadQuestMusic();
        }

        audioContext.CreateBGM(bgm);
        audioContext.CreateAmbient(ambience);

        GameEntity cat = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		GameEntity dog = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        // Health and mana are refilled to their full stat values before play resumes.
        cat.ReplaceHealth(cat.stats.health.Value);
        cat.ReplaceMana(cat.stats.mana.Value);

        dog.ReplaceHealth(dog.stats.health.Value);
        dog.ReplaceMana(dog.stats.mana.Value);

        // Speed 0 holds both players on the wake pose for the whole pan; OnPanDownComplete sets it
        // back to 1.
        cat.unitViewController.value.SetAnimatorState(Constants.AnimatorHash.WakeState);
        cat.unitViewController.value.SetAnimatorSpeed(0.0f);

        dog.unitViewController.value.SetAnimatorState(Constants.AnimatorHash.WakeState);
        dog.unitViewController.value.SetAnimatorSpeed(0.0f);
    }

	void OnPanDownComplete()
    {
		GameEntity cat = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		GameEntity dog = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

		cat.unitViewController.value.SetAnimatorSpeed(1.0f);
        dog.unitViewController.value.SetAnimatorSpeed(1.0f);

        // Only the cat's wake animation is awaited, and the handler runs once.
        cat.unitViewController.value.model.animationEventHandler.OnWakeAnimEnd.AddOnce(OnWakeAnimEnd);
        Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(true);
    }

    void OnWakeAnimEnd()
	{
		ProCamera2D.Instance.enabled = true;

		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);

        // Trigger QuestController
        if (gameStateContext.currentQuest.questID != null)
        {
            // A current quest resumes; otherwise firstMainQuest starts unless it is already
            // completed, and if neither is set no quest starts.
            Contexts.sharedInstance.quest.StartQuest(gameStateContext.currentQuest.questID);
        }
        else if (firstMainQuest != null)
        {
            QuestEntity questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(firstMainQuest);
            if(!questEntity.isQuestCompleted)
            {
                Contexts.sharedInstance.quest.StartQuest(firstMainQuest);
            }
        }

		ProCamera2D.Instance.RecalculateTargetsMidPoint();

		if (Contexts.sharedInstance.worldGrid.hasWorldGridActivePosition)
        {
            Contexts.sharedInstance.worldGrid.RemoveWorldGridActivePosition();
        }
	}

	void OnDestroy()
    {
        // Stop all systems
        try
        {
            Bootstrap.StopGameSystems();
        }
        catch(System.Exception)
        {
            // Dont spam console with errors on scene stop
        }
    }
}
