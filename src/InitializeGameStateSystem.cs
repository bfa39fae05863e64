/*
 * Sets up the game-state context once at startup. It keeps any game mode and saved game already
 * present; otherwise it defaults to single player and loads the first save slot, or creates a new
 * save for that path. Every other unique game-state value then gets its starting value, and empty
 * equipment and spell slots are allocated. It also creates one entity per key, qualifying chest
 * trigger and portal from the databases, so later lookups by ID find an entity.
 */
using System;
using Entitas;
using UnityEngine;
using System.Collections.Generic;
using CatQuest.Data;

public class InitializeGameStateSystem : IInitializeSystem
{
    private readonly FrameworkContext frameworkContext;
	private readonly GameStateContext gameStateContext;

	public InitializeGameStateSystem(Contexts contexts)
	{
        frameworkContext = contexts.framework;
    	gameStateContext = contexts.gameState;
    }

    public void Initialize()
    {
        // Only defaults when unset, so a mode chosen before startup survives.
        if (!gameStateContext.hasGameMode)
        {
            gameStateContext.SetGameMode(GameMode.SinglePlayer);
        }

        if (!gameStateContext.hasSavedGame)
        {
            SavedGame savedGame = null;

            // An existing save at slot one is loaded; otherwise a new save object is created for
            // that same path.
            if (SavedGame.HasSavedGame(Constants.Paths.SavedGame1))
            {
                savedGame = SavedGame.Load(Constants.Paths.SavedGame1);
            }
            else
            {
                savedGame = new SavedGame(Constants.Paths.SavedGame1);
            }

            gameStateContext.SetSavedGame(savedGame);
        }

        gameStateContext.SetPortalIndex(new Dictionary<PortalID, PortalTrigger>());
        gameStateContext.SetGameStateFlags(GameStateFlags.None);
        gameStateContext.SetGameOver(false);
        gameStateContext.SetGold(0);
        gameStateContext.SetLevel(1);
        gameStateContext.SetExperience(0);
        gameStateContext.SetCheckpoint(Vector3.zero, Vector3.zero, false);
        gameStateContext.isPlayer1Cat = true;
        gameStateContext.SetInventory(new List<ItemData>());
        // Three equipment slots per character, the cat array then the dog array, each holding an
        // empty EquippedItem rather than null.
        gameStateContext.SetEquippedItems(new EquippedItem[]{new EquippedItem(), new EquippedItem(), new EquippedItem()},
            new EquippedItem[]{new EquippedItem(), new EquippedItem(), new EquippedItem()});
        gameStateContext.SetEquipmentList(new List<Equipment>());
        // The four spell slots per character start as null entries, which the spell lookups skip.
        gameStateContext.SetEquippedSpells(new SpellAttained[4], new SpellAttained[4]);
        gameStateContext.SetSpellsAttainedList(new List<SpellAttained>());
        gameStateContext.SetCurrentQuest(null);
        gameStateContext.SetNextQuest(null);
        gameStateContext.SetEnvironment(CQ2.Environment.Grassland);
        gameStateContext.SetPause(PauseFlags.None);
        this.InitializeKeyIDs();
        gameStateContext.SetRoyalArtsFlags(RoyalArtsFlags.None);
        gameStateContext.isFlying = false;
        gameStateContext.isFriendlyReviveEffect = false;
        gameStateContext.SetDungeonsCleared(0);
        this.InitializeChestIDs();
        this.InitializePortalIDs();
    }

    private void InitializeKeyIDs()
    {
        foreach (var keyID in BaseDatabase<KeyDatabase, KeyID>.Instance.entries)
        {
            var entity = gameStateContext.CreateEntity();
            entity.AddKeyID(keyID);
        }
    }

    private void InitializePortalIDs()
    {
        foreach (var portalID in BaseDatabase<PortalIDDatabase, PortalID>.Instance.entries)
        {
            var entity = gameStateContext.CreateEntity();
            entity.AddPortalID(portalID);
        }
    }

    private void InitializeChestIDs()
    {
        foreach (var triggerID in BaseDatabase<TriggerDatabase, TriggerID>.Instance.entries)
        {
            // An ordinal prefix match picks out chest triggers. A name such as ChestCave or
            // MonsterChestCave qualifies, while CaveChest does not.
            var isChestID = triggerID.name.StartsWith("Chest", StringComparison.Ordinal)
                || triggerID.name.StartsWith("MonsterChest", StringComparison.Ordinal);
            if (isChestID)
            {
                var entity = gameStateContext.CreateEntity();
                entity.AddChestID(triggerID);
            }
        }
    }
}
