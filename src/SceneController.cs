/*
 * Drives one scene's lifecycle against the shared Entitas contexts. Awake bootstraps game systems
 * and both players only when systems are not yet running. OnEnable subscribes to scene
 * transitions, indexes portals, places players at a pending exit portal, spawns traps, chests and
 * NPCs, and sets music and camera visuals; OnDisable undoes those spawns. Start runs after the
 * first OnEnable and moves players to the scene spawn points only if no exit portal was used.
 * Activate and Deactivate handle collectibles, quest givers, meta icons and the tilemap. The
 * transition callbacks toggle player immunity, companion movement and sub-quests.
 */
using System.Collections.Generic;
using CatQuest.Data;
using DG.Tweening;
using Entitas;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class SceneController : MonoBehaviour, ITransitionEnterStartedListener, ITransitionEnterEndedListener, ITransitionExitStartedListener, ITransitionExitEndedListener
{
    [SerializeField] [Required] [InlineEditor(Expanded = true)]
    private SceneData sceneData;

    /// <summary>
    /// Refers to the dictionary shared through game state; this scene adds its own active portals
    /// to it and removes them again.
    /// </summary>
    private Dictionary<PortalID, PortalTrigger> portalIndex;
    private PortalTrigger[] portalTriggers;

    [SerializeField] private GameObject questGiversContainer;
    [SerializeField] private GameObject questsContainer;
    [SerializeField] private GameObject scriptsContainer;
    [SerializeField] private GameObject npcsContainer;
    [SerializeField] private Transform p1SpawnPoint;
    [SerializeField] private Transform p2SpawnPoint;

    private ChestTrigger[] chestTriggers;
    private QuestGiver[] questGivers;
    private AncientTabletController[] ancientTablets;
    private QuestBookkeeper[] bookkeepers;

    [SerializeField]
    private MetaIcons metaIcons;

    [SerializeField]
    private TilemapGridOptimized tilemapGrid;

    /// <summary>
    /// Set in OnEnable when players arrive through an exit portal. Unity calls OnEnable before
    /// Start on first activation, so Start sees the flag in time and does not move the players
    /// again.
    /// </summary>
    private bool exitPortalUsed;

    private void Awake()
    {
        // Runs only when game systems have not been started. It then starts them and sets up
        // player 0 as the cat and player 1 as the dog, so the scene can run without any earlier
        // setup.
        if(!Bootstrap.AreGameSystemsStarted())
        {
            Bootstrap.StartGameSystems();

            GameEntity p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            GameEntity p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

            p1Entity.AddUnit(Contexts.sharedInstance.config.gameConfig.value.catUnitData);
            p1Entity.AddPlayerCharacter(PlayerCharacter.Cat);
            p1Entity.isMovable = true;

            p2Entity.AddUnit(Contexts.sharedInstance.config.gameConfig.value.dogUnitData);
            p2Entity.AddPlayerCharacter(PlayerCharacter.Dog);
            p2Entity.isMovable = true;

            // The two players spawn facing each other: player 0 faces right and player 1 faces
            // left.
            p1Entity.AddSpawnCommand(1, p1SpawnPoint.position, Vector2.right, 0f);
            p2Entity.AddSpawnCommand(1, p2SpawnPoint.position, Vector2.left, 0f);

            // Update environment
            Contexts.sharedInstance.gameState.ReplaceEnvironment(
                ScriptingUtils.GetEnvironment(p1SpawnPoint.position, p2SpawnPoint.position, SceneType.None)
            );

            // Scene visuals are applied here for the bootstrap case; OnEnable applies them again.
            Contexts.sharedInstance.framework.cameraService.value.SetBackgroundImage(sceneData.backgroundSprite);
            Contexts.sharedInstance.framework.cameraService.value.SetForegroundImage(sceneData.foregroundSprite);
            Contexts.sharedInstance.framework.cameraService.value.SetBackgroundColor(sceneData.backgroundColor);
            Contexts.sharedInstance.framework.particleSystemService.value.Play(sceneData.particleSystemPreset);

            Contexts.sharedInstance.gUI.gUIBase.value.ShowCaveTitle(LocalizationHelper.GetSceneTitle(sceneData));
        }
    }

    private void Start()
    {        
        GameEntity p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        GameEntity p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        // Attaches each QuestController to the quest entity with its questID. Every controller's
        // quest entity must already exist, since the result is used without a null check.
        QuestController[] questControllers = questsContainer.GetComponentsInChildren<QuestController>();
        foreach(QuestController qc in questControllers)
        {
            QuestEntity questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(qc.questID);
            questEntity.AddQuestController(qc);
        }

        // Skipped when OnEnable already placed the players at an exit portal.
        if(!exitPortalUsed)
        {
            // A player that already has a pending teleport, or has no unit view yet, is left where
            // it is.
            if(!p1Entity.hasTeleportCommand && p1Entity.hasUnitViewController)
            {
                p1Entity.AddTeleportCommand(p1SpawnPoint.position);
                p1Entity.facing.value = Vector3.right;
            }

            if (!p2Entity.hasTeleportCommand && p2Entity.hasUnitViewController)
            {
                p2Entity.AddTeleportCommand(p2SpawnPoint.position);
                p2Entity.facing.value = Vector3.left;
            }

            // Update environment
            SceneType sceneType = ScriptingUtils.GetSceneTypeFromName(sceneData.sceneName);
            // The environment is recomputed from the scene spawn points and a scene type derived
            // from the scene name.
            Contexts.sharedInstance.gameState.ReplaceEnvironment(
                ScriptingUtils.GetEnvironment(p1SpawnPoint.position, p2SpawnPoint.position, sceneType)
            );
        }
    }

    private void OnEnable()
    {
        Contexts.sharedInstance.framework.cameraService.value.SetCameraEnabled(true);

        Debug.LogFormat("SceneController enabled! {0}", sceneData.sceneName);

        // Subscribes to all four transition events on the shared scene-transition entity;
        // OnDisable removes the same four.
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitEndedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);

        SpikeTrapSpawner[] spikeTrapSpawners = GetComponentsInChildren<SpikeTrapSpawner>();
        foreach(SpikeTrapSpawner spikeTrapSpawner in spikeTrapSpawners)
        {
            Contexts.sharedInstance.game.SpawnSpikeTrap(spikeTrapSpawner);
        }

        portalIndex = Contexts.sharedInstance.gameState.portalIndex.value;

        // Only active portal triggers are indexed. Dictionary.Add throws if a portal ID is already
        // present, for example when two triggers share one.
        portalTriggers = GetComponentsInChildren<PortalTrigger>(includeInactive: false);
        foreach(PortalTrigger pt in portalTriggers)
        {
            portalIndex.Add(pt.portalID, pt);
        }

        GameEntity p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        GameEntity p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        SceneType sceneType = ScriptingUtils.GetSceneTypeFromName(sceneData.sceneName);

        // A pending exit portal is used only if its ID belongs to this scene. In that case both
        // players teleport to that portal's spawn points and the exit portal is removed. If the ID
        // is not found, nothing moves and the exit portal stays pending. With no exit portal, the
        // overworld instead builds its environment from the checkpoint positions.
        if(Contexts.sharedInstance.gameState.hasExitPortal)
        {
            if(portalIndex.TryGetValue(Contexts.sharedInstance.gameState.exitPortal.portalID, out PortalTrigger portalTrigger))
            {
                ScriptingUtils.TeleportToPortal(p1Entity, portalTrigger.p1SpawnPoint.position, Vector3.right);
                ScriptingUtils.TeleportToPortal(p2Entity, portalTrigger.p2SpawnPoint.position, Vector3.left);

                exitPortalUsed = true;
                Contexts.sharedInstance.gameState.RemoveExitPortal();

                // Update environment
                Contexts.sharedInstance.gameState.ReplaceEnvironment(
                    ScriptingUtils.GetEnvironment(portalTrigger.p1SpawnPoint.position, portalTrigger.p2SpawnPoint.position, sceneType)
                );
            }
        } 
        else if(sceneType == SceneType.Overworld)
        {
            // Update environment
            Contexts.sharedInstance.gameState.ReplaceEnvironment(
                ScriptingUtils.GetEnvironment(
                    Contexts.sharedInstance.gameState.checkpoint.p1position, 
                    Contexts.sharedInstance.gameState.checkpoint.p2position, 
                    sceneType
                )
            );
        }

        // Music and ambience are always stopped; new tracks start only when sceneData supplies
        // them, so a scene without music stays silent.
        Contexts.sharedInstance.audio.StopBGM();
        if(sceneData != null && sceneData.backgroundMusic != null)
        {
            Contexts.sharedInstance.audio.CreateBGM(sceneData.backgroundMusic);
        }

        Contexts.sharedInstance.audio.StopAmbient();
        if(sceneData != null && sceneData.ambientSound != null)
        {
            Contexts.sharedInstance.audio.CreateAmbient(sceneData.ambientSound);
        }

        if(sceneData != null)
        {
            Contexts.sharedInstance.framework.cameraService.value.SetBackgroundImage(sceneData.backgroundSprite);
            Contexts.sharedInstance.framework.cameraService.value.SetForegroundImage(sceneData.foregroundSprite);
            Contexts.sharedInstance.framework.cameraService.value.SetBackgroundColor(sceneData.backgroundColor);

            Contexts.sharedInstance.framework.particleSystemService.value.Play(sceneData.particleSystemPreset);
        }

        // Chest triggers include inactive ones. The array is cached so OnDisable and
        // CheckDungeonComplete work on the same set.
        chestTriggers = GetComponentsInChildren<ChestTrigger>(true);
        foreach(var trigger in chestTriggers)
        {
            trigger.SpawnChest();
        }

        // NPCs appear immediately, with a fade duration of zero.
        NPCSpawner[] npcSpawners = npcsContainer.GetComponentsInChildren<NPCSpawner>();
        foreach(var spawner in npcSpawners)
        {
            spawner.Spawn(0f);
        }

        // Cached for Activate, which passes the bookkeepers to the meta icons, and for
        // CheckDungeonComplete, which checks the tablets.
        ancientTablets = GetComponentsInChildren<AncientTabletController>(includeInactive: false);
        bookkeepers = GetComponentsInChildren<QuestBookkeeper>(includeInactive: false);

        ScriptingUtils.MonsterChestOn();
    }

    private void OnDisable()
    {
        Debug.LogFormat("DISABLE {0}", sceneData.sceneName);

        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitStartedListener(this, true);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitEndedListener(this, true);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterStartedListener(this, true);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener(this, true);

        // Clear empties the whole shared index, not just this scene's entries.
        portalIndex.Clear();

        // Collectibles are spawned in Activate but despawned here.
        CollectibleSpawner[] collectibleSpawners = GetComponentsInChildren<CollectibleSpawner>();
        foreach(var collectibleSpawner in collectibleSpawners)
        {
            collectibleSpawner.Despawn();
        }

        SpikeTrapSpawner[] spikeTrapSpawners = GetComponentsInChildren<SpikeTrapSpawner>();
        foreach(SpikeTrapSpawner spikeTrapSpawner in spikeTrapSpawners)
        {
            Contexts.sharedInstance.game.DespawnSpikeTrap(spikeTrapSpawner);
        }

        // Uses the array cached in OnEnable, then drops it.
        foreach(var trigger in chestTriggers)
        {
            trigger.DespawnChest();
        }
        chestTriggers = null;

        NPCSpawner[] npcSpawners = npcsContainer.GetComponentsInChildren<NPCSpawner>();
        foreach(var spawner in npcSpawners)
        {
            spawner.Despawn(0f);
        }

        ancientTablets = null;
        bookkeepers = null;

        MonsterChestController[] monsterChests = GetComponentsInChildren<MonsterChestController>();
        foreach(var mc in monsterChests)
        {
            mc.TearDown();
        }
    }

    private void OnDestroy()
    {
        // Removes this scene's portal IDs by key. Dictionary.Remove does nothing for a key that is
        // absent, which is the case after OnDisable has cleared the index.
        foreach(PortalTrigger pt in portalTriggers)
        {
            portalIndex.Remove(pt.portalID);
        }

        QuestController[] questControllers = questsContainer.GetComponentsInChildren<QuestController>();
        foreach(QuestController qc in questControllers)
        {
            QuestEntity questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(qc.questID);
            // Checked here because the quest entity or its controller may already be gone.
            if(questEntity != null && questEntity.hasQuestController)
            {
                questEntity.RemoveQuestController();
            }
        }
    }

    /// <summary>
    /// When the transition into the scene starts, sub-quest entities are marked started and their
    /// controllers are started. Active spells are cleared and the companion may move again.
    /// </summary>
    public void OnTransitionEnterStarted(FrameworkEntity entity)
    {
        Debug.LogFormat("TransitionEnterStarted {0}", sceneData.name);

        QuestController[] questControllers = questsContainer.GetComponentsInChildren<QuestController>();
        foreach(QuestController qc in questControllers)
        {
            QuestEntity questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(qc.questID);
            if(questEntity.isSubQuest)
            {
                questEntity.isQuestStarted = true;
                qc.StartQuestController();
            }
        }

        Contexts.sharedInstance.combat.ClearActiveSpells();

        SetCompanionCannotMoveFlag(false);
    }

    /// <summary>
    /// When the transition into the scene ends, the scene title is shown and player damage immunity
    /// is lifted.
    /// </summary>
    public void OnTransitionEnterEnded(FrameworkEntity entity)
    {
        Debug.LogFormat("TransitionEnterEnded {0}", sceneData.name);

        if(sceneData != null)
        {
            Contexts.sharedInstance.gUI.gUIBase.value.ShowCaveTitle(LocalizationHelper.GetSceneTitle(sceneData));
        }

        SetPlayerCannotTakeDamageFlag(false);
    }

    /// <summary>
    /// When the transition out starts, projectiles are cleared, spell animation events are paused
    /// and damage triggers are reset. Both players become immune to damage, and in single player
    /// the companion is frozen. The enter callbacks undo these flags.
    /// </summary>
    public void OnTransitionExitStarted(FrameworkEntity entity)
    {
        Debug.LogFormat("TransitionExitStarted {0}", sceneData.name);

        Contexts.sharedInstance.game.ClearSpawnedProjectiles();
        Contexts.sharedInstance.combat.SetSpellAnimationEventsActive(false);
        Contexts.sharedInstance.game.ResetAllDamageTriggers();

        SetPlayerCannotTakeDamageFlag(true);
        SetCompanionCannotMoveFlag(true);
    }

    /// <summary>
    /// When the transition out ends, sub-quest controllers are ended, spell animation events resume
    /// and the title is hidden.
    /// </summary>
    public void OnTransitionExitEnded(FrameworkEntity entity)
    {
        Debug.LogFormat("TransitionExitEnded {0}", sceneData.name);

        QuestController[] questControllers = questsContainer.GetComponentsInChildren<QuestController>();
        foreach(QuestController qc in questControllers)
        {
            QuestEntity questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(qc.questID);
            if(questEntity.isSubQuest)
            {
                qc.EndQuestController();
            }
        }

        Contexts.sharedInstance.combat.SetSpellAnimationEventsActive(true);

        Contexts.sharedInstance.gUI.gUIBase.value.HideCaveTitle();
    }

    /// <summary>
    /// Uses portalTriggers and bookkeepers, so it must follow OnEnable.
    /// </summary>
    public void Activate()
    {
        Debug.LogFormat("SceneController::Activate {0}", sceneData.name);

        CollectibleSpawner[] collectibleSpawners = GetComponentsInChildren<CollectibleSpawner>();
        foreach(var collectibleSpawner in collectibleSpawners)
        {
            collectibleSpawner.Spawn();
        }

        questGivers = questGiversContainer.GetComponentsInChildren<QuestGiver>();
        foreach(QuestGiver qg in questGivers)
        {
            qg.Initialize();
        }

        if(metaIcons != null)
        {
            metaIcons.Initialize(portalTriggers, questGivers, bookkeepers);
        }

        if(tilemapGrid != null)
        {
            tilemapGrid.Enable();
        }
    }

    /// <summary>
    /// Iterates questGivers, which is assigned in Activate, so Activate must have run first. The
    /// exp and gold prefab pools are reset here.
    /// </summary>
    public void Deactivate()
    {
        Debug.Log("SceneController::Deactivate");
        foreach(QuestGiver qg in questGivers)
        {
            qg.TearDown();
        }

        if(metaIcons != null)
        {
            metaIcons.TearDown();
        }

        var expPrefab = Contexts.sharedInstance.config.gameConfig.value.prefabs.exp;
        var goldPrefab = Contexts.sharedInstance.config.gameConfig.value.prefabs.gold;

        Contexts.sharedInstance.framework.gameObjectPoolService.value.Reset(expPrefab);
        Contexts.sharedInstance.framework.gameObjectPoolService.value.Reset(goldPrefab);

        if(tilemapGrid != null)
        {
            tilemapGrid.Disable();
        }
    }

    /// <summary>
    /// Sets or clears CannotTakeDamage on both players through Utils, leaving their other flags as
    /// they were.
    /// </summary>
    private void SetPlayerCannotTakeDamageFlag(bool on)
    {
        GameEntity p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        GameEntity p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        if(on)
        {
            p1Entity.unitFlags.value = Utils.SetUnitFlag(p1Entity.unitFlags.value, UnitFlags.CannotTakeDamage);
            p2Entity.unitFlags.value = Utils.SetUnitFlag(p2Entity.unitFlags.value, UnitFlags.CannotTakeDamage);
        }
        else
        {
            p1Entity.unitFlags.value = Utils.UnsetUnitFlag(p1Entity.unitFlags.value, UnitFlags.CannotTakeDamage);
            p2Entity.unitFlags.value = Utils.UnsetUnitFlag(p2Entity.unitFlags.value, UnitFlags.CannotTakeDamage);
        }
    }

    private void SetCompanionCannotMoveFlag(bool on)
    {
        // Only in single player is player 1 frozen or released.
        if(Contexts.sharedInstance.gameState.gameMode.value != GameMode.SinglePlayer)
            return;

        GameEntity p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        if(on)
        {
            p2Entity.unitFlags.value = Utils.SetUnitFlag(p2Entity.unitFlags.value, UnitFlags.CannotMove);
        }
        else
        {
            p2Entity.unitFlags.value = Utils.UnsetUnitFlag(p2Entity.unitFlags.value, UnitFlags.CannotMove);
        }
    }

    /// <summary>
    /// Counts the dungeon as complete only outside the overworld, subscene and zero-dimension
    /// types. Every tablet's spell must be owned and every chest obtained; the first failure
    /// returns early. With no tablets and no chests, the check passes straight away. Each call that
    /// passes shows the message and raises dungeonsCleared by one.
    /// </summary>
    public void CheckDungeonComplete()
    {
        SceneType sceneType = ScriptingUtils.GetCurrentSceneType();
        if(sceneType == SceneType.Overworld || sceneType == SceneType.Subscene || sceneType == SceneType.ZeroDimension)
            return;

        foreach(var at in ancientTablets)
        {
            // Reads the spell from the tablet FSM's object variable named SpellData. The as-cast
            // yields null if that variable holds another type.
            SpellData spell = at.fsm.FsmVariables.FindFsmObject("SpellData").RawValue as SpellData;
            if(!Contexts.sharedInstance.gameState.HasSpell(spell))
                return;
        }

        foreach(var chest in chestTriggers)
        {
            GameStateEntity gameStateEntity = Contexts.sharedInstance.gameState.GetEntityWithChestID(chest.triggerID);
            if(!gameStateEntity.isObtained)
                return;
        }

        string message = LocalizationHelper.Translate("Script/DUNGEON_COMPLETE");
        Contexts.sharedInstance.gUI.gUIBase.value.ShowCaveTitle(message);

        Contexts.sharedInstance.gameState.ReplaceDungeonsCleared(Contexts.sharedInstance.gameState.dungeonsCleared.value + 1);
    }
}
