/*
 * Copies game progress between the live game state and quest contexts and the SavedGame held in
 * the GameStateContext, and manages three local save slots. Saving pulls each area into the
 * SavedGame through a private Save step, then writes it to disk. Loading pushes each field back
 * onto context components and entities, using equip commands for items and spells. GameStateUndo
 * brackets both directions. Recorded changes are reverted before a full snapshot and re-applied
 * afterward, and on load the saved changes are restored and applied last.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CatQuest.Data;
using System.Linq;
using Gardaro.Framework.FileSystem;

public static class SavedGameHelper {

    /// <summary>
    /// One entry per slot, parallel to savedGamePaths; null marks an empty slot.
    /// </summary>
    public static List<SavedGame> localSavedGames = new List<SavedGame>() { null, null, null };
    public static string[] savedGamePaths = new string[]{
		Constants.Paths.SavedGame1,
		Constants.Paths.SavedGame2,
		Constants.Paths.SavedGame3
	};

    /// <summary>
    /// Reloads all three slots from disk, leaving null for any path with no file. Unlike
    /// SavedGame.Load, this does not check the SavedGame feature flag.
    /// </summary>
    public static void FetchLocalSavedGames(){
        for(int i=0; i<3; ++i){
            localSavedGames[i] = null;
        }

        var fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;
        for(int i=0; i<3; ++i){
            string savedGamePath = savedGamePaths[i];
            if(fileSystem.Exists(savedGamePath)){
                localSavedGames[i] = fileSystem.Deserialize<SavedGame>(savedGamePath);
            }else{
                localSavedGames[i] = null;
            }
        }
    }

    /// <summary>
    /// Performs a full save. Recorded state changes are reverted first so the snapshot captures the
    /// state without them, then re-applied before writing, leaving the live game as it was. Quest
    /// progress and the change list are only replaced when saveQuestProgress is true. Otherwise the
    /// values already held in the SavedGame are written again.
    /// </summary>
    public static void SaveGame(
        GameStateContext context, 
        bool saveQuestProgress, 
        SavedGame.Flags flags = SavedGame.Flags.None)
    {
        var savedGame = context.savedGame.value;
        UpdateMetadata(savedGame);

        GameStateUndo.RevertAll();
        SavePlayerProgress(context, savedGame);

        if(saveQuestProgress){
            SaveQuestProgress(context, savedGame);

            // keep quest progress
            savedGame.gameStateChanges.Clear();
            // These are the changes reverted above, so LoadGame can apply them on top of the
            // restored base state.
            savedGame.gameStateChanges.AddRange(GameStateUndo.Changes);
        }

        SaveEquipments(context, savedGame);
        SaveKeys(context, savedGame);
        SaveChests(context, savedGame);
        SavePortalsUsed(context, savedGame);
        SaveSpells(context, savedGame);
        SaveRoyalArts(context, savedGame);
        GameStateUndo.ApplyAll();

        savedGame.Save();
    }

    /// <summary>
    /// Writes only metadata and the stats and checkpoint fields over what the SavedGame already
    /// holds. GameStateUndo is not touched here.
    /// </summary>
    public static void SavePlayerProgressOnly(GameStateContext context){
        Debug.Log("SavePlayerProgressOnly");

        var savedGame = context.savedGame.value;
        UpdateMetadata(savedGame);
        SavePlayerProgress(context, savedGame);

        savedGame.Save();
    }

    private static void SaveRoyalArts(GameStateContext context, SavedGame savedGame){
        savedGame.royalArtsFlags = Contexts.sharedInstance.gameState.royalArtsFlags.value;
    }

    /// <summary>
    /// The lists are cleared, then refilled, so the saved lists mirror the live ones.
    /// </summary>
    private static void SaveSpells(GameStateContext context, SavedGame savedGame){
        savedGame.spellsAttained.Clear();
        savedGame.spellsAttained.AddRange(context.spellsAttainedList.value);

        savedGame.catSpells.Clear();
        savedGame.dogSpells.Clear();

        // Exactly four spell slots per character are copied, including any null slots, which
        // EquipSpells later checks by index.
        for(int i=0; i<4; ++i){
            savedGame.catSpells.Add(context.equippedSpells.catSpells[i]);
            savedGame.dogSpells.Add(context.equippedSpells.dogSpells[i]);
        }
    }
    
    private static void SavePortalsUsed(GameStateContext context, SavedGame savedGame){
        savedGame.portalsUsed.Clear();

        var portalsUsed = context.GetEntities(GameStateMatcher.AllOf(GameStateMatcher.PortalID, GameStateMatcher.Obtained));
        foreach(var portal in portalsUsed){
            savedGame.portalsUsed.Add(portal.portalID.value);
        }
    }

    private static void SaveEquipments(GameStateContext context, SavedGame savedGame){
        savedGame.equipmentObtained.Clear();
        savedGame.equipmentObtained.AddRange(context.equipmentList.value);

        savedGame.catEquipment.Clear();
        savedGame.dogEquipment.Clear();

        // Three equipment slots per character; the index is the slot number that EquipItems later
        // casts to EquipmentPartType.
        for(int i=0; i<3; ++i){
            savedGame.catEquipment.Add(context.equippedItems.cat[i].equipment);
            savedGame.dogEquipment.Add(context.equippedItems.dog[i].equipment);
        }
    }

    private static void SavePlayerProgress(GameStateContext context, SavedGame savedGame){
        savedGame.level = context.level.value;
        savedGame.exp = context.experience.value;
        savedGame.gold = context.gold.value;


        savedGame.p1position = context.checkpoint.p1position;
        savedGame.p2position = context.checkpoint.p2position;

        savedGame.isSaveStone = context.checkpoint.isSaveStone;
        savedGame.dungeonsCleared = context.dungeonsCleared.value;
    }

    private static void SaveQuestProgress(GameStateContext context, SavedGame savedGame){
        savedGame.currentQuest = context.currentQuest.questID;
        savedGame.nextQuest = context.nextQuest.questID;
    
        savedGame.questsInProgress.Clear();
        savedGame.questsCompleted.Clear();

        var quests = Contexts.sharedInstance.quest.GetEntities(QuestMatcher.QuestID);
        foreach(var q in quests){
            // Started and completed are checked independently, so a quest with both flags lands in
            // both lists.
            if(q.isQuestStarted){
                var questData = new SavedGame.Quest{
                    id = q.questID.value,
                    state = q.questState.current,
                    history = q.questState.history.ToArray()
                };
                savedGame.questsInProgress.Add(questData);
            }

            if(q.isQuestCompleted){
                savedGame.questsCompleted.Add(q.questID.value);
            }
        }
    }

    private static void SaveKeys(GameStateContext context, SavedGame savedGame){
        savedGame.keysObtained.Clear();

        var keys = context.GetEntities(GameStateMatcher.AllOf(GameStateMatcher.KeyID, GameStateMatcher.Obtained));
        foreach(var key in keys){
            savedGame.keysObtained.Add(key.keyID.value);
        }
    }

    private static void SaveChests(GameStateContext context, SavedGame savedGame){
        savedGame.chestsCollected.Clear();

        var chests = context.GetEntities(GameStateMatcher.AllOf(GameStateMatcher.ChestID, GameStateMatcher.Obtained));
        foreach(var chest in chests){
            savedGame.chestsCollected.Add(chest.chestID.value);
        }
    }

    public static void LoadGame(GameStateContext context){
        var data = context.savedGame.value;
        // Stamps the current Version into the metadata before any field is read.
        PatchSavedGame(data);

        context.level.value = data.level;
        context.experience.value = data.exp;
        context.gold.value = data.gold;

		context.checkpoint.isSaveStone = data.isSaveStone;
		context.checkpoint.p1position = data.p1position;
		context.checkpoint.p2position = data.p2position;
        
        context.currentQuest.questID = data.currentQuest;
		context.nextQuest.questID = data.nextQuest;
		
        foreach(var q in data.questsInProgress){
			// Each saved ID must already have a quest entity, because the lookup result is used
			// without a null check.
			var quest = Contexts.sharedInstance.quest.GetEntityWithQuestID(q.id);
            quest.isQuestStarted = true;
			quest.questState.current = q.state;

			// The history is replaced with the saved entries, not merged with them.
			quest.questState.history.Clear();
			quest.questState.history.AddRange(q.history);
		}

		foreach(var q in data.questsCompleted){
			var quest = Contexts.sharedInstance.quest.GetEntityWithQuestID(q);
			quest.isQuestCompleted = true;
		}

		context.equipmentList.value.Clear();
		context.equipmentList.value.AddRange(data.equipmentObtained);
		// Equipment slots are restored through equip commands rather than by writing equippedItems
		// directly.
		EquipItems(context);

		// Obtained is only ever set to true here, so entities already marked before the load stay
		// marked.
		foreach(var key in data.keysObtained){
			var keyEntity = Contexts.sharedInstance.gameState.GetEntityWithKeyID(key);
			keyEntity.isObtained = true;
		}

		foreach(var chestID in data.chestsCollected){
			var chest = Contexts.sharedInstance.gameState.GetEntityWithChestID(chestID);
			chest.isObtained = true;
		}

        foreach(var portalID in data.portalsUsed){
            var portal = Contexts.sharedInstance.gameState.GetEntityWithPortalID(portalID);
            portal.isObtained = true;
        }

        context.spellsAttainedList.value.Clear();
        context.spellsAttainedList.value.AddRange(data.spellsAttained);
        EquipSpells(context);

        context.dungeonsCleared.value = data.dungeonsCleared;

        Contexts.sharedInstance.gameState.ReplaceRoyalArtsFlags(data.royalArtsFlags);

        // Runs last, after every base value is restored, so the recorded changes apply on top of
        // the loaded state, just as they were reverted before the snapshot in SaveGame.
        GameStateUndo.Changes.Clear();
        GameStateUndo.Changes.AddRange(data.gameStateChanges);
        GameStateUndo.ApplyAll();
    }

    /// <summary>
    /// Only the version number is updated; no field is migrated.
    /// </summary>
    private static void PatchSavedGame(SavedGame savedGame){
        // Update version
        savedGame.metadata.version = SavedGame.Version;
    }

	private static void UpdateMetadata(SavedGame savedGame){
        savedGame.metadata.version = SavedGame.Version;

		// Set at the first save and kept afterwards.
		if(!savedGame.metadata.startTime.HasValue){
			savedGame.metadata.startTime = DateTime.Now;
		}
		// Measures wall-clock time since startTime, not active play. A game saved again 90 minutes
		// after its first save records 1:30:00, however long the app was closed in between.
		savedGame.metadata.playTime = DateTime.Now.Subtract(savedGame.metadata.startTime.Value);
		savedGame.metadata.deviceName = SystemInfo.deviceName;
		savedGame.metadata.installGuid = Contexts.sharedInstance.framework.savedSettings.value.installGUID;
        savedGame.metadata.modificationDate = System.DateTime.Now;
	}

	/// <summary>
	/// Issues an equip command for each filled cat and dog slot, casting the slot index to the part
	/// type, so index 0 becomes the EquipmentPartType with value 0. Slots that are null or have no
	/// itemData are skipped, not cleared.
	/// </summary>
	public static void EquipItems(GameStateContext context){
		var save = context.savedGame.value;
		for(int i=0; i<3; ++i){
			if(save.catEquipment[i] != null && save.catEquipment[i].itemData != null){
				context.CreateEquipItemCommand(save.catEquipment[i].itemData, Owner.Cat, (EquipmentPartType)i);
			}
			if(save.dogEquipment[i] != null && save.dogEquipment[i].itemData != null){
				context.CreateEquipItemCommand(save.dogEquipment[i].itemData, Owner.Dog, (EquipmentPartType)i);
			}
		}
	}

    /// <summary>
    /// Filled slots go through equip commands, while empty slots are cleared directly on
    /// equippedSpells. As a result, a slot filled earlier in play becomes empty when the save has
    /// nothing there.
    /// </summary>
    private static void EquipSpells(GameStateContext context){
        var save = context.savedGame.value;
        for(int i=0; i<4; ++i){
            if(save.catSpells[i] != null){
                Contexts.sharedInstance.gameState.CreateEquipSpellCommand(save.catSpells[i].data, Owner.Cat, i);
            }else{
                Contexts.sharedInstance.gameState.equippedSpells.catSpells[i] = null;
            }

            if(save.dogSpells[i] != null){
                Contexts.sharedInstance.gameState.CreateEquipSpellCommand(save.dogSpells[i].data, Owner.Dog, i);
            }else{
                Contexts.sharedInstance.gameState.equippedSpells.dogSpells[i] = null;
            }
        }
    }
}
